using System.Linq;
using AnyThinkAds.Api;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

/// <summary>
/// The match's end: frenzy and buff, death and revive, results, chests. Matches are driven through
/// the start with MatchTests' helpers; a death comes from an enemy fighter's damage through
/// PlayerBase.Demage.
/// </summary>
public class MatchEndTests
{
    /// <summary>
    /// A first launch holding the given diamonds, agreed to privacy, in a match of the mode whose
    /// countdown is over.
    /// </summary>
    private static GameRun InMatch(string mode, int diamonds = 100)
    {
        var game = GameRun.AtHome(prepare: dir => GameRun.Write(dir, "gameData", new GameData { coin = 500, diamond = diamonds }));
        MatchTests.Play(game, mode);
        return game;
    }

    private static bool Clickable(string name)
    {
        Button button = GameHost.Find<Button>(name, 1);
        return button != null && button.enabled && button.interactable;
    }

    /// <summary>
    /// Five kills in a row bring the wild button in; it leaps onto the enemy side and stuns and
    /// hits every enemy there. The buff waits 30 s from the start, then spends 50 diamonds for
    /// regeneration and speed; short of 50 it refuses.
    /// </summary>
    [Fact]
    public void FiveStreakLeapsOntoTheEnemiesAndTheBuffSpendsDiamonds()
    {
        using var game = InMatch("5v5_miaosha", 60);
        PlayerBase player = MainScene.Instance.player;
        Transform wild = GameHost.Find<Button>("RightWildBtn", 1).transform;
        Assert.Equal(659, wild.localPosition.x);
        for (int i = 0; i < 5; i++)
        {
            MatchTests.Throw(game, player, MatchTests.Target("Enemy"));
        }
        game.Do("wait 0.5");
        Assert.Equal(5, player.playerData.doubleKill);
        Assert.Equal(421, wild.localPosition.x);

        game.Do("wait 8");
        Assert.Equal(4, player.playerData.doubleKill);
        Assert.Equal(421, wild.localPosition.x);
        game.Do("click RightWildBtn");
        while (player.playerFSM.currentState == FSMState.Wild)
        {
            game.Do("wait 0.01");
        }
        Assert.True(player.transform.position.z > 11);
        var hit = MainScene.Instance.GetAllEnemys();
        Assert.NotEmpty(hit);
        Assert.All(hit, e => Assert.Equal(FSMState.Vertigo, e.playerFSM.currentState));
        Assert.All(hit, e => Assert.True(e.playerData.hp < e.playerData.maxHP));
        game.Do("wait 0.5");
        Assert.Equal(659, wild.localPosition.x);

        Assert.False(Clickable("BuffBtn"));
        while (!Clickable("BuffBtn"))
        {
            game.Do("wait 0.5");
        }
        // 30 s after GameWindow opened, which the 4 s countdown precedes.
        Assert.Equal("34", game.Text("TimeText"));
        float speed = player.playerData.moveSpeed;
        game.Do("click BuffBtn", "wait 0.1");
        Assert.Equal("10", game.Text("DiamondText"));
        Assert.Equal(10, game.Save<GameData>("gameData").diamond);
        Assert.Equal(3 * StaticConstVariable.playerData.resumeHp, player.playerData.resumeHp);
        Assert.Equal(speed * 1.2f, player.playerData.moveSpeed, 3);
        while (!Clickable("BuffBtn"))
        {
            game.Do("wait 0.5");
        }
        game.Do("click BuffBtn", "wait 0.1");
        Assert.Equal("钻石不足", game.Text("ContentText"));
        Assert.Equal(10, game.Save<GameData>("gameData").diamond);
    }

    /// <summary>
    /// The player's death counts 3 to 0 and revives; ReliveBtn revives at once, five levels up, for
    /// 50 diamonds ("钻石不足" when short); BackBtn leaves the match for the home screen.
    /// </summary>
    [Fact]
    public void DeathCountsDownToARevivePaysForAnInstantOneOrGoesHome()
    {
        using var game = InMatch("5v5_tuanzhan", 60);
        PlayerBase player = MainScene.Instance.player;
        PlayerBase killer = Killed(game, player);
        Assert.True(game.Host.IsOpen(WindowType.ReliveWindow));
        Assert.Contains(killer.playerData.playerName, game.Text("TittleText"));
        Assert.Equal("3", game.Text("TimeText", 2));
        Assert.False(player.gameObject.activeSelf);
        game.Do("wait 1");
        Assert.Equal("2", game.Text("TimeText", 2));
        game.Do("wait 2");
        Assert.False(game.Host.IsOpen(WindowType.ReliveWindow));
        Assert.True(player.gameObject.activeSelf);
        Assert.Equal("500/500", MatchTests.Bar(player, "HPText"));

        game.Do("wait 5.5");
        Killed(game, player);
        game.Do("click ReliveBtn", "wait 0.1");
        Assert.False(game.Host.IsOpen(WindowType.ReliveWindow));
        Assert.True(player.gameObject.activeSelf);
        Assert.Equal("6", MatchTests.Bar(player, "LevelText"));
        Assert.Equal("10", game.Text("DiamondText"));
        Assert.Equal(10, game.Save<GameData>("gameData").diamond);

        game.Do("wait 5.5");
        Killed(game, player);
        game.Do("click ReliveBtn", "wait 0.1");
        Assert.Equal("钻石不足", game.Text("ContentText"));
        Assert.True(game.Host.IsOpen(WindowType.ReliveWindow));
        game.Do("click BackBtn 2", "wait 1");
        Assert.True(game.Host.IsOpen(WindowType.StartWindow));
        Assert.False(game.Host.IsOpen(WindowType.ReliveWindow));
        Assert.False(game.Host.IsOpen(WindowType.GameWindow));
    }

