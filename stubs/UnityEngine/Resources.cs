// Stand-in for UnityEngine.Resources, part of the headless engine stand-in. Files live under
// AppContext.BaseDirectory/Resources: a GameObject comes from "<path>.prefab" (see PrefabLoader),
// a TextAsset from "<path>.json". A missing GameObject or TextAsset is null; a Sprite, AudioClip or
// Material with no file is a blank placeholder named by its path. Loads are cached per path, as
// Unity returns the same asset each time (Engine.Reset clears the cache).
using System;
using System.Collections.Generic;
using System.IO;

namespace UnityEngine
{
    public static class Resources
    {
        private static readonly Dictionary<(string, Type), Object> cache = new Dictionary<(string, Type), Object>();

        internal static string Root
        {
            get { return Path.Combine(AppContext.BaseDirectory, "Resources"); }
        }

        public static T Load<T>(string path) where T : Object
        {
            return Load(path, typeof(T)) as T;
        }

        public static Object Load(string path, Type type)
        {
            if (type == typeof(Object))
            {
                return Load(path, typeof(GameObject)) ?? Load(path, typeof(TextAsset));
            }
            if (typeof(Component).IsAssignableFrom(type))
            {
                GameObject prefab = (GameObject)Load(path, typeof(GameObject));
                return prefab != null ? prefab.GetComponent(type) : null;
            }
            if (cache.TryGetValue((path, type), out Object cached))
            {
                return cached;
            }
            Object asset = Create(path, type);
            if (asset != null)
            {
                cache[(path, type)] = asset;
            }
            return asset;
        }

        private static Object Create(string path, Type type)
        {
            string file = Path.Combine(Root, path);
            if (type == typeof(GameObject))
            {
                return File.Exists(file + ".prefab") ? PrefabLoader.Load(file + ".prefab") : null;
            }
            if (type == typeof(TextAsset))
            {
                if (!File.Exists(file + ".json"))
                {
                    return null;
                }
                TextAsset text = new TextAsset(File.ReadAllText(file + ".json"));
                text.name = Name(path);
                return text;
            }
            if (type == typeof(Sprite))
            {
                return new Sprite(path);
            }
            if (type == typeof(AudioClip))
            {
                return new AudioClip(path);
            }
            if (type == typeof(Material))
            {
                return new Material(path);
            }
            return null;
        }

        private static string Name(string path)
        {
            int slash = path.LastIndexOf('/');
            return slash >= 0 ? path.Substring(slash + 1) : path;
        }

        public static AsyncOperation UnloadUnusedAssets()
        {
            return new AsyncOperation();
        }

        internal static void ClearCache()
        {
            cache.Clear();
        }
    }
}
