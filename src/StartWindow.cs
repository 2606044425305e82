/*
 * Drives the home screen: it wires each named home button to open a window or start a match, and
 * records a "home.click" event with a label for each button. RegisterUIEvent matches buttons by
 * GameObject name and ends by calling Init. Init binds the player-name field and subscribes to
 * level and avatar events, then dispatches both at once so the level panel and avatar show current
 * data. OnEnable runs on every enable and swaps between the random-match button and the guide mask
 * based on the daily guide flag. Match setup is passed on through shared statics (gameMode,
 * startMode, isRandom).
 */
using UnityEngine;
using UnityEngine.EventSystems;
using System;
using System.Collections.Generic;
using UnityEngine.UI;
using Game.View;
using Helper;

public class StartWindow : BaseWindow
{
    /// <summary>
    /// Sets this window's type, scene group and prefab path; resident is true here, while
    /// TipsWindow and TreasureWindow set it false.
    /// </summary>
    public StartWindow()
    {
        this.selfType = WindowType.StartWindow;
        this.scenesType = ScenesType.None;
        this.resident = true;
        resName = "StartWindow/StartWindow";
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

        // The two objects follow one flag in opposite ways, so exactly one of RandomBtn and
        // GuideMask is active: the mask shows while the guide flag is false, and the random-match
        // button shows once it is true. Because this runs on every enable, the window picks up a
        // flag set elsewhere, such as by TreasureWindow's NoNeedBtn, the next time it is shown.
        TransformHelper.FindChildByName(transform, "RandomBtn").gameObject.SetActive(StaticConstVariable.todaySign.isGuide);
        TransformHelper.FindChildByName(transform, "GuideMask").gameObject.SetActive(!StaticConstVariable.todaySign.isGuide);
    }

    protected override void OnRemoveListener()
    {
        base.OnRemoveListener();
    }