    /// <summary>
    /// An enemy fighter's damage, through the game's PlayerBase.Demage, takes all the player's hp.
    /// </summary>
    private static PlayerBase Killed(GameRun game, PlayerBase player)
    {
        PlayerBase enemy = MainScene.Instance.playerBaseList.First(f => f.tag == "Enemy");
        player.Demage(player.playerData.hp, enemy, player.transform.position);
        game.Do("wait 0.1");
        return enemy;
    }

    /// <summary>
    /// At the end of the 60 s RankWindow lists every fighter by kills, pays coins by the team's
    /// result and the player's rank, moves the rank progress, and pays the dial's multiple after a
    /// video, then opens the chests. ContinueBtn shows only after 3 s.
    /// </summary>
    [Fact]
    public void ResultsRankEveryFighterMoveTheRankAndPayTheDialsMultipleForAVideo()
    {
        using var game = InMatch("5v5_miaosha");
        PlayerBase player = MainScene.Instance.player;
        MatchTests.Throw(game, player, MatchTests.Target("Enemy"));
        MatchTests.Throw(game, player, MatchTests.Target("Enemy"));
        while (!game.Host.IsOpen(WindowType.RankWindow))
        {
            game.Do("wait 0.5");
        }
        Transform content = GameHost.Find<RectTransform>("ItemContent", 1);
        var rows = Enumerable.Range(0, content.childCount).Select(i => content.GetChild(i))
            .Select(r => (name: Row(r, "PlayerName"), kills: int.Parse(Row(r, "KillEnemyCount")))).ToList();
        Assert.Equal(MainScene.Instance.playerBaseList.Select(f => f.playerData.playerName).OrderBy(n => n), rows.Select(r => r.name).OrderBy(n => n));
        Assert.Equal(rows.Select(r => r.kills).OrderByDescending(k => k), rows.Select(r => r.kills));
        int rank = Mathf.Min(rows.FindIndex(r => r.name == player.playerData.playerName), 3);
        var hud = (GameWindow)ModuleManager.Instance.windowManager.GetWindow(WindowType.GameWindow);
        int[] coins = hud.friendScore >= hud.ememySocre ? new[] { 200, 170, 160, 100 } : new[] { 150, 120, 110, 100 };
        Assert.Equal(coins[rank].ToString(), game.Text("RewardCoinText"));
        Assert.Null(GameHost.Find<Button>("ContinueBtn", 1));

        game.Do("wait 3");
        Assert.NotNull(GameHost.Find<Button>("ContinueBtn", 1));
        GameData data = StaticConstVariable.gameData;
        Assert.True(data.playerLevel > 1 || data.currentLevelProgress > 0);
        int need = GameRun.Config<PlayerLevel[]>("PlayerLevel")[data.playerLevel - 1].NeedExperience;
        string[] shown = game.Text("LevelProgerssText").Split('/');
        Assert.InRange(int.Parse(shown[0]), data.currentLevelProgress, data.currentLevelProgress + 2);
        Assert.Equal(need.ToString(), shown[1]);

        game.Do("click ADBtn", "wait 0.1");
        int paid = int.Parse(game.Text("ADCoinText"));
        Assert.Contains(paid / coins[rank], new[] { 2, 3, 4, 5 });
        Assert.Equal(0, paid % coins[rank]);
        game.Do("wait 3");
        Assert.True(game.Host.IsOpen(WindowType.TreasureWindow));
        GameData saved = game.Save<GameData>("gameData");
        Assert.Equal(500 + paid, saved.coin);
        Assert.Equal((data.playerLevel, data.currentLevelProgress), (saved.playerLevel, saved.currentLevelProgress));
    }

    /// <summary>
    /// RankWindow's BackBtn leaves the results for the home screen without paying them, and a new
    /// match can start.
    /// </summary>
    [Fact]
    public void ResultsBackBtnGoesHomeUnpaid()
    {
        using var game = InMatch("5v5_tuanzhan");
        while (!game.Host.IsOpen(WindowType.RankWindow))
        {
            game.Do("wait 1");
        }
        game.Do("wait 3", "click BackBtn 2", "wait 1");
        Assert.Equal("Start", UnityEngine.SceneManagement.SceneManager.GetActiveScene().name);
        Assert.True(game.Host.IsOpen(WindowType.StartWindow));
        Assert.False(game.Host.IsOpen(WindowType.RankWindow));
        Assert.False(game.Host.IsOpen(WindowType.GameWindow));
        Assert.False(game.Host.IsOpen(WindowType.ReliveWindow));
        game.Do("wait 3");
        Assert.Equal(500, game.Save<GameData>("gameData").coin);
        Assert.Equal("500", game.Text("CoinText"));

        MatchTests.Play(game, "5v5_tuanzhan");
        Assert.True(game.Host.IsOpen(WindowType.GameWindow));
    }

