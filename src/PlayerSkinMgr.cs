/*
 * Stores owned character skins and the equipped id in a dictionary saved under the name
 * "playerSkin". Ownership is the key "playerSkin" plus the id, for example "playerSkin5", and the
 * equipped id is held under "Using".
 */
using System.Collections.Generic;

public class PlayerSkinMgr : MonoSingleton<PlayerSkinMgr>
{
    const string playerSkin = "playerSkin";
    const string Using = "Using";

    const string playerSkinKey = "playerSkin";

    Dictionary<string, object> dic = new Dictionary<string, object>();
    private void Awake()
    {
        Read();
    }

    /// <summary>
    /// With no saved data, it defaults to skin 0 owned and in use. It always writes afterwards, so
    /// the saved data is created or rewritten on every Read.
    /// </summary>
    public void Read()
    {
        dic= ModuleManager.Instance.iOManager.ReadToObjectFromFile<Dictionary<string, object>>(playerSkin);
        if (dic == null) {
            dic = new Dictionary<string, object>();

            dic.Add(playerSkin + 0, true);
            dic.Add(Using, 0);
        }
        Write();

    }

    public void Write() {
        ModuleManager.Instance.iOManager.WriteToJsonAndSave<Dictionary<string, object>>(dic, playerSkin);
    }

    /// <summary>
    /// True whenever the key exists, whatever value it holds.
    /// </summary>
    public bool IsPurchase(int id)
    {
        string key = playerSkin + id;
        if (dic.ContainsKey(key)) return true;
        return false;
    }
    /// <summary>
    /// Falls back to 0 if "Using" was never stored.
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
    /// Not persisted until Write is called.
    /// </summary>
    public void PurchaseSkinById(int id)
    {
        string key = playerSkin+id;
        dic[key] = true;
    }
    
    public void ClickToUse(int id)
    {
        dic[Using] = id;
    }

}
