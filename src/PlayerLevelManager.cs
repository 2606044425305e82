/*
 * Tracks level progress in the shared GameData and remembers which level rewards were claimed.
 * Awake loads the level table and then the claimed-reward map, whose keys are level numbers as
 * strings; SetReward marks a key and saves at once. AddLevel only edits GameData in memory, so
 * callers must save it themselves.
 */
using System.Collections.Generic;

public class PlayerLevelManager : MonoSingleton<PlayerLevelManager>
{
    private const string playerLevelReward = "playerLevelReward";
    void Awake()
    {
        var config = MonoSingleton<ModuleManager>.Instance.resManager.LoadConfig("PlayerLevel");
        StaticConstVariable.playerLevelList = MonoSingleton<ModuleManager>.Instance.jsonManager.JsonToObject<List<PlayerLevel>>(config);
        Read();
    }

    /// <summary>
    /// Returns true on a level up. Overflow carries over, so with need 100, progress 90 and exp 30
    /// the result is level+1 and progress 20. Only one level is gained per call; at the top level
    /// 35 the bar stays full instead.
    /// </summary>
    public bool AddLevel(int exp)
    {
        // The threshold is the current level's NeedExperience, read before the level increases.
        var currentLevelNeedExp = GetCurrentPlayerLevel().NeedExperience;
        if (StaticConstVariable.gameData.currentLevelProgress + exp >= currentLevelNeedExp)
        {
            StaticConstVariable.gameData.currentLevelProgress = StaticConstVariable.gameData.currentLevelProgress + exp - currentLevelNeedExp;
            //更新等级
            StaticConstVariable.gameData.playerLevel++;
            if (StaticConstVariable.gameData.playerLevel > 35)
            {
                StaticConstVariable.gameData.playerLevel = 35;
                StaticConstVariable.gameData.currentLevelProgress = currentLevelNeedExp;
                return false;
            }
            return true;
        }
        StaticConstVariable.gameData.currentLevelProgress += exp;
        // Negative exp can lower progress; it floors at 0 and never drops a level.
        if (StaticConstVariable.gameData.currentLevelProgress <= 0)
        {
            StaticConstVariable.gameData.currentLevelProgress = 0;
        }
        return false;
    }

    /// <summary>
    /// Maps a level key to its claimed flag; a missing key counts as unclaimed.
    /// </summary>
    Dictionary<string, bool> dic = new Dictionary<string, bool>();
    public void Read()
    {
        dic = MonoSingleton<ModuleManager>.Instance.iOManager.ReadToObjectFromFile<Dictionary<string, bool>>(playerLevelReward);
        if (dic == null)
        {
            dic = new Dictionary<string, bool>();
        }
        // Saves right after reading so a missing file is created empty.
        Write();
    }

    public void Write()
    {
        MonoSingleton<ModuleManager>.Instance.iOManager.WriteToJsonAndSave(dic, playerLevelReward);
    }
    public bool IsReward(string key)
    {
        // True only if the key exists and its flag is set.
        return dic.ContainsKey(key)&&dic[key];
    }

    public bool IsCurrentReward()
    {
        string key=GetCurrentPlayerLevel().Level.ToString();
        return IsReward(key);
    }

    public void SetReward(string key)
    {
        dic[key] = true;
        Write();
    }
    public PlayerLevel GetCurrentPlayerLevel()
    {
        // The list must be ordered so that entry 0 is level 1; level 35 reads index 34.
        return StaticConstVariable.playerLevelList[StaticConstVariable.gameData.playerLevel - 1];
    }
}
