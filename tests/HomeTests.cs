/*
 * Plays the home screen as a player would, through GameRun command strings ("wait", "click",
 * "type", "toggle"), then checks open windows, label texts, host log lines and the JSON saves.
 * Most tests start from GameRun.AtHome, which has already agreed to privacy. Restart checks what
 * was written to disk, because the new host reuses the same save folder. The ad tests switch
 * static ATSDKAPI flags and so depend on the assembly running its tests one at a time.
 */
using System.Collections.Generic;
using AnyThinkAds.Api;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

/// <summary>
/// The home screen: privacy, name, avatar, settings, coins for a video, ads and analytics, saves.
/// </summary>
public class HomeTests
{
    /// <summary>
    /// Returns the sprite name of the first Image with this name. It throws instead of returning
    /// null when the Image is absent or has no sprite.
    /// </summary>
    private static string Sprite(string name)
    {
        return GameHost.Find<Image>(name, 1).sprite.name;
    }

    /// <summary>
    /// Reads isOn directly, so it sees the group rule in the Toggle stub: turning off the toggle
    /// that is on is ignored.
    /// </summary>
    private static bool On(string toggle)
    {
        return GameHost.Find<Toggle>(toggle, 1).isOn;
    }

    [Fact]
    public void PrivacyLinksOpenRefuseQuitsAndConsentIsKept()
    {
        using var game = new GameRun();
        // Both links are logged as OpenURL lines, and RefuseBtn ends the run. This happens before
        // anything is agreed.
        game.Do("wait 3", "click PrivacyBtn", "click UserBtn", "click RefuseBtn", "wait 0.1");
        // A fresh Settings supplies the expected URLs, so the test follows whatever defaults that
        // class holds.
        var settings = new Settings();
        Assert.True(game.Logged("OpenURL " + settings.privacy));
        Assert.True(game.Logged("OpenURL " + settings.user));
        Assert.True(game.Host.Quit);
        Assert.True(game.Logged("[host] application quit"));

        // A refusal is not remembered, so the next launch asks again.
        game.Restart();
        game.Do("wait 3");
        Assert.True(game.Host.IsOpen(WindowType.PrivacyWindow));
        game.Do("click AgreeBtn", "wait 1");
        Assert.False(game.Host.IsOpen(WindowType.PrivacyWindow));

        // This time the agreement was saved, so the launch goes straight to StartWindow.
        game.Restart();
        game.Do("wait 3");
        Assert.True(game.Host.IsOpen(WindowType.StartWindow));
        Assert.False(game.Host.IsOpen(WindowType.PrivacyWindow));
    }

    [Fact]
    public void NameOfNineCharactersIsRefusedAndEightAreSaved()
    {
        using var game = GameRun.AtHome();
        // The name the home screen already saved is the baseline that a refused entry must leave
        // untouched.
        string name = game.Save<GameData>("gameData").name;
        game.Do("type PlayerNameInput 一二三四五六七八九");
        // Nine characters are rejected in three places: the message is shown, the field goes back
        // to the old name and the save keeps it.
        Assert.Equal("名字不能超过8个字", game.Text("ContentText"));
        Assert.Equal(name, GameHost.Find<InputField>("PlayerNameInput", 1).text);
        Assert.Equal(name, game.Save<GameData>("gameData").name);

        game.Do("type PlayerNameInput 一二三四五六七八");
        Assert.Equal("一二三四五六七八", game.Save<GameData>("gameData").name);
    }

