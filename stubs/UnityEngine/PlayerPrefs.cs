// Stand-in for UnityEngine.PlayerPrefs, part of the headless engine stand-in. Values persist in
// PlayerPrefs.json under Application.persistentDataPath, written on every change, so a later run
// (or Engine.Reset with the same path) sees them.
using System.Collections.Generic;
using System.IO;
using System.Text.Json;

namespace UnityEngine
{
    public static class PlayerPrefs
    {
        private const string FileName = "PlayerPrefs.json";
        // Each value is stored with its kind prefix, as in "s:text".
        private static Dictionary<string, string> values;
        private static string loadedFrom;

        private static Dictionary<string, string> Values
        {
            get
            {
                string dir = Application.persistentDataPath;
                if (values == null || loadedFrom != dir)
                {
                    Load(dir);
                }
                return values;
            }
        }

        internal static void Reload()
        {
            Load(Application.persistentDataPath);
        }

        private static void Load(string dir)
        {
            loadedFrom = dir;
            values = new Dictionary<string, string>();
            string path = Path.Combine(dir, FileName);
            if (File.Exists(path))
            {
                values = JsonSerializer.Deserialize<Dictionary<string, string>>(File.ReadAllText(path)) ?? new Dictionary<string, string>();
            }
        }

        public static void Save()
        {
            string dir = Application.persistentDataPath;
            Dictionary<string, string> v = Values;
            Directory.CreateDirectory(dir);
            File.WriteAllText(Path.Combine(dir, FileName), JsonSerializer.Serialize(v));
        }

        public static bool HasKey(string key)
        {
            return Values.ContainsKey(key);
        }

        public static void SetString(string key, string value)
        {
            Set(key, "s:" + value);
        }

        private static void Set(string key, string stored)
        {
            Values[key] = stored;
            Save();
        }
    }
}
