/*
 * Tracks owned hook skins and the equipped hook id in a string-keyed dictionary saved under the
 * name "hookSkin". Ownership is a key made of "hookSkin" plus the id, so id 3 becomes "hookSkin3";
 * the equipped id is stored under "Using".
 */
using System.Collections.Generic;

public class HookSkinMgr : MonoSingleton<HookSkinMgr>
{
    const string hookSkin = "hookSkin";
    const string Using = "Using";

    const string hookSkinKey = "hookSkin";

    Dictionary<string, object> dic = new Dictionary<string, object>();
    private void Awake()
    {
        Read();
    }

    /// <summary>
    /// When nothing is read back, it starts with skin 0 owned and equipped. The result is written
    /// back at once, so saved data exists after the first run.
    /// </summary>
    public void Read()
    {
        dic = ModuleManager.Instance.iOManager.ReadToObjectFromFile<Dictionary<string, object>>(hookSkin);
        if (dic == null)
        {
            dic = new Dictionary<string, object>();

            dic.Add(hookSkin + 0, true);
            dic.Add(Using, 0);
        }
        Write();

    }

    public void Write()
    {
        ModuleManager.Instance.iOManager.WriteToJsonAndSave<Dictionary<string, object>>(dic, hookSkin);
    }

    /// <summary>
    /// Only the presence of the key counts; the stored value is not checked.
    /// </summary>
    public bool IsPurchase(int id)
    {
        string key = hookSkin + id;
        if (dic.ContainsKey(key)) return true;
        return false;
    }
    /// <summary>
    /// Returns 0 when "Using" is missing, which matches the default skin.
    /// </summary>
    public int GetUsingSkin()
    {
        if (dic.ContainsKey(Using))
        {
            return (int)dic[Using];
        }
        return 0;
    }
    /// <summary>
    /// Changes memory only; the caller must call Write to persist it.
    /// </summary>
    public void PurchaseSkinById(int id)
    {
        string key = hookSkin + id;
        dic[key] = true;
    }

    public void ClickToUse(int id)
    {
        dic[Using] = id;
    }

}
