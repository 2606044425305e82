using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Places pooled effect prefabs and collects them again after their time.
/// </summary>
public class EffectManager
{
    private const string emoji = "Emoji";
    private Transform container;
    private HashSet<string> names = new HashSet<string>();

    public EffectManager()
    {
        GameObject go = new GameObject("EffectContainer");
        Object.DontDestroyOnLoad(go);
        container = go.transform;
    }

    /// <summary>
    /// An instance of the effect prefab placed under parent with the given world position and
    /// rotation and the given local scale; it goes back to the pool after seconds.
    /// </summary>
    public GameObject CreateEffect(string name, Vector3 position, Quaternion rotation, Vector3 scale, Transform parent, float seconds)
    {
        ModuleManager manager = MonoSingleton<ModuleManager>.Instance;
        names.Add(name);
        GameObject effect = manager.poolManager.CreateObject(name, manager.resManager.LoadEffect(name), parent);
        effect.transform.position = position;
        effect.transform.rotation = rotation;
        effect.transform.localScale = scale;
        manager.timeManager.AddSchedule(() =>
        {
            if (effect != null)
            {
                manager.poolManager.CollectObject(effect, container);
            }
        }, (long)(seconds * 1000));
        return effect;
    }

    public void CollectAllEffect()
    {
        foreach (string name in names)
        {
            MonoSingleton<ModuleManager>.Instance.poolManager.CollectObjectByKey(name, container);
        }
    }

    /// <summary>
    /// Shows the emoji on parent for seconds.
    /// </summary>
    public GameObject CreateEmoji(Transform parent, float scale, int seconds)
    {
        return CreateEffect(emoji, parent.position, parent.rotation, Vector3.one * scale, parent, seconds);
    }
}