    [Fact]
    public void AvatarWindowListsAvatarsAndChangeBtnSavesTheChoice()
    {
        using var game = GameRun.AtHome();
        game.Do("click ChangeAvatarBtn", "wait 1");
        Assert.True(game.Host.IsOpen(WindowType.ChangeAvatarWindow));
        // The avatar list is as long as the PlayerName config. Item number count must exist and
        // number count + 1 must not.
        int count = GameRun.Config<List<PlayerName>>("PlayerName").Count;
        Assert.NotNull(GameHost.Find<Button>("Item(Clone)", count));
        Assert.Null(GameHost.Find<Button>("Item(Clone)", count + 1));

        // ChangeBtn with no avatar clicked keeps the saved one.
        game.Do("click ChangeBtn");
        // Avatar 1 is what a first launch saves.
        Assert.Equal(1, game.Save<GameData>("gameData").avatarId);
        Assert.Equal("Sprites/Avatar/1", Sprite("ChangeAvatarBtn"));

        // Item 3 is the third clone. After ChangeBtn, the window's preview, the save and the home
        // button all show avatar 3.
        game.Do("wait 1.5", "click Item(Clone) 3", "click ChangeBtn");
        Assert.Equal("更换头像成功", game.Text("ContentText"));
        Assert.Equal("Sprites/Avatar/3", Sprite("CurrentAvatar"));
        Assert.Equal(3, game.Save<GameData>("gameData").avatarId);
        Assert.Equal("Sprites/Avatar/3", Sprite("ChangeAvatarBtn"));
        game.Do("click QuitBtn", "wait 1");
        Assert.False(game.Host.IsOpen(WindowType.ChangeAvatarWindow));
    }

    [Fact]
    public void SettingsTogglesChangeSettingsMusicAtOnceQuitBtnSaves()
    {
        using var game = GameRun.AtHome();
        AudioSource music = ModuleManager.Instance.GetComponent<AudioSource>();
        Assert.True(music.isPlaying);
        // After these four toggles, LeftToggle on means isRight false.
        game.Do("click SettingsBtn", "wait 1", "toggle MusicToggle off", "toggle EffectToggle off",
            "toggle LeftToggle on", "toggle AngleClampToggle off");
        // Music stops at once, and the effect toggle swaps its On and Close children right away.
        Assert.False(music.isPlaying);
        Transform effect = GameHost.Find<Toggle>("EffectToggle", 1).transform;
        Assert.False(Helper.TransformHelper.FindChildByName(effect, "On").gameObject.activeSelf);
        Assert.True(Helper.TransformHelper.FindChildByName(effect, "Close").gameObject.activeSelf);
        // The settings file still has music on, so nothing is written until QuitBtn.
        Assert.True(game.Save<Settings>("settings").bg);

        game.Do("click QuitBtn", "wait 1");
        Assert.False(game.Host.IsOpen(WindowType.SettingsWindow));
        Settings saved = game.Save<Settings>("settings");
        Assert.False(saved.bg);
        Assert.False(saved.tips);
        Assert.False(saved.isRight);
        Assert.False(saved.isAngleClamp);
    }

    [Fact]
    public void LeftAndRightTogglesSwitchOverAsAPair()
    {
        using var game = GameRun.AtHome();
        // Left and Right act as one group: turning Left on turns Right off, and the following
        // "off" on Left is refused.
        game.Do("click SettingsBtn", "wait 1", "toggle LeftToggle on");
        Assert.False(On("RightToggle"));
        game.Do("toggle LeftToggle off");
        Assert.True(On("LeftToggle"));
        game.Do("click QuitBtn", "wait 1");
        Assert.False(game.Save<Settings>("settings").isRight);

        game.Do("click SettingsBtn", "wait 1", "toggle RightToggle on");
        Assert.False(On("LeftToggle"));
        game.Do("click QuitBtn", "wait 1");
        Assert.True(game.Save<Settings>("settings").isRight);
    }

    [Fact]
    public void AddCoinBtnPaysWatchAdRewardCoinAfterTheCollectAnimation()
    {
        using var game = GameRun.AtHome();
        // The home banner is shown only when the ad stub has fill, as the no-fill test confirms.
        Assert.True(ATBannerAd.Instance.isBannerShown("YOUR_BANNER_PLACEMENT_ID"));
        GameInit init = GameRun.Config<GameInit>("GameInit");
        game.Do("click AddCoinBtn", "wait 1.5");
        Assert.True(game.Host.IsOpen(WindowType.RewardWindow));
        // The reward window shows watchAdRewardCoin, and the analytics event counts this as the
        // first video.
        Assert.Equal(init.watchAdRewardCoin.ToString(), game.Text("RewardCount"));
        Assert.True(game.Logged("[Umeng] event show.ad.reward {scene=直接获得金币, adid=YOUR_AD_PLACEMENT_ID, times=1}"));

        game.Do("click RightBtn", "wait 0.5");
        // Half a second after RightBtn the coin label is partway through counting up, while the
        // save still holds the old balance. With coin 100 and a reward of 50, for example, the
        // label must read 101 to 149 and the save 100.
        Assert.InRange(int.Parse(game.Text("CoinText")), init.coin + 1, init.coin + init.watchAdRewardCoin - 1);
        Assert.Equal(init.coin, game.Save<GameData>("gameData").coin);

        game.Do("wait 3");
        Assert.False(game.Host.IsOpen(WindowType.RewardWindow));
        // About 3.5 s after RightBtn the count has finished, the window has closed and the full
        // sum is both shown and saved.
        Assert.Equal((init.coin + init.watchAdRewardCoin).ToString(), game.Text("CoinText"));
        Assert.Equal(init.coin + init.watchAdRewardCoin, game.Save<GameData>("gameData").coin);
    }

