/// <summary>
/// Ids for ModuleManager.gameDataEvent; AdEventId keys ModuleManager.adEvent.
/// </summary>
public enum EventId
{
    gameData,
    todaySign,
    purchase,
    playerLevelUp,
    ChangeAvatar
}

public enum AdEventId
{
    RewardSucccess,
    RewardFail,
    InterstialSuccess,
    InterstitalFail
}
