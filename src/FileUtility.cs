/// <summary>
/// Plain data records for the player's saved progress, the starting-value config, the daily sign-in
/// and counter record, and user settings, plus rows of the sign-reward, level, name and store-price
/// configs, which the manager singletons load or save as JSON.
/// </summary>
public class GameData
{
    public int coin;
    public int diamond;
    /// <summary>
    /// Unity's integer Random.Range excludes the upper bound, so the default name ends in a number
    /// from 100000 to 999998, drawn when the object is built.
    /// </summary>
    public string name = "玩家#" + UnityEngine.Random.Range(100000, 999999);
    public int playerLevel = 1;
    public int currentLevelProgress = 0;
    public int avatarId = 1;
}

public class GameInit
{
    public int coin;
    public int diamond;
    public int watchAdRewardCoin;
}

public class TodaySign
{
    /// <summary>
    /// Set when the object is built; SignRewardManager compares it with a string in the same
    /// yyyy-MM-dd format to detect a new day, so both formats must stay identical.
    /// </summary>
    public string today=System.DateTime.Now.ToString("yyyy-MM-dd");
    public int signDays = 1;
    public bool todayIsSign = false;
    public bool todayTwice = false;
    public int click_turntable_times;
    /// <summary>
    /// SignRewardManager puts this back to 30 at each day rollover.
    /// </summary>
    public int turntableDecreaseDiamond = 30;
    public bool isGuide = false; //是否引导
    public bool isTodayLucky = false; //今天是否获得了奖励轮盘的小奖
    public int normal_5v5_tuanzhan;
    public int normal_5v5_miaosha;
    public int normal_20v20_hunluan;
    public int normal_1v1_dantiao;

    public int random_5v5_tuanzhan;
    public int random_5v5_miaosha;
    public int random_20v20_hunluan;
    public int random_1v1_dantiao;

    public int wathchRewardVideo;
    public int wathcInterstitial;
}

public class Settings
{
    public bool isRight = true;
    public int bgVolue = 1;
    public int tipsVolue = 1;
    public bool bg = true;
    public bool tips = true;
    public string suggestions = "feedback@hookstudio.example";
    public bool isAngleClamp = true;
    public string privacy = "http://app.hookstudio.example/masterhook/privacy.html";
    public string user = "http://app.hookstudio.example/wuziqidashi/user.html";
}

public class SignReward
{
    public int Day;
    public int Coin;
    public int Daimond;
    public int Skin;
    public int SkinId;
    public string SkinType;//头像 武器 皮肤
}

public class PlayerLevel
{
    public int Level;
    public string LevelName;
    public string LevelMinNum;
    public int NeedExperience;
    public int RewardCoin;          //提升到该等级奖励金币
    public int RewardDiamond;      //提升到该等级奖励钻石
    public float GrowthScale;       //到达该等级以后角色成长倍数
}

public class PlayerName
{
    public int Id;
    public string Name;
}

public class StoreItem
{
    public int Id;
    public int Price;
}
