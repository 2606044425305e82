/*
 * Process-wide store shared by the managers: tag and object names, team IDs, and static fields
 * that each manager's Awake or Read fills from configs and saves, so they stay null until those
 * have run.
 */
using System.Collections.Generic;

public class StaticConstVariable
{
    public const string enemyTag = "Enemy";
    public const string friendTag = "Friend";
    public const string modelPos = "ModelPos";
    public const string DirectionalLight = "Directional Light";
    public const string ModelCamera = "ModelCamera";
    public const string StoreScene = "StoreScene";
    /// <summary>
    /// Matches the PlayerData default teamId; PlayerCtrl sets the player to friendTeamId.
    /// </summary>
    public const int enemyTeamId = 1;
    public const int friendTeamId = 2;
    public static StartMode startMode;
    /// <summary>
    /// Per-mode template set by PlayerDataMgr; PlayerCtrl restores Wild-buff stats from it.
    /// </summary>
    public static PlayerData playerData;
    public static HookData hookData;
    public static GameMode gameMode;
    public static GameData gameData;
    public static GameInit gameInit;
    /// <summary>
    /// Nothing assigns or reads it.
    /// </summary>
    public static string gameConfig;
    public static Settings settings;
    /// <summary>
    /// PlayerLevelManager indexes it by level minus one.
    /// </summary>
    public static List<PlayerLevel> playerLevelList;
    public static List<SignReward> signRewardList;
    public static TodaySign todaySign;
    public static List<AIBehaviour> aIBehaviours;
    public static List<StoreItem> hookSkins;
    public static List<StoreItem> playerSkins;
    public static List<StoreItem> sceneSkins;
    public static List<StoreItem > weaponSkins;
    public static bool isRandom = false;
}
