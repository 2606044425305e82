using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Reuses GameObjects by key: a collected object is hidden and handed out again by the next
/// CreateObject of its key.
/// </summary>
public class PoolManager
{
    private Dictionary<string, List<GameObject>> pools = new Dictionary<string, List<GameObject>>();

    public GameObject CreateObject(string key, GameObject prefab, Transform parent)
    {
        if (!pools.ContainsKey(key))
        {
            pools[key] = new List<GameObject>();
        }
        List<GameObject> pool = pools[key];
        // Objects destroyed with a scene are dropped from the pool.
        pool.RemoveAll(go => go == null);
        GameObject obj = pool.Find(go => !go.activeSelf);
        if (obj == null)
        {
            obj = Object.Instantiate(prefab);
            pool.Add(obj);
        }
        obj.transform.SetParent(parent, false);
        obj.SetActive(true);
        return obj;
    }

    public void CollectObject(GameObject obj, Transform parent)
    {
        obj.SetActive(false);
        obj.transform.SetParent(parent, false);
    }

    /// <summary>
    /// Collects every object of the key that is still out.
    /// </summary>
    public void CollectObjectByKey(string key, Transform parent)
    {
        if (!pools.ContainsKey(key))
        {
            return;
        }
        foreach (GameObject obj in pools[key])
        {
            if (obj != null && obj.activeSelf)
            {
                CollectObject(obj, parent);
            }
        }
    }
}
