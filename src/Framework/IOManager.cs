using System.IO;
using UnityEngine;

/// <summary>
/// Saves objects as JSON files named {name}.json under Application.persistentDataPath.
/// </summary>
public class IOManager
{
    /// <summary>
    /// The object stored under name, or null when there is no such file.
    /// </summary>
    public T ReadToObjectFromFile<T>(string name)
    {
        string path = GetPath(name);
        if (!File.Exists(path))
        {
            return default(T);
        }
        return MonoSingleton<ModuleManager>.Instance.jsonManager.JsonToObject<T>(File.ReadAllText(path));
    }

    public void WriteToJsonAndSave<T>(T obj, string name)
    {
        File.WriteAllText(GetPath(name), MonoSingleton<ModuleManager>.Instance.jsonManager.ObjectToJson(obj));
    }

    private string GetPath(string name)
    {
        return Path.Combine(Application.persistentDataPath, name + ".json");
    }
}
