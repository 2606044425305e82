/*
 * Saves owned map skins and the equipped map id in a dictionary under the name "sceneSkin".
 * Ownership keys are "sceneSkin" plus the id, for example "sceneSkin2", and "Using" holds the
 * equipped id.
 */
using System.Collections.Generic;

public class SceneSkinMgr : MonoSingleton<SceneSkinMgr>
{
    const string sceneSkin = "sceneSkin";
    const string Using = "Using";

    const string sceneSkinKey = "sceneSkin";

    Dictionary<string, object> dic = new Dictionary<string, object>();
    private void Awake()
    {
        Read();
    }

    /// <summary>
    /// Missing saved data yields map 0 owned and equipped. The dictionary is written back in every
    /// case.
    /// </summary>
    public void Read()
    {
        dic = ModuleManager.Instance.iOManager.ReadToObjectFromFile<Dictionary<string, object>>(sceneSkin);
        if (dic == null)
        {
            dic = new Dictionary<string, object>();

            dic.Add(sceneSkin + 0, true);
            dic.Add(Using, 0);
        }
        Write();

    }

    public void Write()
    {
        ModuleManager.Instance.iOManager.WriteToJsonAndSave<Dictionary<string, object>>(dic, sceneSkin);
    }

    /// <summary>
    /// Key presence alone decides ownership.
    /// </summary>
    public bool IsPurchase(int id)
    {
        string key = sceneSkin + id;
        if (dic.ContainsKey(key)) return true;
        return false;
    }
    /// <summary>
    /// Reports 0 when no equipped id has been stored.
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
    /// In memory only until Write runs.
    /// </summary>
    public void PurchaseSkinById(int id)
    {
        string key = sceneSkin + id;
        dic[key] = true;
    }

    public void ClickToUse(int id)
    {
        dic[Using] = id;
    }

}