    [Fact]
    public void AdMissShowsNoAdThenAReloadedVideoPays()
    {
        // This is set before launch so that the first loads, banner included, come back empty. The
        // flags are static, so finally clears them for the tests that follow.
        ATSDKAPI.noFill = true;
        try
        {
            using var game = GameRun.AtHome();
            Assert.False(ATBannerAd.Instance.isBannerShown("YOUR_BANNER_PLACEMENT_ID"));
            game.Do("click AddCoinBtn");
            Assert.Equal("暂无广告", game.Text("ContentText"));
            Assert.False(game.Host.IsOpen(WindowType.RewardWindow));
            Assert.True(game.Logged("[Umeng] event home.show"));

            // The miss after the fill comes back starts a new load, so the next video plays.
            ATSDKAPI.noFill = false;
            game.Do("wait 1.5", "click AddCoinBtn", "wait 0.1", "click AddCoinBtn", "wait 0.1");
            Assert.True(game.Host.IsOpen(WindowType.RewardWindow));

            // A video closed before its reward pays nothing and says so; the next one is loaded.
            game.Do("click RightBtn", "wait 4");
            // The flag is on for exactly one video, so only that one closes without paying.
            ATSDKAPI.notWatched = true;
            game.Do("click AddCoinBtn", "wait 0.1");
            ATSDKAPI.notWatched = false;
            Assert.False(game.Host.IsOpen(WindowType.RewardWindow));
            Assert.Equal("暂无广告", game.Text("ContentText"));
            game.Do("wait 1.5", "click AddCoinBtn", "wait 0.1");
            Assert.True(game.Host.IsOpen(WindowType.RewardWindow));
        }
        finally
        {
            ATSDKAPI.noFill = false;
            ATSDKAPI.notWatched = false;
        }
    }

    [Fact]
    public void NameAvatarSettingsAndBalancesSurviveARestart()
    {
        using var game = GameRun.AtHome();
        game.Do("type PlayerNameInput 钩子新手", "click ChangeAvatarBtn", "wait 1", "click Item(Clone) 5",
            "click ChangeBtn", "click QuitBtn", "click SettingsBtn", "wait 1", "toggle MusicToggle off",
            "toggle LeftToggle on", "click QuitBtn", "click AddCoinBtn", "wait 1.5", "click RightBtn", "wait 3.5");
        GameInit init = GameRun.Config<GameInit>("GameInit");

        game.Restart();
        game.Do("wait 3");
        Assert.False(game.Host.IsOpen(WindowType.PrivacyWindow));
        Assert.Equal("钩子新手", GameHost.Find<InputField>("PlayerNameInput", 1).text);
        Assert.Equal("Sprites/Avatar/5", Sprite("ChangeAvatarBtn"));
        // The coins include the reward, and diamonds stay at the config value.
        Assert.Equal((init.coin + init.watchAdRewardCoin).ToString(), game.Text("CoinText"));
        Assert.Equal(init.diamond.ToString(), game.Text("DiamondText"));
        // Music off is read from disk at startup, so the music stays silent before the settings
        // window is opened.
        Assert.False(ModuleManager.Instance.GetComponent<AudioSource>().isPlaying);
        game.Do("click SettingsBtn", "wait 1");
        Assert.False(On("MusicToggle"));
        Assert.True(On("EffectToggle"));
        Assert.True(On("LeftToggle"));
        Assert.False(On("RightToggle"));
    }
}
