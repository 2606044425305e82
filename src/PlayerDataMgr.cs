/*
 * Replaces the global player and hook stat templates with the configs named for the given game
 * mode, the prefix plus the mode's enum name; it must run before anything reads those templates.
 */
using UnityEngine;
public class PlayerDataMgr : MonoSingleton<PlayerDataMgr>
{
    public void ReadPlayerDataByGameMode(GameMode gameMode)
    {
        var json = MonoSingleton<ModuleManager>.Instance.resManager.LoadConfig($"PlayerData{gameMode}");
        StaticConstVariable.playerData = MonoSingleton<ModuleManager>.Instance.jsonManager.JsonToObject<PlayerData>(json);
        json = MonoSingleton<ModuleManager>.Instance.resManager.LoadConfig($"HookData{gameMode}");
        StaticConstVariable.hookData = MonoSingleton<ModuleManager>.Instance.jsonManager.JsonToObject<HookData>(json);
    }
        
}
