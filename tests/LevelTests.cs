/*
 * Starts the game on a save prepared with a chosen rank, progress and set of claimed rank rewards.
 * It then checks the rank window's paging and claim buttons, and the one-time popup for a newly
 * reached rank. Coins always start at 500, so each payout shows as a plain difference in the saved
 * balance.
 */
using System.Collections.Generic;
using UnityEngine.UI;
using Xunit;

public class LevelTests
{
    /// <summary>
    /// A first launch on a save whose player already holds the given rank and progress.
    /// </summary>
    private static GameRun AtRank(int level, int progress, Dictionary<string, bool> claimed = null)
    {
        // The files are written before GameHost starts, so the first launch loads them. Claimed
        // ranks are keyed by the rank number as a string.
        return GameRun.AtHome(prepare: dir =>
        {
            var data = new GameData { coin = 500, diamond = 100, playerLevel = level, currentLevelProgress = progress };
            GameRun.Write(dir, "gameData", data);
            if (claimed != null)
            {
                GameRun.Write(dir, "playerLevelReward", claimed);
            }
        });
    }

    private static bool Clickable(string name)
    {
        // An absent button counts as not clickable rather than throwing.
        Button button = GameHost.Find<Button>(name, 1);
        return button != null && button.interactable;
    }

    [Fact]
    public void LevelWindowPagesWrapsAndClaimsReachedRanksOnce()
    {
        // Rank 4 is already claimed here, so no reward popup opens at launch.
        using var game = AtRank(4, 30, new Dictionary<string, bool> { { "4", true } });
        Assert.False(game.Host.IsOpen(WindowType.LevelRewardWindow));
        game.Do("click LevelBG");
        Assert.True(game.Host.IsOpen(WindowType.LevelWindow));
        Assert.Equal("30/160", game.Text("ProgerssText"));
        Assert.False(Clickable("RightRewardBtn"));

        game.Do("click LeftBtn", "click RightRewardBtn");
        Assert.Equal("140/140", game.Text("ProgerssText"));
        Assert.False(Clickable("RightRewardBtn"));
        // Paging on before the delayed payouts still pays the ranks claimed.
        game.Do("click LeftBtn", "wait 4");
        // The balance goes from 500 to 640, so the claim paid 140 even though the window paged on
        // before the payout.
        Assert.Equal(640, game.Save<GameData>("gameData").coin);

        game.Do("click ADBtn", "wait 0.1", "click RightBtn", "wait 4");
        // The ADBtn video adds 240 (640 to 880), and the label matches the save.
        Assert.Equal(880, game.Save<GameData>("gameData").coin);
        Assert.Equal("880", game.Text("CoinText"));

        // Further back, ADBtn is gone; the third step back reaches a page with no claim button.
        game.Do("click LeftBtn", "click LeftBtn");
        Assert.Null(GameHost.Find<Button>("ADBtn", 1));
        game.Do("click LeftBtn");
        Assert.Equal("0/1000", game.Text("ProgerssText"));
        Assert.Null(GameHost.Find<Button>("RightRewardBtn", 1));
        game.Do("click RightBtn", "click RightBtn");
        Assert.Equal("120/120", game.Text("ProgerssText"));

        game.Restart();
        // After the restart the ranks claimed earlier stay claimed, so both buttons remain
        // disabled.
        game.Do("wait 3", "click LevelBG", "click LeftBtn");
        Assert.Equal("140/140", game.Text("ProgerssText"));
        Assert.False(Clickable("RightRewardBtn"));
        Assert.False(Clickable("ADBtn"));
    }

    [Fact]
    public void NewRankPopupPaysOnceAndCloses()
    {
        // Rank 6 with no claim record opens the popup at launch.
        using var game = AtRank(6, 50);
        Assert.True(game.Host.IsOpen(WindowType.LevelRewardWindow));
        Assert.Equal("白银5段位领取奖励", game.Text("LevelNameRewardText"));
        Assert.Equal("200", game.Text("RewardText"));

        game.Do("click RightBtn", "wait 4");
        Assert.False(game.Host.IsOpen(WindowType.LevelRewardWindow));
        // The balance goes from 500 to 700, matching the 200 the popup showed. After the restart
        // the popup does not come back.
        Assert.Equal(700, game.Save<GameData>("gameData").coin);
        Assert.Equal("700", game.Text("CoinText"));

        game.Restart();
        game.Do("wait 3");
        Assert.True(game.Host.IsOpen(WindowType.StartWindow));
        Assert.False(game.Host.IsOpen(WindowType.LevelRewardWindow));
    }
}
