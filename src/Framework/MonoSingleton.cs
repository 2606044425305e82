using UnityEngine;

/// <summary>
/// Global component singleton: the first Instance makes a GameObject named after T, kept across
/// scenes. T is added while the object is inactive and stored before the object is activated, so
/// T's Awake already finds Instance set.
/// </summary>
public class MonoSingleton<T> : MonoBehaviour where T : MonoBehaviour
{
    private static T instance;

    public static T Instance
    {
        get
        {
            if (instance == null)
            {
                GameObject go = new GameObject(typeof(T).Name);
                DontDestroyOnLoad(go);
                go.SetActive(false);
                instance = go.AddComponent<T>();
                go.SetActive(true);
            }
            return instance;
        }
    }
}
