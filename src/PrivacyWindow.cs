/*
 * Shows the privacy-consent dialog and replays the shared open animation on its "BG" child each
 * time it is enabled. RegisterUIEvent wires the buttons by their GameObject names. Agreeing stores
 * "true" in PlayerPrefs under ReadPrivacy and closes the window. Refusing closes the window and
 * quits the application. The two link buttons open the privacy and user URLs held in the shared
 * settings object.
 */
using Game.View;
using Helper;
using UnityEngine;
/// <summary>
/// 隐私政策窗口
/// </summary>
public class PrivacyWindow : Game.View.BaseWindow
{
    /// <summary>
    /// Public so other code can read the same PlayerPrefs key. The agree handler stores the string
    /// "true" under it.
    /// </summary>
    public const string ReadPrivacy = "ReadPrivacy";

    public PrivacyWindow()
    {
        // These fields describe the window to the window manager: its WindowType, its scene
        // category, non-resident, and the resource path its prefab loads from.
        selfType = WindowType.PrivacyWindow;
        scenesType = ScenesType.Tips;
        resident = false;
        resName = "PrivacyWindow/PrivacyWindow";
    }

    public override void Update(float deltaTime)
    {
        base.Update(deltaTime);
    }

    protected override void Awake()
    {
        base.Awake();
    }

    protected override void OnAddListener()
    {
        base.OnAddListener();
    }

    protected override void OnDisable()
    {
        base.OnDisable();
    }

    protected override void OnEnable()
    {
        base.OnEnable();
        // This runs in OnEnable rather than Awake, so the animation replays on every enable.
        ModuleManager.Instance.animationManager.OpenWindowAnimation(TransformHelper.FindChildByName(transform, "BG"));
    }

    protected override void OnRemoveListener()
    {
        base.OnRemoveListener();
    }

    protected override void RegisterUIEvent()
    {
        base.RegisterUIEvent();
        // Handlers are matched by button name. A button whose name fits no case falls to default
        // and gets no listener.
        for (int i = 0; i < buttonList.Length; i++)
        {
            switch (buttonList[i].name)
            {
                //拒绝
                case "RefuseBtn":
                    buttonList[i].onClick.AddListener(() =>
                    {
                        ModuleManager.Instance.windowManager.CloseWindow(WindowType.PrivacyWindow);
                        // The window is closed before Quit. In the Unity editor Application.Quit
                        // does nothing, so only the close is visible there.
                        Application.Quit();
                    });
                    break;
                //同意
                case "AgreeBtn":
                    buttonList[i].onClick.AddListener(() =>
                    {
                        // This is the only place in this window that writes the consent flag.
                        PlayerPrefs.SetString(ReadPrivacy, "true");
                        ModuleManager.Instance.windowManager.CloseWindow(WindowType.PrivacyWindow);
                    });
                    break;
                 //隐私
                case "PrivacyBtn":
                    buttonList[i].onClick.AddListener(() =>
                    {
                        Application.OpenURL(StaticConstVariable.settings.privacy);
                    });
                    break;
                 //用户
                case "UserBtn":
                    buttonList[i].onClick.AddListener(() =>
                    {
                        Application.OpenURL(StaticConstVariable.settings.user);
                    });
                    break;
                default:
                    break;
            }
        }
    }
}
