// Stand-in for UnityEngine.SceneManagement (SceneManager, Scene), part of the headless
// engine stand-in. Scenes are not files: LoadScene(name) runs, at the end of the current frame, the
// builder the host registered with Engine.RegisterScene, after destroying every root object not kept
// by DontDestroyOnLoad.
namespace UnityEngine.SceneManagement
{
    public struct Scene
    {
        private readonly string sceneName;

        internal Scene(string name)
        {
            sceneName = name;
        }

        public string name { get { return sceneName ?? ""; } }
    }

    public static class SceneManager
    {
        public static void LoadScene(string sceneName)
        {
            if (!Engine.HasScene(sceneName))
            {
                Debug.LogError("Scene '" + sceneName + "' couldn't be loaded because it has not been added to the build settings or the AssetBundle has not been loaded.");
                return;
            }
            Engine.RequestScene(sceneName);
        }

        public static Scene GetActiveScene()
        {
            return new Scene(Engine.activeScene);
        }
    }
}
