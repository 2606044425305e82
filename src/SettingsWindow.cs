/*
 * Edits the shared settings object. Init runs from Awake: it first sets each toggle from the
 * current settings, then attaches listeners that write every change straight back. Nothing is
 * saved until QuitBtn, which closes the window and calls settingsManager.Write. Because the
 * listeners are attached after the initial values are set, loading the window writes nothing back
 * and does not touch the music. LeftToggle and RightToggle both write isRight, each with the
 * opposite sense.
 */
using Helper;
using UnityEngine.UI;

/// <summary>
/// 设置窗口
/// </summary>
public class SettingsWindow : Game.View.BaseWindow
{
    public SettingsWindow()
    {
        selfType = WindowType.SettingsWindow;
        scenesType = ScenesType.None;
        // This window is resident, unlike the privacy, relive and reward windows. It still replays
        // its open animation on every enable.
        resident = true;
        resName = "SettingsWindow/SettingsWindow";
    }

    public override void Update(float deltaTime)
    {
        base.Update(deltaTime);
    }

    protected override void Awake()
    {
        base.Awake();
        // Init is called from Awake, so the toggles are set up and their listeners attached here.
        Init();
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
        ModuleManager.Instance.animationManager.OpenWindowAnimation(TransformHelper.FindChildByName(transform, "BG"));
    }

    protected override void OnRemoveListener()
    {
        base.OnRemoveListener();
    }

    protected override void RegisterUIEvent()
    {
        base.RegisterUIEvent();
        for (int i = 0; i < buttonList.Length; i++)
        {
            string name = buttonList[i].name;
            switch (name)
            {
                //关闭按钮
                case "QuitBtn":
                    buttonList[i].onClick.AddListener(() =>
                    {
                        // The window closes first, then Write saves the settings that the toggle
                        // listeners have already updated. This is the only save in this window.
                        ModuleManager.Instance.windowManager.CloseWindow(selfType);
                        //保存数据
                        ModuleManager.Instance.settingsManager.Write();
                    });
                    break;
                default:
                    break;
            }
        }
    }

    private void Init()
    {
        // Every toggle is found by the name of its child object, so renaming one in the prefab
        // breaks the lookup.
        Toggle EffectToggle = TransformHelper.FindChildByName(transform, "EffectToggle").GetComponent<Toggle>();
        Toggle MusicToggle = TransformHelper.FindChildByName(transform, "MusicToggle").GetComponent<Toggle>();
        Toggle LeftToggle = TransformHelper.FindChildByName(transform, "LeftToggle").GetComponent<Toggle>();
        Toggle RightToggle = TransformHelper.FindChildByName(transform, "RightToggle").GetComponent<Toggle>();
        Toggle AngleClampToggle = TransformHelper.FindChildByName(transform, "AngleClampToggle").GetComponent<Toggle>();
       

        //是否开启角度吸附
        if (StaticConstVariable.settings.isAngleClamp)
        {
            // isOn is set before the listener below exists, so this initial value does not trigger
            // a write.
            AngleClampToggle.isOn=true;         
        }
        else
        {
            AngleClampToggle.isOn = false;
        }

        // Each change to the toggle copies the new value into isAngleClamp straight away. It is
        // saved only when QuitBtn is pressed.
        AngleClampToggle.onValueChanged.AddListener((value) =>
        {
            StaticConstVariable.settings.isAngleClamp = value;
        });

        //默认状态是否开启卡顿提示
        if (StaticConstVariable.settings.tips)
        {
            // The tips setting drives EffectToggle. The On and Close children are switched by hand
            // here because the listener that normally switches them is attached later.
            Print.Log("tips1");
            EffectToggle.isOn = true;
            TransformHelper.FindChildByName(EffectToggle.transform, "On").gameObject.SetActive(true);
            TransformHelper.FindChildByName(EffectToggle.transform, "Close").gameObject.SetActive(false);
        }
        else
        {
            Print.Log("tips2");
            EffectToggle.isOn = false;
            TransformHelper.FindChildByName(EffectToggle.transform, "On").gameObject.SetActive(false);
            TransformHelper.FindChildByName(EffectToggle.transform, "Close").gameObject.SetActive(true);
        }
        /// <summary>
        /// 默认状态是否开启背景音乐
        /// </summary>
        if (StaticConstVariable.settings.bg)
        {
            Print.Log("bg1");
            // The bg setting drives MusicToggle, and its On and Close children are set the same
            // way as EffectToggle's.
            MusicToggle.isOn = true;
            TransformHelper.FindChildByName(MusicToggle.transform, "On").gameObject.SetActive(true);
            TransformHelper.FindChildByName(MusicToggle.transform, "Close").gameObject.SetActive(false);
        }
        else
        {
            Print.Log("bg2");
            MusicToggle.isOn = false;
            TransformHelper.FindChildByName(MusicToggle.transform, "On").gameObject.SetActive(false);
            TransformHelper.FindChildByName(MusicToggle.transform, "Close").gameObject.SetActive(true);
        }
        /// <summary>
        /// 摇杆默认设置
        /// </summary>
        if (StaticConstVariable.settings.isRight)
        {
            // Exactly one of the pair is on after this block, matching isRight.
            RightToggle.isOn = true;
            LeftToggle.isOn = false;
        }
        else
        {
            LeftToggle.isOn = true;
            RightToggle.isOn = false;
        }


        // Attached only after every initial isOn is set, so loading the saved state neither writes
        // back nor calls SetBgMusic.
        EffectToggle.onValueChanged.AddListener((value) =>
        {
            if (value)
            {
                TransformHelper.FindChildByName(EffectToggle.transform, "On").gameObject.SetActive(true);
                TransformHelper.FindChildByName(EffectToggle.transform, "Close").gameObject.SetActive(false);
                StaticConstVariable.settings.tips = true;
            }
            else
            {
                TransformHelper.FindChildByName(EffectToggle.transform, "On").gameObject.SetActive(false);
                TransformHelper.FindChildByName(EffectToggle.transform, "Close").gameObject.SetActive(true);
                StaticConstVariable.settings.tips = false;
            }
        });

        MusicToggle.onValueChanged.AddListener((value) =>
        {
            if (value)
            {
                TransformHelper.FindChildByName(MusicToggle.transform, "On").gameObject.SetActive(true);
                TransformHelper.FindChildByName(MusicToggle.transform, "Close").gameObject.SetActive(false);
                StaticConstVariable.settings.bg = true;
            }
            else
            {
                TransformHelper.FindChildByName(MusicToggle.transform, "On").gameObject.SetActive(false);
                TransformHelper.FindChildByName(MusicToggle.transform, "Close").gameObject.SetActive(true);
                StaticConstVariable.settings.bg = false;
            }
            // SetBgMusic is called after bg changes to either value, so the music follows the new
            // setting at once.
            ModuleManager.Instance.audioManger.SetBgMusic();
        });

        // LeftToggle writes the opposite of its value into isRight. Turning Left off sets isRight
        // to true even if Right is still off.
        LeftToggle.onValueChanged.AddListener((value) =>
        {
            if (value)
            {
                StaticConstVariable.settings.isRight = false;
            }
            else
            {
                StaticConstVariable.settings.isRight = true;
            }
        });

        // RightToggle writes its own value into isRight, the mirror of LeftToggle. Whichever
        // toggle fires last decides the stored value.
        RightToggle.onValueChanged.AddListener((value) =>
        {
            if (value)
            {
                StaticConstVariable.settings.isRight = true;
            }
            else
            {
                StaticConstVariable.settings.isRight = false;
            }
        });
    }
}