    /// <summary>
    /// ContinueBtn pays the results' coins and opens the chests: 2 or 3 open free and pay, a further
    /// one and ADBtn's three open after a video. NoNeedBtn returns home and ends the guide
    /// (RandomBtn shows); an interstitial follows only a match without a rewarded video. Nothing
    /// reaches the native ads.
    /// </summary>
    [Fact]
    public void FreeChestsPayFurtherOnesNeedAVideoAndNoNeedBtnGoesHome()
    {
        using var game = InMatch("5v5_tuanzhan");
        Chests(game);
        int coinsAndDiamonds = StaticConstVariable.gameData.coin + StaticConstVariable.gameData.diamond;
        int free = OpenFree(game);
        Assert.InRange(free, 2, 3);
        Assert.Equal(9 - free, Opened(false).Count(b => b.transform.Find("AdIcon").gameObject.activeSelf));
        game.Do($"click Button {free + 1}", "wait 0.1", "click ADBtn 2", "wait 2.5");
        Assert.Equal(free + 4, Opened(true).Count());
        Assert.Equal(2, game.Host.Lines.Count(l => l.StartsWith("[Umeng] event show.ad.reward")));
        GameData data = game.Save<GameData>("gameData");
        Assert.Equal(coinsAndDiamonds + Opened(true).Sum(b => int.Parse(b.GetComponentInChildren<Text>().text)), data.coin + data.diamond);

        game.Do("click NoNeedBtn", "wait 1");
        Assert.True(game.Host.IsOpen(WindowType.StartWindow));
        Assert.False(game.Host.IsOpen(WindowType.TreasureWindow));
        Assert.NotNull(GameHost.Find<Button>("RandomBtn", 1));
        Assert.True(game.Save<TodaySign>("SignReward").isGuide);
        Assert.False(game.Logged("show.ad.interstitial"));

        game.Do("click StartBtn", "click 5v5_tuanzhan");
        Chests(game);
        OpenFree(game);
        game.Do("click NoNeedBtn", "wait 1");
        Assert.True(game.Logged("[Umeng] event show.ad.interstitial"));
        Assert.True(game.Logged("onInterstitialAdShow"));
        Assert.True(game.Logged("onInterstitialAdClose"));
        Assert.Equal(1, game.Save<TodaySign>("SignReward").wathcInterstitial);
        Assert.False(game.Logged("native"));
    }

    /// <summary>
    /// A ready interstitial that fails to show after a match without a video is reported as failed,
    /// and a new one is loaded.
    /// </summary>
    [Fact]
    public void InterstitialThatFailsToShowLoadsANewOne()
    {
        using var game = InMatch("5v5_tuanzhan");
        Chests(game);
        OpenFree(game);
        ATSDKAPI.notWatched = true;
        try
        {
            game.Do("click NoNeedBtn", "wait 1");
        }
        finally
        {
            ATSDKAPI.notWatched = false;
        }
        Assert.True(game.Logged("onInterstitialAdFailedToShow"));
        Assert.False(game.Logged("show.ad.interstitial"));
        Assert.True(ATInterstitialAd.Instance.hasInterstitialAdReady(ToponAdv.interstitalId));
    }

    /// <summary>
    /// Plays the match to its end and leads on from the results with ContinueBtn; checks the
    /// results' coins were paid.
    /// </summary>
    private static void Chests(GameRun game)
    {
        while (!game.Host.IsOpen(WindowType.RankWindow))
        {
            game.Do("wait 1");
        }
        int coin = StaticConstVariable.gameData.coin + int.Parse(game.Text("RewardCoinText"));
        game.Do("wait 3", "click ContinueBtn", "wait 3.1");
        Assert.True(game.Host.IsOpen(WindowType.TreasureWindow));
        Assert.Equal(coin, game.Save<GameData>("gameData").coin);
    }

    /// <summary>
    /// Opens chests in turn until the free ones are spent and NoNeedBtn shows; returns how many.
    /// </summary>
    private static int OpenFree(GameRun game)
    {
        int free = 0;
        while (GameHost.Find<Button>("NoNeedBtn", 1) == null)
        {
            game.Do($"click Button {++free}", "wait 0.1");
        }
        return free;
    }

    /// <summary>
    /// The chest buttons that are opened, or not.
    /// </summary>
    private static System.Collections.Generic.IEnumerable<Button> Opened(bool opened)
    {
        return Enumerable.Range(1, 9).Select(i => GameHost.Find<Button>("Button", i))
            .Where(b => b.transform.Find("RewardSprite").gameObject.activeSelf == opened);
    }

    private static string Row(Transform row, string name)
    {
        return row.GetComponentsInChildren<Text>().First(t => t.name == name).text;
    }
}