    protected override void RegisterUIEvent()
    {
        base.RegisterUIEvent();
        // Buttons are matched by GameObject name, and a name with no case below gets no listener
        // here. Every handler sends "home.click" with a "btn_name" label after its own action.
        for (int i = 0; i < buttonList.Length; i++)
        {
            switch (buttonList[i].name)
            {
                case "ChangeAvatarBtn":
                    buttonList[i].onClick.AddListener(() =>
                    {
                        ModuleManager.Instance.windowManager.OpenWindow(WindowType.ChangeAvatarWindow);
                        string content = "查看头像";
                        Dictionary<string, string> dic = new Dictionary<string, string>();
                        dic.Add("btn_name", content);
                        ModuleManager.Instance.uploadEventManager.UploadEvent("home.click", dic);
                    });
                    break;
                case "SettingsBtn":
                    buttonList[i].onClick.AddListener(() =>
                    {
                        ModuleManager.Instance.windowManager.OpenWindow(WindowType.SettingsWindow);
                        string content = "进入设置";
                        Dictionary<string, string> dic = new Dictionary<string, string>();
                        dic.Add("btn_name", content);
                        ModuleManager.Instance.uploadEventManager.UploadEvent("home.click", dic);
                    });
                    break;
                case "LuckBtn":
                    buttonList[i].onClick.AddListener(() =>
                    {
                        ModuleManager.Instance.windowManager.OpenWindow(WindowType.TurntableWindow);
                        string content = "进入抽奖";
                        Dictionary<string, string> dic = new Dictionary<string, string>();
                        dic.Add("btn_name", content);
                        ModuleManager.Instance.uploadEventManager.UploadEvent("home.click", dic);
                    });
                    break;
                case "ShopBtn":
                    buttonList[i].onClick.AddListener(() =>
                    {
                        ModuleManager.Instance.windowManager.OpenWindow(WindowType.ShopWindow);
                        string content = "进入商店";
                        Dictionary<string, string> dic = new Dictionary<string, string>();
                        dic.Add("btn_name", content);
                        ModuleManager.Instance.uploadEventManager.UploadEvent("home.click", dic);
                    });
                    break;
                // Both start buttons share one handler. It clears isRandom, the flag RandomBtn
                // sets, and opens MatchIndexWindow rather than the MatchWindow that RandomBtn
                // uses.
                case "StartBtn":
                case "GuideStartBtn":
                    buttonList[i].onClick.AddListener(() =>
                    {
                        ModuleManager.Instance.windowManager.OpenWindow(WindowType.MatchIndexWindow);
                        StaticConstVariable.isRandom = false;
                        string content = "开始游戏";
                        Dictionary<string, string> dic = new Dictionary<string, string>();
                        dic.Add("btn_name", content);
                        ModuleManager.Instance.uploadEventManager.UploadEvent("home.click", dic);
                    });
                    break;
                case "WildBtn":
                    buttonList[i].onClick.AddListener(() =>
                    {
                        // Wild start opens no match window: mode and start type are set here, then
                        // the start window is closed and the main scene is loaded directly.
                        StaticConstVariable.gameMode = GameMode._5v5_tuanzhan;
                        StaticConstVariable.startMode = StartMode.Wild;
                        // No MatchWindow runs here, so the names the main scene hands its ten
                        // fighters are issued as MatchWindow issues them.
                        ModuleManager.Instance.playerNameMgr.AddPlayerName(new PlayerName { Id = StaticConstVariable.gameData.avatarId, Name = StaticConstVariable.gameData.name });
                        // j runs from 1 to 9, so nine AI names follow the player's single entry.
                        for (int j = 1; j < 10; j++)
                        {
                            ModuleManager.Instance.playerNameMgr.AddAIPlayerName();
                        }
                        ModuleManager.Instance.windowManager.CloseWindow(WindowType.StartWindow);
                        SingletonMono<SceneMgr>.Instance.GotoMain();
                        string content = "狂暴开始";
                        Dictionary<string, string> dic = new Dictionary<string, string>();
                        dic.Add("btn_name", content);
                        ModuleManager.Instance.uploadEventManager.UploadEvent("home.click", dic);
                    });
                    break;
                case "LevelBG":
                    buttonList[i].onClick.AddListener(() =>
                    {
                        ModuleManager.Instance.windowManager.OpenWindow(WindowType.LevelWindow);
                        string content = "查看关卡";
                        Dictionary<string, string> dic = new Dictionary<string, string>();
                        dic.Add("btn_name", content);
                        ModuleManager.Instance.uploadEventManager.UploadEvent("home.click", dic);
                    });
                    break;
                case "RandomBtn":
                    buttonList[i].onClick.AddListener(() =>
                    {
                        StaticConstVariable.isRandom = true;
                        // Integer Random.Range excludes its upper bound, so index is 1, 2, 3 or 4
                        // with equal chance, every value hits one branch below, and gameMode is
                        // always replaced. Each branch raises that mode's daily counter, saves it
                        // through signRewardManager and uploads the mode with the new count; a
                        // third 1v1 pick today, for example, sends times "3".
                        int index = UnityEngine.Random.Range(1, 5);
                        if (index == 1)
                        {
                            StaticConstVariable.gameMode = GameMode._1v1_dantiao;
                            StaticConstVariable.todaySign.random_1v1_dantiao++;
                            ModuleManager.Instance.signRewardManager.Write();
                            Dictionary<string, string> dic = new Dictionary<string, string>();
                            dic.Add("mode", StaticConstVariable.gameMode.ToString());
                            dic.Add("times", StaticConstVariable.todaySign.random_1v1_dantiao.ToString());
                            ModuleManager.Instance.uploadEventManager.UploadEvent("click.chose.random.mode", dic);
                        }
                        else if (index == 2)
                        {
                            StaticConstVariable.gameMode = GameMode._5v5_tuanzhan;
                            StaticConstVariable.todaySign.random_5v5_tuanzhan++;
                            ModuleManager.Instance.signRewardManager.Write();
                            Dictionary<string, string> dic = new Dictionary<string, string>();
                            dic.Add("mode", StaticConstVariable.gameMode.ToString());
                            dic.Add("times", StaticConstVariable.todaySign.random_5v5_tuanzhan.ToString());
                            ModuleManager.Instance.uploadEventManager.UploadEvent("click.chose.random.mode", dic);
                        }
                        else if (index == 3)
                        {
                            StaticConstVariable.gameMode = GameMode._5v5_miaosha;
                            StaticConstVariable.todaySign.random_5v5_miaosha++;
                            ModuleManager.Instance.signRewardManager.Write();
                            Dictionary<string, string> dic = new Dictionary<string, string>();
                            dic.Add("mode", StaticConstVariable.gameMode.ToString());
                            dic.Add("times", StaticConstVariable.todaySign.random_5v5_miaosha.ToString());
                            ModuleManager.Instance.uploadEventManager.UploadEvent("click.chose.random.mode", dic);
                        }
                        else if (index == 4)
                        {
                            StaticConstVariable.gameMode = GameMode._20v20_hunluan;
                            StaticConstVariable.todaySign.random_20v20_hunluan++;
                            ModuleManager.Instance.signRewardManager.Write();
                            Dictionary<string, string> dic = new Dictionary<string, string>();
                            dic.Add("mode", StaticConstVariable.gameMode.ToString());
                            dic.Add("times", StaticConstVariable.todaySign.random_20v20_hunluan.ToString());
                            ModuleManager.Instance.uploadEventManager.UploadEvent("click.chose.random.mode", dic);
                        }

                        // A random pick runs as a normal start: this window closes itself and
                        // MatchWindow opens, whereas the start buttons above do not close this
                        // window.
                        StaticConstVariable.startMode = StartMode.Normal;
                        CloseMyself();
                        ModuleManager.Instance.windowManager.OpenWindow(WindowType.MatchWindow);
                        string content = "随机开始";
                        Dictionary<string, string> dic2 = new Dictionary<string, string>();
                        dic2.Add("btn_name", content);
                        ModuleManager.Instance.uploadEventManager.UploadEvent("home.click", dic2);
                    });
                    break;
                case "SignRewardBtn":
                    buttonList[i].onClick.AddListener(() =>
                    {
                        ModuleManager.Instance.windowManager.OpenWindow(WindowType.SignRewardWindow);
                        string content = "每日签到";
                        Dictionary<string, string> dic = new Dictionary<string, string>();
                        dic.Add("btn_name", content);
                        ModuleManager.Instance.uploadEventManager.UploadEvent("home.click", dic);
                    });
                    break;
            }
        }

        // Init runs after the buttons are bound, so it runs again each time RegisterUIEvent does.
        Init();
    }

