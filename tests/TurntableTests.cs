using UnityEngine.UI;
using Xunit;

public class TurntableTests
{
    /// <summary>
    /// Paid spins from the home screen: the price goes 30, 50, 75; the first Lucky of the day pays
    /// 2500 coins, a later one 1500; short of the price the wheel refuses. Balances and price are saved.
    /// </summary>
    [Fact]
    public void DiamondSpinsRaiseThePriceAndPayTheLuckySector()
    {
        using var game = GameRun.AtHome();
        GameInit init = GameRun.Config<GameInit>("GameInit");
        game.Do("click LuckBtn", "wait 1");
        Assert.Equal("30", game.Text("TurntableDecreaseDiamond"));

        Spin(game, "LuckBtn 2", 12, 120, "2500");
        Assert.Equal("50", game.Text("TurntableDecreaseDiamond"));
        Spin(game, "LuckBtn 2", 12, 120, "1500");
        Assert.Equal("75", game.Text("TurntableDecreaseDiamond"));
        Assert.Equal((init.coin + 4000).ToString(), game.Text("CoinText"));

        game.Do("click LuckBtn 2", "wait 0.1");
        Assert.Equal("钻石不足", game.Text("ContentText"));
        GameData data = game.Save<GameData>("gameData");
        Assert.Equal(init.coin + 4000, data.coin);
        Assert.Equal(init.diamond - 30 - 50, data.diamond);
        TodaySign sign = game.Save<TodaySign>("SignReward");
        Assert.Equal(75, sign.turntableDecreaseDiamond);
        Assert.True(sign.isTodayLucky);
    }

    [Fact]
    public void VideoSpinPaysWithoutTakingDiamondsOrRaisingThePrice()
    {
        using var game = GameRun.AtHome();
        GameInit init = GameRun.Config<GameInit>("GameInit");
        game.Do("click LuckBtn", "wait 1");
        Spin(game, "AdBtn", 0, 30, "800");

        Assert.Equal("30", game.Text("TurntableDecreaseDiamond"));
        GameData data = game.Save<GameData>("gameData");
        Assert.Equal(init.coin + 800, data.coin);
        Assert.Equal(init.diamond, data.diamond);
        Assert.Equal(1, game.Save<TodaySign>("SignReward").click_turntable_times);
    }

    /// <summary>
    /// Spins the wheel and collects the reward. The spin's draw is the next random number after
    /// `state`: 12 draws 100 (Lucky, sector from 120 degrees), 0 draws 73 (800 coins, from 30).
    /// The pointer rests in the 30-degree sector, whose ends move up to 10 degrees.
    /// </summary>
    private static void Spin(GameRun game, string click, int state, float sector, string reward)
    {
        UnityEngine.Random.InitState(state);
        game.Do("click " + click, "wait 8");
        Assert.Equal(reward, game.Text("RewardCount"));
        Assert.InRange(GameHost.Find<Image>("ZhiZhen", 1).transform.localEulerAngles.z, sector - 10, sector + 40);
        game.Do("click RightBtn", "wait 4");
        Assert.False(game.Host.IsOpen(WindowType.RewardWindow));
    }
}
