/*
 * Drives matches end to end through the game host. Each test starts a mode from the home screen,
 * waits for the fighters to spawn and the countdown to finish, then checks placement, AI roaming,
 * hook catches, weapon damage, kill bookkeeping and the timer. Play, Spawned and RoundStarted run
 * in that order: Spawned polls for the crown object the main scene creates, and RoundStarted then
 * polls StartTimeCtrl until its start flag is set. Target, Throw and Bar are internal and are also
 * used by MatchEndTests. Throw pins its target stunned on the hook's line, so a throw straight
 * ahead reliably lands.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class MatchTests
{
    [Theory]
    [InlineData("5v5_tuanzhan", 5)]
    [InlineData("5v5_miaosha", 5)]
    [InlineData("20v20_hunluan", 20)]
    [InlineData("1v1_dantiao", 1)]
    public void EachModeMatchesBothTeamsAndPlaysAfterTheCountdown(string mode, int perSide)
    {
        using var game = GameRun.AtHome();
        game.Do("click StartBtn", "wait 0.5");
        Assert.True(game.Host.IsOpen(WindowType.MatchIndexWindow));
        game.Do($"click {mode}", "wait 0.5");
        Assert.True(game.Host.IsOpen(WindowType.MatchWindow));
        Assert.StartsWith("匹配中", game.Text("MathchText"));
        // The save holds one counter per mode, read by reflection from the field "normal_" plus
        // the mode string. It must be 1 after a single start. A mode with no such field makes
        // GetField return null, and the test throws.
        Assert.Equal(1, typeof(TodaySign).GetField("normal_" + mode).GetValue(game.Save<TodaySign>("SignReward")));

        Spawned(game);
        Assert.False(game.Host.IsOpen(WindowType.MatchWindow));
        Assert.True(game.Host.IsOpen(WindowType.GameWindow));
        var fighters = MainScene.Instance.playerBaseList.ToList();
        // Friends count only below z 4 and enemies only above z 11, so a fighter on the wrong side
        // fails the count even when the totals are right.
        Assert.Equal(perSide, fighters.Count(f => f.tag == "Friend" && f.transform.position.z < 4));
        Assert.Equal(perSide, fighters.Count(f => f.tag == "Enemy" && f.transform.position.z > 11));
        Assert.Equal(game.Save<GameData>("gameData").name, Bar(MainScene.Instance.player, "NickName"));
        Assert.True(StartTimeCtrl.Instance.gameObject.activeInHierarchy);

        // The countdown must be over before sampling, or the AI would not have moved from its
        // spawn points yet.
        RoundStarted(game);
        var ai = fighters.Where(f => f != MainScene.Instance.player).ToList();
        var spawns = ai.ToDictionary(f => f, f => f.transform.position);
        // Keeps the largest distance any AI fighter has reached from its spawn at any sample, so a
        // fighter that wanders off and comes back still counts.
        float roamed = 0;
        for (int i = 0; i < 21; i++)
        {
            game.Do("wait 0.5");
            roamed = Mathf.Max(roamed, ai.Max(f => Vector3.Distance(spawns[f], f.transform.position)));
        }
        // Twenty-one waits of 0.5 s span 10.5 s, taking the 60 s timer down to 50.
        Assert.Equal("50", game.Text("TimeText"));
        Assert.True(roamed > 3);
        // At least one AI fighter must have its hook out (hookGo set) by the last sample.
        Assert.Contains(ai, f => f.hookGo != null);
    }

    [Fact]
    public void RandomBtnShowsOnceTheGuideIsDoneAndStartsThePickedMode()
    {
        // With isGuide already true in the save, RandomBtn is shown at the home screen;
        // WildBtnStartsFiveASideWithTheWildBonus checks that it is absent on a plain first launch.
        using var game = GameRun.AtHome(prepare: dir => GameRun.Write(dir, "SignReward", new TodaySign { isGuide = true }));
        game.Do("click RandomBtn");
        Spawned(game);
        TodaySign sign = game.Save<TodaySign>("SignReward");
        // Exactly one random_ counter should be 1. Its index picks the fighter total in the same
        // order: 1v1 gives 2, both 5v5 modes give 10, and 20v20 gives 40. If no counter is 1,
        // IndexOf returns -1 and the array lookup throws.
        int picked = new[] { sign.random_1v1_dantiao, sign.random_5v5_tuanzhan, sign.random_5v5_miaosha, sign.random_20v20_hunluan }
            .ToList().IndexOf(1);
        Assert.Equal(new[] { 2, 10, 10, 40 }[picked], MainScene.Instance.playerBaseList.Count);
        Assert.Equal(MainScene.Instance.playerBaseList.Count / 2, MainScene.Instance.playerBaseList.Count(f => f.tag == "Enemy"));
    }

    /// <summary>
    /// WildBtn skips MatchWindow, which issues the fighters' names; without them no fighter spawns.
    /// </summary>
    [Fact]
    public void WildBtnStartsFiveASideWithTheWildBonus()
    {
        using var game = GameRun.AtHome();
        Assert.Null(GameHost.Find<Button>("RandomBtn", 1));
        game.Do("click WildBtn");
        Spawned(game);
        var fighters = MainScene.Instance.playerBaseList;
        Assert.Equal(5, fighters.Count(f => f.tag == "Friend"));
        Assert.Equal(5, fighters.Count(f => f.tag == "Enemy"));
        Assert.Equal(game.Save<GameData>("gameData").name, Bar(MainScene.Instance.player, "NickName"));
        // The player starts this match at level 6 rather than level 1.
        Assert.Equal("6", Bar(MainScene.Instance.player, "LevelText"));
    }

    [Fact]
    public void PlayersThrowCatchesAnEnemyDragsItBackAndRescuesAStrandedTeamMate()
    {
        using var game = GameRun.AtHome();
        Play(game, "5v5_tuanzhan");
        PlayerBase player = MainScene.Instance.player;
        PlayerBase enemy = Target("Enemy");

        Throw(game, player, enemy);
        // A catch drags the enemy back below z 11, marks it isAtOpposite and leaves its hp, the
        // number before the slash, at 350 or less.
        Assert.True(enemy.transform.position.z < 11);
        Assert.True(enemy.playerData.isAtOpposite);
        Assert.True(int.Parse(Bar(enemy, "HPText").Split('/')[0]) <= 350);

        PlayerBase mate = Target("Friend");
        // The teammate goes to z 20 on the player's own x, so the straight-ahead throw reaches it.
        // ResetFree and the 0.4 s wait let the game flag it isAtOpposite before the rescue throw.
        mate.transform.position = new Vector3(player.transform.position.x, 0, 20);
        mate.ResetFree();
        game.Do("wait 0.4");
        Assert.True(mate.playerData.isAtOpposite);
        Throw(game, player, mate);
        Assert.True(mate.transform.position.z < 11);
        Assert.False(mate.playerData.isAtOpposite);
        game.Do("wait 1");
        // HookText reads 1 after two throws, so the teammate's rescue does not add to it; only the
        // enemy catch counts.
        Assert.Equal("1", game.Text("HookText"));
        Assert.Contains(MainScene.Instance.playerBaseList, f => f.tag == "Friend" && f.ChaseTarget == enemy.transform);
    }

    /// <summary>
    /// The blades are colliders on children of the weapon's Rigidbody root, where WeaponCtrl listens.
    /// </summary>
    [Fact]
    public void PlayersSpinningWeaponHurtsAnEnemyInReachAndSparesATeamMate()
    {
        using var game = GameRun.AtHome();
        Play(game, "5v5_tuanzhan");
        PlayerBase player = MainScene.Instance.player;
        PlayerBase enemy = Target("Enemy");
        PlayerBase mate = Target("Friend");
        var drops = new System.Collections.Generic.List<float>();
        for (int i = 0; i < 50; i++)
        {
            // Both fighters are re-pinned every frame, the enemy 2 units right and the teammate 2
            // units left, so both stay in reach of the spinning weapon however they move.
            enemy.transform.position = player.transform.position + new Vector3(2, 0, 0);
            mate.transform.position = player.transform.position + new Vector3(-2, 0, 0);
            float hp = enemy.playerData.hp;
            game.Do("wait 0.02");
            if (enemy.playerData.hp < hp)
            {
                drops.Add(hp - enemy.playerData.hp);
            }
        }
        Assert.NotEmpty(drops);
        // Each recorded drop must equal atk exactly, so a frame holding two hits, or scaled
        // damage, fails the test.
        Assert.All(drops, d => Assert.Equal(player.playerData.atk, d));
        Assert.Contains(player, enemy.attackPlayers);
        Assert.Equal(mate.playerData.maxHP, mate.playerData.hp);
    }

    [Fact]
    public void KillsCountOnTheHudLevelUpShowTheStreakBannerAndTheTimerEndsTheMatch()
    {
        using var game = GameRun.AtHome();
        Play(game, "5v5_miaosha");
        PlayerBase player = MainScene.Instance.player;
        PlayerBase first = Target("Enemy");
        Throw(game, player, first);
        Assert.False(first.gameObject.activeSelf);
        // A single kill raises the player from level 1 to level 2.
        Assert.Equal("2", Bar(player, "LevelText"));
        PlayerBase second = Target("Enemy");
        Throw(game, player, second);
        Assert.False(second.gameObject.activeSelf);
        Assert.Equal(player.playerData.playerName, game.Text("KillNameText"));
        Assert.Equal(second.playerData.playerName, game.Text("BeKillNameText"));

        game.Do("wait 2");
        // The banner's alpha is below 0.995 two seconds after the kill, so its color is no longer
        // fully opaque.
        Assert.True(GameHost.Find<Image>("Flg", 1).color.a < 0.995f);
        Assert.Equal("2", game.Text("KillText"));
        Assert.Equal("2", game.Text("HookText"));
        Assert.Equal("1", game.Text("RankText"));
        // At least 2, not exactly 2, because AI teammates can also score.
        Assert.True(int.Parse(game.Text("FridendScoreText")) >= 2);
        // The crown sits within 1 unit of the player, who leads in kills.
        Assert.True(Vector3.Distance(player.transform.position, Crown().position) < 1);

        // About 62 s have passed since RoundStarted, past the 60 s timer, so it shows 0 and
        // RankWindow opens.
        game.Do("wait 60");
        Assert.Equal("0", game.Text("TimeText"));
        Assert.True(game.Host.IsOpen(WindowType.RankWindow));
    }

    /// <summary>
    /// From the home screen, starts a match of the mode and plays past its countdown.
    /// </summary>
    internal static void Play(GameRun game, string mode)
    {
        game.Do("click StartBtn", "click " + mode);
        Spawned(game);
        RoundStarted(game);
    }

    /// <summary>
    /// Plays until MatchWindow has loaded the main scene and every fighter has spawned.
    /// </summary>
    internal static void Spawned(GameRun game)
    {
        // Polls up to 200 times at 0.1 s each (20 s). On timeout it returns quietly and leaves the
        // caller's asserts to fail.
        for (int i = 0; i < 200 && Crown() == null; i++)
        {
            game.Do("wait 0.1");
        }
    }

    private static Transform Crown()
    {
        // Finds the crown clone by name among all game objects; returns null until it exists.
        return Engine.AllGameObjects.FirstOrDefault(g => g.name == "Crown(Clone)")?.transform;
    }

    internal static void RoundStarted(GameRun game)
    {
        // Waits up to 60 polls (6 s) for isStartTime. The extra 0.1 s after the loop lets the
        // countdown object deactivate and the timer show 60.
        for (int i = 0; i < 60 && !StartTimeCtrl.Instance.isStartTime; i++)
        {
            game.Do("wait 0.1");
        }
        game.Do("wait 0.1");
        Assert.False(StartTimeCtrl.Instance.gameObject.activeSelf);
        Assert.Equal("60", game.Text("TimeText"));
    }

    /// <summary>
    /// A fighter of the tag, other than the player, that the hook can take now.
    /// </summary>
    internal static PlayerBase Target(string tag)
    {
        // Skips the player and any fighter that is inactive, invincible or already caught. First
        // throws if no fighter is left.
        return MainScene.Instance.playerBaseList.First(f => f.tag == tag && f != MainScene.Instance.player
            && f.gameObject.activeSelf && !f.playerData.isInvincible && f.playerFSM.currentState != FSMState.Catch);
    }

    /// <summary>
    /// A tap throws the player's hook straight ahead; until the hook reaches it, the target is held
    /// stunned on the hook's line, in reach. Returns once the hook is back.
    /// </summary>
    internal static void Throw(GameRun game, PlayerBase player, PlayerBase target)
    {
        // The player's x is taken before the throw, so the target stays on the throw's line even
        // if the player moves.
        float x = player.transform.position.x;
        // Centring the stick and releasing it is a tap with no direction, which throws the hook
        // straight ahead.
        game.Do("stick 0 0", "release");
        int frames = 0;
        do
        {
            // Until it is caught or gone, the target is kept stunned (ToNext only when not already
            // Vertigo) and held at (x, 0, 12).
            if (target.gameObject.activeSelf && target.playerFSM.currentState != FSMState.Catch)
            {
                if (target.playerFSM.currentState != FSMState.Vertigo)
                {
                    target.playerFSM.ToNext(FSMState.Vertigo);
                }
                target.transform.position = new Vector3(x, 0, 12);
            }
            game.Do("wait 0.01");
        }
        while (++frames < 120 && player.hookGo != null && player.hookGo.activeSelf);
    }

    internal static string Bar(PlayerBase fighter, string name)
    {
        // Returns the first Text with that name under the fighter's hPCtrl; throws if there is
        // none.
        return fighter.hPCtrl.GetComponentsInChildren<Text>().First(t => t.name == name).text;
    }
}