    private void Init()
    {
        // The field starts with the saved name. An edit is accepted only when shorter than 9
        // characters: "abcdefgh" (8) is stored and saved with Write(true), while a 9-character
        // name restores the old text and opens a TipsWindow with a warning.
        InputField nameInput = TransformHelper.FindChildByName(transform, "PlayerNameInput").GetComponent<InputField>();
        nameInput.text = StaticConstVariable.gameData.name;
        nameInput.onEndEdit.AddListener((value) =>
        {
            if(value.Length < 9)
            {
                StaticConstVariable.gameData.name = value;
                ModuleManager.Instance.gameDataMgr.Write(true);
            }
            else
            {
                nameInput.text = StaticConstVariable.gameData.name;
                ((TipsWindow)ModuleManager.Instance.windowManager.OpenWindow(WindowType.TipsWindow)).Init("名字不能超过8个字");
            }
        });

        // Rebuilds the whole level panel from the current PlayerLevel whenever playerLevelUp
        // fires: icon sprite "B_" plus the level name, the min-number sprite, progress text and
        // bar. The float cast keeps the division from being integer division: progress 30 of
        // NeedExperience 120 shows "30/120" and a fill of 0.25, where integer division would give
        // 0. A null LevelName shows as an empty string.
        ModuleManager.Instance.gameDataEvent.AddEventListener(EventId.playerLevelUp, (value) =>
        {
            PlayerLevel playerLevel = ModuleManager.Instance.playerLevelManager.GetCurrentPlayerLevel();
            Image levelIcon = TransformHelper.FindChildByName(transform, "LevelIcon").GetComponent<Image>();
            levelIcon.sprite = ModuleManager.Instance.resManager.LoadSprite("PlayerLevel", "B_" + playerLevel.LevelName);
            levelIcon.SetNativeSize();
            Image levelMinNum = TransformHelper.FindChildByName(transform, "LevleMinNum").GetComponent<Image>();
            levelMinNum.sprite = ModuleManager.Instance.resManager.LoadSprite("PlayerLevel", playerLevel.LevelMinNum);
            levelMinNum.SetNativeSize();
            Image levelProgressFront = TransformHelper.FindChildByName(transform, "LevelProgressFront").GetComponent<Image>();
            TransformHelper.FindChildByName(transform, "LevelProgerssText").GetComponent<Text>().text = $"{StaticConstVariable.gameData.currentLevelProgress}/{playerLevel.NeedExperience}";
            levelProgressFront.fillAmount = (float)StaticConstVariable.gameData.currentLevelProgress / playerLevel.NeedExperience;
            TransformHelper.FindChildByName(transform, "LevelName").GetComponent<Text>().text = playerLevel.LevelName ?? "";
        });

        // Shows the avatar on ChangeAvatarBtn by loading the "Avatar" sprite named after the
        // avatarId number; for example, id 3 loads sprite "3".
        ModuleManager.Instance.gameDataEvent.AddEventListener(EventId.ChangeAvatar, (value) =>
        {
            TransformHelper.FindChildByName(transform, "ChangeAvatarBtn").GetComponent<Image>().sprite = ModuleManager.Instance.resManager.LoadSprite("Avatar", StaticConstVariable.gameData.avatarId.ToString());
        });

        // Both events are dispatched right after subscribing, so the panel and avatar fill from
        // saved data at once without waiting for a real level-up or avatar change.
        ModuleManager.Instance.gameDataEvent.Dispatch(EventId.playerLevelUp);
        ModuleManager.Instance.gameDataEvent.Dispatch(EventId.ChangeAvatar);
    }
}
