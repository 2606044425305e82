/*
 * Maps each kind of asset to a subfolder under Resources and loads it by bare name through
 * Resources.Load; for example, LoadPlayer("A") reads Prefabs/Player/A. Each loader returns null
 * when no asset of its type sits at the path, except LoadConfig.
 */
using UnityEngine;

/// <summary>
/// Loads configs, sprites, prefabs and clips from Resources by kind.
/// </summary>
public class ResManager
{
    /// <summary>
    /// The text of Resources/Config/{name}.
    /// </summary>
    public string LoadConfig(string name)
    {
        // Resources.Load gives null for a missing or non-text asset, so .text then throws
        // NullReferenceException instead of returning null.
        return Resources.Load<TextAsset>("Config/" + name).text;
    }

    public Sprite LoadSprite(string folder, string name)
    {
        return Resources.Load<Sprite>("Sprites/" + folder + "/" + name);
    }

    public GameObject Load3DGameObject(string name)
    {
        return Resources.Load<GameObject>("Prefabs/" + name);
    }

    public GameObject LoadPlayer(string name)
    {
        return Resources.Load<GameObject>("Prefabs/Player/" + name);
    }

    public GameObject LoadWeapon(string name)
    {
        return Resources.Load<GameObject>("Prefabs/Weapon/" + name);
    }

    public GameObject LoadHook(string name)
    {
        return Resources.Load<GameObject>("Prefabs/Hook/" + name);
    }

    public GameObject LoadEffect(string name)
    {
        return Resources.Load<GameObject>("Prefabs/Effect/" + name);
    }

    public GameObject LoadUIPlayerHP(string name)
    {
        return Resources.Load<GameObject>("Prefabs/HP/" + name);
    }

    public GameObject LoadScene(string name)
    {
        return Resources.Load<GameObject>("Prefabs/Scene/" + name);
    }

    public GameObject LoadWindow(string resName)
    {
        // Windows live under Resources/UI rather than under Prefabs, so a window's resName is
        // looked up there.
        return Resources.Load<GameObject>("UI/" + resName);
    }

    public AudioClip LoadAudio(string name)
    {
        return Resources.Load<AudioClip>("Audio/" + name);
    }
}
