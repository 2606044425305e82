/*
 * Loads the four store price tables, for hooks, player skins, scenes and weapons, from their
 * configs into StaticConstVariable at startup; each entry pairs an item Id with its Price.
 */
using System.Collections.Generic;

public class SkinMgr : MonoSingleton<SkinMgr>
{
   
    const string HookSkin = "HookSkin";
    const string PlayerSKin = "PlayerSKin";
    const string SceneSkin = "SceneSkin";
    const string WeaponSkin = "WeaponSkin";
    void Awake()
    {
        
        // Each load reuses the json variable, and the four loads do not depend on one another.
        var json = MonoSingleton<ModuleManager>.Instance.resManager.LoadConfig(HookSkin);
        StaticConstVariable.hookSkins= MonoSingleton<ModuleManager>.Instance.jsonManager.JsonToObject<List<StoreItem>>(json);
        
        json = MonoSingleton<ModuleManager>.Instance.resManager.LoadConfig(PlayerSKin);
        StaticConstVariable.playerSkins = MonoSingleton<ModuleManager>.Instance.jsonManager.JsonToObject<List<StoreItem>>(json);
        
        json = MonoSingleton<ModuleManager>.Instance.resManager.LoadConfig(SceneSkin);
        StaticConstVariable.sceneSkins = MonoSingleton<ModuleManager>.Instance.jsonManager.JsonToObject<List<StoreItem>>(json);
        
        json = MonoSingleton<ModuleManager>.Instance.resManager.LoadConfig(WeaponSkin);
        StaticConstVariable.weaponSkins = MonoSingleton<ModuleManager>.Instance.jsonManager.JsonToObject<List<StoreItem>>(json);
    }
}
