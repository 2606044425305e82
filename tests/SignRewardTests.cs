/*
 * Checks the daily sign-in window against the SignReward config list and GameInit's starting
 * coins, both loaded once into static fields. The tests claim today's reward, claim it again or
 * doubled through a video, and seed a sign-in save dated yesterday. That save checks how a new day
 * advances the cycle, resets the wheel price and pays a skin reward.
 */
using System;
using System.Collections.Generic;
using UnityEngine.UI;
using Xunit;

public class SignRewardTests
{
    private static readonly int coin = GameRun.Config<GameInit>("GameInit").coin;
    private static readonly List<SignReward> days = GameRun.Config<List<SignReward>>("SignReward");

    [Fact]
    public void ClaimTodayThenAgainThroughVideoPaysEachTimeAndSaves()
    {
        using var game = GameRun.AtHome();
        // RightRewardBtn claims and closes the window. RewardCount then shows day 1's coins, which
        // RightBtn collects; the 4 s wait lets the balance update.
        game.Do("click SignRewardBtn", "wait 1", "click RightRewardBtn", "wait 1");
        Assert.False(game.Host.IsOpen(WindowType.SignRewardWindow));
        Assert.Equal(days[0].Coin.ToString(), game.Text("RewardCount"));
        game.Do("click RightBtn", "wait 4");
        Assert.Equal((coin + days[0].Coin).ToString(), game.Text("CoinText"));
        Assert.True(game.Save<TodaySign>("SignReward").todayIsSign);

        game.Do("click SignRewardBtn", "wait 1", "click TwiceBtn", "wait 1", "click RightBtn", "wait 4");
        // The second claim through TwiceBtn pays the same amount again, so the total is the
        // starting coins plus twice day 1's coins.
        Assert.Equal(coin + 2 * days[0].Coin, game.Save<GameData>("gameData").coin);
        Assert.True(game.Save<TodaySign>("SignReward").todayTwice);
        game.Do("click SignRewardBtn", "wait 1");
        // Once today's claim and its repeat are both done, neither button is offered.
        Assert.Null(GameHost.Find<Button>("TwiceBtn", 1));
        Assert.Null(GameHost.Find<Button>("RightRewardBtn", 1));
    }

    [Fact]
    public void DoubleThroughVideoPaysTwiceTheReward()
    {
        using var game = GameRun.AtHome();
        game.Do("click SignRewardBtn", "wait 1", "click DoubleBtn", "wait 1");
        // DoubleBtn pays twice the reward in one claim, ending at the same total as
        // claim-plus-twice, and also sets todayTwice.
        Assert.Equal((2 * days[0].Coin).ToString(), game.Text("RewardCount"));
        game.Do("click RightBtn", "wait 4");
        Assert.Equal(coin + 2 * days[0].Coin, game.Save<GameData>("gameData").coin);
        Assert.True(game.Save<TodaySign>("SignReward").todayTwice);
    }

    /// <summary>
    /// Yesterday's record on day 3 (claimed, wheel price risen) moves on to day 4, whose weapon
    /// skin is then owned and equipped.
    /// </summary>
    [Fact]
    public void NewDayMovesOnAndPaysTheSkinReward()
    {
        // Yesterday was day 3, already claimed, with the wheel price at 100 and the lucky flag
        // set. On load the date becomes today, the day moves to 4, the price goes back to 30 and
        // the flag clears.
        using var game = AtHomeAfter(new TodaySign { signDays = 3, todayIsSign = true, turntableDecreaseDiamond = 100, isTodayLucky = true });
        TodaySign sign = game.Save<TodaySign>("SignReward");
        Assert.Equal(DateTime.Now.ToString("yyyy-MM-dd"), sign.today);
        Assert.Equal(4, sign.signDays);
        Assert.Equal(30, sign.turntableDecreaseDiamond);
        Assert.False(sign.isTodayLucky);

        // days is zero-based, so index 3 is day 4's reward, a weapon skin.
        Assert.Equal("WeaponSkins", days[3].SkinType);
        game.Do("click SignRewardBtn", "wait 1", "click RightRewardBtn", "wait 1", "click RightBtn", "wait 0.1");
        Assert.Equal("获得新皮肤", game.Text("ContentText"));
        var skins = game.Save<Dictionary<string, object>>("weaponSkin");
        Assert.True(skins.ContainsKey("weaponSkin" + days[3].SkinId));
        // Convert.ToInt32 reads the saved Using value whatever numeric type the save yields.
        Assert.Equal(days[3].SkinId, Convert.ToInt32(skins["Using"]));
    }

    /// <summary>
    /// Day 7 left unclaimed yesterday starts a new cycle on day 1 (the window and the reward list
    /// have no day 8).
    /// </summary>
    [Fact]
    public void UnclaimedSeventhDayStartsANewCycle()
    {
        // Day 7 left unclaimed wraps to day 1; isGuide survives the reset.
        using var game = AtHomeAfter(new TodaySign { signDays = 7, isGuide = true });
        game.Do("click SignRewardBtn", "wait 1", "click RightRewardBtn", "wait 1");
        Assert.Equal(days[0].Coin.ToString(), game.Text("RewardCount"));
        TodaySign sign = game.Save<TodaySign>("SignReward");
        Assert.Equal(1, sign.signDays);
        Assert.True(sign.isGuide);
    }

    /// <summary>
    /// A first launch at the home screen over a sign-in record saved yesterday.
    /// </summary>
    private static GameRun AtHomeAfter(TodaySign yesterday)
    {
        // Written in the same yyyy-MM-dd form that the new-day test checks against, and saved
        // through prepare before the game starts.
        yesterday.today = DateTime.Now.AddDays(-1).ToString("yyyy-MM-dd");
        return GameRun.AtHome(prepare: dir => GameRun.Write(dir, "SignReward", yesterday));
    }
}
