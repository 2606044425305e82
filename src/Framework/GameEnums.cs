/// <summary>
/// Enumerations used across the game; none sets explicit values, so each member's number is its
/// declaration order, counting from zero.
/// </summary>
public enum GameMode
{
    _5v5_tuanzhan,
    _5v5_miaosha,
    _20v20_hunluan,
    _1v1_dantiao
}

public enum StartMode
{
    Normal,
    Wild
}

public enum PurchaseType
{
    Weapon,
    Hook,
    Player,
    Map
}

public enum PurchaseState
{
    Using,
    ClickToUse,
    CanPurchase,
    CannotPurchase
}

public enum HookState
{
    Stretch,
    Shrink
}

public enum RewardType
{
    Diamond50,
    Coin800,
    Diamond100,
    Lucky
}

public enum StoreSelcetItem
{
    Weapon,
    Hook,
    Player,
    Map
}
