/// <summary>
/// One member per window class, named exactly like the class.
/// </summary>
public enum WindowType
{
    ChangeAvatarWindow,
    DoubleKillWindow,
    GameDataWindow,
    GameWindow,
    LevelRewardWindow,
    LevelWindow,
    MatchIndexWindow,
    MatchWindow,
    PrivacyWindow,
    PurchaseWindow,
    RankWindow,
    ReliveWindow,
    RewardWindow,
    SettingsWindow,
    ShopWindow,
    SignRewardWindow,
    SplashWindow,
    StartWindow,
    TipsWindow,
    TreasureWindow,
    TurntableWindow
}

/// <summary>
/// The UI layer a window is placed in; Tips windows sit above the others.
/// </summary>
public enum ScenesType
{
    None,
    Tips
}
