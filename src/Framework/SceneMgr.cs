using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;

/// <summary>
/// Scene changes, and the equipped map shown behind the home screen.
/// </summary>
public class SceneMgr : SingletonMono<SceneMgr>
{
    private const string startScene = "Start";
    private const string mainScene = "Main";
    private List<GameObject> scenes = new List<GameObject>();

    public void GotoStart()
    {
        SceneManager.LoadScene(startScene);
    }

    public void GotoMain()
    {
        SceneManager.LoadScene(mainScene);
    }

    /// <summary>
    /// Shows the equipped map in place of the one shown before.
    /// </summary>
    public void CreateSenceInShop()
    {
        CollectAllScene();
        ModuleManager manager = MonoSingleton<ModuleManager>.Instance;
        scenes.Add(Instantiate(manager.resManager.LoadScene("Scene" + manager.sceneSkinMgr.GetUsingSkin())));
    }

    public void CollectAllScene()
    {
        foreach (GameObject scene in scenes)
        {
            if (scene != null)
            {
                Destroy(scene);
            }
        }
        scenes.Clear();
    }
}
