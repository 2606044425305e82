/*
 * Runs a nine-box treasure grid. Init binds Item0 to Item8, and the first clickCount boxes (2 or
 * 3, rolled in Init) open on a plain click. After that a box opens only after a rewarded video,
 * and ADBtn and NoNeedBtn appear: ADBtn plays a video that opens up to three unopened boxes, and
 * NoNeedBtn leaves for the start scene. Every opening goes through ClickButton, which rolls coins
 * or diamonds, saves them at once and plays a collect animation. flagList, the opened box indexes,
 * is the state all paths read and grow.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using Game.View;
using Helper;

public class TreasureWindow : BaseWindow
{
    /// <summary>
    /// index counts boxes opened through ClickButton(Button); realIndex counts the delayed gameData
    /// dispatches that follow each opening. OnEnable zeroes both.
    /// </summary>
    int index = 0;
    int realIndex;
    List<Button> buttons = new List<Button>();
    /// <summary>
    /// Holds the indexes 0 to 8 of opened boxes. Its Count is compared with clickCount to decide
    /// when boxes need a video, and with buttons.Count to hide ADBtn once all nine are open.
    /// </summary>
    List<int> flagList = new List<int>();
    /// <summary>
    /// Number of free openings; Init replaces this default of 3 with 2 or 3.
    /// </summary>
    int clickCount = 3;
    public TreasureWindow()
    {
        this.selfType = WindowType.TreasureWindow;
        this.scenesType = ScenesType.None;
        this.resident = false;
        resName = "TreasureWindow/TreasureWindow";
    }

    public override void Update(float deltaTime)
    {
        base.Update(deltaTime);
    }

    protected override void Awake()
    {
        base.Awake();

        ModuleManager.Instance.animationManager.OpenWindowAnimation(TransformHelper.FindChildByName(transform, "BG"));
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
        index = 0;
        realIndex = 0;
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
            switch (buttonList[i].name)
            {
                case "ADBtn":
                    buttonList[i].onClick.AddListener(() =>
                    {
                        ModuleManager.Instance.advManager.ShowVideo();
                        ModuleManager.Instance.adEvent.RemoveEventListener(AdEventId.RewardSucccess);
                        ModuleManager.Instance.adEvent.AddEventListener(AdEventId.RewardSucccess, (value) =>
                        {
                            SingletonMono<MainScene>.Instance.isWathcRewardVideo = true;
                            int count = 0;
                            // Walks the boxes in grid order and opens the first three not in
                            // flagList, or fewer if fewer remain; with boxes 0, 4 and 7 open it
                            // opens 1, 2 and 3. Each opening goes through ClickButton(Button,
                            // int), which records the index and keeps ADBtn and NoNeedBtn shown,
                            // since Count is already at or above clickCount.
                            for (int j = 0; j < buttons.Count; j++)
                            {
                                Button button = buttons[j];
                                if(!flagList.Contains(j))
                                {
                                    ClickButton(button, j);
                                    count++;
                                    if(count == 3)
                                    {
                                        break;
                                    }
                                }
                            }

                            // Counts today's rewarded videos, saves the count and uploads it with
                            // this scene label.
                            StaticConstVariable.todaySign.wathchRewardVideo++;
                            ModuleManager.Instance.signRewardManager.Write();
                            Dictionary<string, string> dic = new Dictionary<string, string>();
                            dic.Add("scene", "九宫格宝箱再开三个");
                            dic.Add("adid", "YOUR_REWARD_AD_ID");
                            dic.Add("times", StaticConstVariable.todaySign.wathchRewardVideo.ToString());
                            ModuleManager.Instance.uploadEventManager.UploadEvent("show.ad.reward", dic);
                        });
                    });
                    break;
                case "NoNeedBtn":
                    buttonList[i].onClick.AddListener(() =>
                    {
                        // Closes the match windows and this one, then returns to the start scene.
                        // If the guide flag is still false it is set and saved, and
                        // StartWindow.OnEnable reads it to show RandomBtn in place of GuideMask.
                        ModuleManager.Instance.windowManager.CloseWindow(WindowType.ReliveWindow);
                        ModuleManager.Instance.windowManager.CloseWindow(WindowType.GameWindow);
                        ModuleManager.Instance.windowManager.CloseWindow(WindowType.RankWindow);
                        CloseMyself();
                        ModuleManager.Instance.sceneMgr.GotoStart();
                        if (!StaticConstVariable.todaySign.isGuide)
                        {
                            StaticConstVariable.todaySign.isGuide = true;
                            ModuleManager.Instance.signRewardManager.Write();
                        }

                        // The interstitial is shown only when no rewarded video was watched this
                        // round, as recorded by isWathcRewardVideo on MainScene. Its callback
                        // counts the interstitial, saves the count and uploads it.
                        if (!SingletonMono<MainScene>.Instance.isWathcRewardVideo)
                        {
                            ModuleManager.Instance.advManager.ShowInters();
                            ModuleManager.Instance.advManager.InterstitialAction = () =>
                            {
                                StaticConstVariable.todaySign.wathcInterstitial++;
                                ModuleManager.Instance.signRewardManager.Write();
                                Dictionary<string, string> dic = new Dictionary<string, string>();
                                dic.Add("scene", "结算页");
                                dic.Add("adid", "YOUR_INTERSTITIAL_AD_ID");
                                dic.Add("times", StaticConstVariable.todaySign.wathcInterstitial.ToString());
                                ModuleManager.Instance.uploadEventManager.UploadEvent("show.ad.interstitial", dic);
                            };
                        }
                    });
                    break;
            }
        }

        Init();
    }

    private void Init()
    {
        // Both lists are cleared before rebinding, so a rerun of Init rebuilds buttons and
        // flagList from nothing. Range(2, 4) on ints yields 2 or 3.
        flagList.Clear();
        buttons.Clear();
        clickCount = UnityEngine.Random.Range(2, 4);
        for (int i = 0; i < 9; i++)
        {
            // Each box's button sits under Item<i>/CurrentImage. The local index copies i so each
            // click handler keeps its own box number; it shadows the field of the same name.
            Button button = TransformHelper.FindChildByName(TransformHelper.FindChildByName(transform, "Item" + i), "CurrentImage").GetComponentInChildren<Button>();
            buttons.Add(button);
            int index = i;
            button.onClick.AddListener(() =>
            {
                // Once flagList holds clickCount entries, a click plays a video instead of opening
                // the box. On reward the index is added here and the one-argument ClickButton
                // opens the box, so the index is added only once; the button reveal, ad icons and
                // ADBtn check then repeat the steps of ClickButton(Button, int).
                if (flagList.Count >= clickCount)
                {
                    ModuleManager.Instance.advManager.ShowVideo();
                    ModuleManager.Instance.adEvent.RemoveEventListener(AdEventId.RewardSucccess);
                    ModuleManager.Instance.adEvent.AddEventListener(AdEventId.RewardSucccess, (value) =>
                    {
                        SingletonMono<MainScene>.Instance.isWathcRewardVideo = true;
                        flagList.Add(index);
                        TransformHelper.FindChildByName(transform, "ADBtn").gameObject.SetActive(true);
                        TransformHelper.FindChildByName(transform, "NoNeedBtn").gameObject.SetActive(true);
                        ADIconShowOrHide();
                        ClickButton(button);
                        HideADBtn();
                        StaticConstVariable.todaySign.wathchRewardVideo++;
                        ModuleManager.Instance.signRewardManager.Write();
                        Dictionary<string, string> dic = new Dictionary<string, string>();
                        dic.Add("scene", "九宫格宝箱直接看视频开启");
                        dic.Add("adid", "YOUR_REWARD_AD_ID");
                        dic.Add("times", StaticConstVariable.todaySign.wathchRewardVideo.ToString());
                        ModuleManager.Instance.uploadEventManager.UploadEvent("show.ad.reward", dic);
                    });
                }
                else
                {
                    ClickButton(button, index);
                }
            });
        }
    }

    /// <summary>
    /// Hides ADBtn only when every box is open, which with nine boxes means nine entries in
    /// flagList.
    /// </summary>
    private void HideADBtn()
    {
        if(flagList.Count == buttons.Count)
        {
             TransformHelper.FindChildByName(transform, "ADBtn").gameObject.SetActive(false);
        }
    }

    /// <summary>
    /// Only turns ad icons on, for each box not in flagList; an opened box loses its icon in
    /// ClickButton(Button).
    /// </summary>
    private void ADIconShowOrHide()
    {
        for (int i = 0; i < buttons.Count; i++)
        {
            Button button = buttons[i];
            if (!flagList.Contains(i))
            {
                TransformHelper.FindChildByName(button.transform, "AdIcon").gameObject.SetActive(true);
            }
        }
    }

    /// <summary>
    /// Records the index, then opens the box. The opening that brings Count up to clickCount also
    /// reveals ADBtn and NoNeedBtn and marks the closed boxes with ad icons. With clickCount 2, for
    /// example, the first opening only opens, and the second shows both buttons and icons on the
    /// seven closed boxes.
    /// </summary>
    private void ClickButton(Button button, int index)
    {
        flagList.Add(index);
        if (flagList.Count >= clickCount)
        {
            TransformHelper.FindChildByName(transform, "ADBtn").gameObject.SetActive(true);
            TransformHelper.FindChildByName(transform, "NoNeedBtn").gameObject.SetActive(true);
            ADIconShowOrHide();
            ClickButton(button);
        }
        else
        {
            ClickButton(button);
        }

        HideADBtn();
    }

    /// <summary>
    /// Opens one box: swaps in the Open child's sprite, shows RewardSprite and hides AdIcon.
    /// Range(0, 2) gives 0 or 1, so coins and diamonds are equally likely.
    /// </summary>
    private void ClickButton(Button button)
    {
        this.index++;
        button.GetComponent<Image>().sprite = TransformHelper.FindChildByName(button.transform, "Open").GetComponent<Image>().sprite;
        TransformHelper.FindChildByName(button.transform, "RewardSprite").gameObject.SetActive(true);
        TransformHelper.FindChildByName(button.transform, "AdIcon").gameObject.SetActive(false);

        int rewardCount = UnityEngine.Random.Range(0, 2);
        if(rewardCount == 0)
        {
            // Coins range from 50 to 99 and are added to saved data at once with Write(false).
            // meiyige splits the amount into ten parts for the animation callback, so 75 coins
            // gives 7.5 per call and ten calls reach 75 on the shown total. After 2000 the
            // gameData event is dispatched and realIndex grows.
            rewardCount = UnityEngine.Random.Range(50, 100);
            const int updateCount = 10;
            float meiyige = rewardCount * 1f / updateCount;
            Print.Log("rewardCount  coin" + rewardCount);
            StaticConstVariable.gameData.coin += rewardCount;
            ModuleManager.Instance.gameDataMgr.Write(false);
            GameDataWindow gameDataWindow = ModuleManager.Instance.windowManager.gameDataWindow;
            SingletonMono<CoinCollectMgr>.Instance.PlayAnimation(button.transform, gameDataWindow.Coin, () =>
             {
                gameDataWindow.AddCoin(meiyige);
            }, updateCount, CoinOrDiamond.Coin);
            ModuleManager.Instance.timeManager.AddSchedule(new TimeManager.TaskEvent(() => {
                ModuleManager.Instance.gameDataEvent.Dispatch(EventId.gameData);
                realIndex++;
            }), 2000);
        }
        else
        {
            // The diamond branch swaps RewardSprite to the Common diamond sprite, which the coin
            // branch leaves unchanged, and rolls 12 to 30; the rest mirrors the coin branch.
            TransformHelper.FindChildByName(button.transform, "RewardSprite").GetComponent<Image>().sprite = ModuleManager.Instance.resManager.LoadSprite("Common", "Diamond");
            rewardCount = UnityEngine.Random.Range(12, 31);
            const int updateCount = 10;
            float meiyige = rewardCount * 1f / updateCount;
            Print.Log("rewardCount  diamond" + rewardCount);
            StaticConstVariable.gameData.diamond += rewardCount;
            ModuleManager.Instance.gameDataMgr.Write(false);
            GameDataWindow gameDataWindow = ModuleManager.Instance.windowManager.gameDataWindow;
            SingletonMono<CoinCollectMgr>.Instance.PlayAnimation(button.transform, gameDataWindow.Diamond, () =>
            {
                gameDataWindow.AddDiamond(meiyige);
            }, updateCount, CoinOrDiamond.Diamond);
            ModuleManager.Instance.timeManager.AddSchedule(new TimeManager.TaskEvent(() => {
                ModuleManager.Instance.gameDataEvent.Dispatch(EventId.gameData);
                realIndex++;
            }), 2000);
        }
        TransformHelper.FindChildByName(button.transform, "RewardCount").GetComponent<Text>().text = rewardCount.ToString();
        // Disabling the Button stops further clicks on an opened box, so a click cannot add its
        // index to flagList a second time.
        button.enabled = false;
    }
}
