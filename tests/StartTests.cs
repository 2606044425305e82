/*
 * Launches fresh and checks the splash screen's progress and loading text after 1 s. After 3 s it
 * checks that the home screen shows with the privacy window, that the balances come from GameInit,
 * and that all eight save files exist.
 */
using System.IO;
using Xunit;

public class StartTests
{
    [Fact]
    public void SplashFillsThenHomeScreenShowsBalancesAndSavesExist()
    {
        using var game = new GameRun();
        game.Do("wait 1");
        Assert.True(game.Host.IsOpen(WindowType.SplashWindow));
        // One second in, the splash progress is between 40% and 55%.
        Assert.InRange(int.Parse(game.Text("ProgressText").TrimEnd('%')), 40, 55);
        Assert.StartsWith("加载中", game.Text("LoadingText"));

        game.Do("wait 2");
        Assert.False(game.Host.IsOpen(WindowType.SplashWindow));
        Assert.True(game.Host.IsOpen(WindowType.PrivacyWindow));
        Assert.True(game.Host.IsOpen(WindowType.StartWindow));
        GameInit init = GameRun.Config<GameInit>("GameInit");
        Assert.Equal(init.coin.ToString(), game.Text("CoinText"));
        Assert.Equal(init.diamond.ToString(), game.Text("DiamondText"));
        Assert.Equal("青铜", game.Text("LevelName"));
        foreach (string save in new[] { "gameData", "settings", "SignReward", "playerLevelReward", "weaponSkin", "hookSkin", "playerSkin", "sceneSkin" })
        {
            Assert.True(File.Exists(Path.Combine(game.SaveDir, save + ".json")), save);
        }
        Assert.Equal(init.coin, game.Save<GameData>("gameData").coin);
    }
}
