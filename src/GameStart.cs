using UnityEngine;

/// <summary>
/// Start class of the first scene: boots the module manager as the scene loads and opens the
/// splash window on the first frame; the splash leads on to the start scene.
/// </summary>
public class GameStart : MonoBehaviour
{
    private void Awake()
    {
        _ = MonoSingleton<ModuleManager>.Instance;
    }

    private void Start()
    {
        MonoSingleton<ModuleManager>.Instance.windowManager.OpenWindow(WindowType.SplashWindow);
    }
}
