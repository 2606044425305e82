/*
 * Single home of the game's managers, reached as MonoSingleton<ModuleManager>.Instance. Awake
 * fills every field once. The plain objects come first. Then come components added to this object,
 * whose Awake runs immediately because the object is already active. Last come singletons that
 * other code reaches through their own Instance. Update forwards each frame's delta time to
 * WindowManager, which drives the open windows.
 */
using Event;
using UnityEngine;

/// <summary>
/// Entry to every service and manager of the game. Awake builds them in dependency order: plain
/// services first, then the components on this object, then the managers whose Awake reads the
/// ones before them.
/// </summary>
public class ModuleManager : MonoSingleton<ModuleManager>
{
    /// <summary>
    /// Public so that any code reaches a manager through ModuleManager.Instance.
    /// </summary>
    public ResManager resManager;
    public IOManager iOManager;
    public JsonManager jsonManager;
    public EventDispatcher<EventId> gameDataEvent;
    public EventDispatcher<AdEventId> adEvent;
    public WindowManager windowManager;
    public AnimationManager animationManager;
    public EffectManager effectManager;
    public PoolManager poolManager;
    public NetWorkMamager netWorkMamager;

    public TimeManager timeManager;
    public EventManager eventManager;
    public AudioManger audioManger;
    public SceneMgr sceneMgr;

    public SettingsManager settingsManager;
    public GameDataMgr gameDataMgr;
    public SignRewardManager signRewardManager;
    public PlayerLevelManager playerLevelManager;
    public WeaponSkinMgr weaponSkinMgr;
    public HookSkinMgr hookSkinMgr;
    public PlayerSkinMgr playerSkinMgr;
    public SceneSkinMgr sceneSkinMgr;
    public PlayerNameMgr playerNameMgr;
    public PlayerDataMgr playerDataMgr;
    public AIBehaviourMgr aIBehaviourMgr;
    public UploadEventManager uploadEventManager;
    public Unity2AndroidManager unity2AndroidManager;
    public SplashTimerMgr splashTimerMgr;
    public InterstialTimerMgr interstialTimerMgr;
    public AdvManager advManager;
    public ToponAdv toponAdv;

    /// <summary>
    /// MonoSingleton stores Instance before activating the object, so managers built here may
    /// already call ModuleManager.Instance without creating a second one.
    /// </summary>
    private void Awake()
    {
        resManager = new ResManager();
        iOManager = new IOManager();
        jsonManager = new JsonManager();
        gameDataEvent = new EventDispatcher<EventId>();
        adEvent = new EventDispatcher<AdEventId>();
        windowManager = new WindowManager();
        animationManager = new AnimationManager();
        // The EffectManager constructor makes an effect container kept across scenes.
        effectManager = new EffectManager();
        poolManager = new PoolManager();
        netWorkMamager = new NetWorkMamager();

        timeManager = gameObject.AddComponent<TimeManager>();
        eventManager = gameObject.AddComponent<EventManager>();
        audioManger = gameObject.AddComponent<AudioManger>();
        sceneMgr = gameObject.AddComponent<SceneMgr>();
        // Not kept in a field; reached through its own singleton Instance.
        gameObject.AddComponent<CoinCollectMgr>();

        settingsManager = SettingsManager.Instance;
        gameDataMgr = GameDataMgr.Instance;
        signRewardManager = SignRewardManager.Instance;
        playerLevelManager = PlayerLevelManager.Instance;
        // The discard only touches Instance, creating that singleton at this point in the order
        // without keeping a field.
        _ = SkinMgr.Instance;
        weaponSkinMgr = WeaponSkinMgr.Instance;
        hookSkinMgr = HookSkinMgr.Instance;
        playerSkinMgr = PlayerSkinMgr.Instance;
        sceneSkinMgr = SceneSkinMgr.Instance;
        playerNameMgr = PlayerNameMgr.Instance;
        playerDataMgr = PlayerDataMgr.Instance;
        aIBehaviourMgr = AIBehaviourMgr.Instance;
        uploadEventManager = UploadEventManager.Instance;
        unity2AndroidManager = Unity2AndroidManager.Instance;
        splashTimerMgr = SplashTimerMgr.Instance;
        interstialTimerMgr = InterstialTimerMgr.Instance;
        _ = NativeAdTimerManager.Instance;
        advManager = AdvManager.Instance;
        toponAdv = ToponAdv.Instance;
    }

    private void Update()
    {
        // Windows get per-frame updates only through this call.
        windowManager.Update(Time.deltaTime);
    }
}
