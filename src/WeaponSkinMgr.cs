/*
 * Keeps weapon-skin ownership and the selected skin in one dictionary, saved under the name
 * weaponSkin. The key weaponSkin + id marks an owned skin, and the key Using holds the selected
 * id.
 */
using Game.View;
using System.Collections.Generic;
using UnityEngine;

public class WeaponSkinMgr : MonoSingleton<WeaponSkinMgr>
{
    /// <summary>
    /// 武器换肤字符串
    /// </summary>
    private const string weaponSkin = "weaponSkin";
    const string Using = "Using";
    /// <summary>
    /// 武器换肤key
    /// </summary>
    private const string weaponSkinKey = "weaponSkin";
    private Dictionary<string, object> dic= new Dictionary<string, object>();

    private void Awake()
    {
        Read();
    }

    /// <summary>
    /// 读取武器皮肤和选择皮肤类容到本页字典里
    /// </summary>
    public void Read()
    {
        this.dic = MonoSingleton<ModuleManager>.Instance.iOManager.ReadToObjectFromFile<Dictionary<string, object>>(weaponSkin);
        // With no saved data, skin 0 starts owned and selected, and the result is written back at
        // once.
        if (dic == null)
        {
            dic = new Dictionary<string, object>();
            dic.Add(weaponSkin + 0, true);//第一组皮肤状态都是激活的
            dic.Add(Using, 0);//第一组皮肤默认正在使用
        }
        Write();
    }
    /// <summary>
    /// 把武器皮肤和选择皮肤内容写到物理资源Json文件里
    /// </summary>
    public void Write()
    {
        MonoSingleton<ModuleManager>.Instance.iOManager.WriteToJsonAndSave(dic, weaponSkin);
    }

    /// <summary>
    /// 返回购买过的皮肤状态
    /// </summary>
    public bool IsPurchase(int id)
    {
        string str = weaponSkin + id;
        // Ownership depends only on whether the key is present; the stored value is not read. For
        // example, id 3 checks weaponSkin3.
        if (dic.ContainsKey(str))
            return true;
        return false;
    }
    public int GetUsingSkin()
    {
        if (dic.ContainsKey(Using))
            return (int)dic[Using]; 
        // Falls back to skin 0 when nothing is selected.
        return 0;  
    }

    /// <summary>
    /// 购买皮肤根据id
    /// </summary>
    /// <param name="id"></param>
    public void PurchaseSkinById(int id)
    {
        string str = weaponSkin + id;
        // Changes memory only; callers must call Write to save it.
        dic[str]=true;
    }

    public void ClickToUse(int id)
    {
        dic[Using] = id;
    }
}
