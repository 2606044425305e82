/*
 * Shows one sign-in reward and pays it out when RightBtn is pressed. Init must run first: it
 * records the SignReward and isDouble and fills the image and counts, and the button handler reads
 * the same two fields. The reward kind is the first non-zero of Coin, Daimond and Skin, checked in
 * that order. A coin or diamond amount is split into 40 animation steps that raise the
 * GameDataWindow display. A task 3000 ms later adds the real total to gameData, saves it and
 * closes the window. A skin is bought, equipped and saved through the manager matching SkinType.
 * When isDouble is true, a fixed diamond bonus is also paid by the same delayed route.
 */
using Helper;
using UnityEngine;
using UnityEngine.UI;
/// <summary>
/// 奖励窗口
/// </summary>
public class RewardWindow : Game.View.BaseWindow
{
    /// <summary>
    /// Set only by Init. The button handler dereferences it, so Init must run before the button is
    /// pressed.
    /// </summary>
    private SignReward signReward;
    /// <summary>
    /// For coins and diamonds this doubles the amount. For a skin it selects the branch that also
    /// grants extraDiamondCount diamonds.
    /// </summary>
    private bool isDouble;
    /// <summary>
    /// The fixed bonus for the skin-with-isDouble case. Init shows it in DiamondCount and the
    /// button handler pays it.
    /// </summary>
    private int extraDiamondCount = 50;

    public RewardWindow()
    {
        selfType = WindowType.RewardWindow;
        scenesType = ScenesType.Tips;
        resident = false;
        resName = "RewardWindow/RewardWindow";
    }

    public override void Update(float deltaTime)
    {
        base.Update(deltaTime);
    }

    protected override void Awake()
    {
        base.Awake();
        ModuleManager.Instance.animationManager.OpenWindowAnimation(TransformHelper.FindChildByName(transform, "BG"));
        // Scheduled from Awake, so 1000 ms after the window is created it closes and reopens
        // GameDataWindow, whether or not any button has been pressed.
        ModuleManager.Instance.timeManager.AddSchedule(new TimeManager.TaskEvent(()=>
        {
            ModuleManager.Instance.windowManager.CloseWindow(WindowType.GameDataWindow);
            ModuleManager.Instance.windowManager.OpenWindow(WindowType.GameDataWindow);
        }), 1000);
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
                case "RightBtn":
                    buttonList[i].onClick.AddListener(() =>
                    {
                        // Disabling the Button component straight away blocks a second click from
                        // paying again while the 3000 ms task is still pending.
                        TransformHelper.FindChildByName(transform, "RightBtn").GetComponent<Button>().enabled = false;
                        // The displayed amount rises in 40 equal steps. A doubled 100-coin reward
                        // gives rewardCount 200, so meiyige is 200 / 40 = 5 per step.
                        int updateCount = 40;

                        int rewardCount = 0;
                        if (signReward.Coin!=0)
                        {
                            ModuleManager.Instance.audioManger.PlayCoin_increaingAudio();
                            rewardCount = isDouble ? signReward.Coin * 2 : signReward.Coin;
                            // Multiplying by 1f forces float division. Thirty coins over 40 steps
                            // gives 0.75 per step rather than 0.
                            float meiyige = rewardCount * 1f / updateCount;
                            var gameDataWindow = ModuleManager.Instance.windowManager.gameDataWindow;

                            // The per-step callback changes only the GameDataWindow display. The
                            // stored coin total is changed only by the delayed task below.
                            SingletonMono<CoinCollectMgr>.Instance.PlayAnimation(TransformHelper.FindChildByName(transform, "RightBtn"), gameDataWindow.Coin, () =>
                            {
                                gameDataWindow.AddCoin(meiyige);
                            }, updateCount, CoinOrDiamond.Coin);

                           // After 3000 ms the whole rewardCount is added to gameData and saved,
                           // then the window closes. The lambda captures rewardCount, which is not
                           // changed again after this point.
                           ModuleManager.Instance.timeManager.AddSchedule(new TimeManager.TaskEvent(()=>
                            {
                                StaticConstVariable.gameData.coin += rewardCount;
                                ModuleManager.Instance.gameDataMgr.Write();
                                CloseMyself();
                            }),3000);
                        }
                        else if(signReward.Daimond!=0)
                        {
                            // The diamond path matches the coin path but uses the Diamond display,
                            // AddDiamond and the diamond total.
                            ModuleManager.Instance.audioManger.PlayCoin_increaingAudio();
                          
                            rewardCount= isDouble ? signReward.Daimond * 2 : signReward.Daimond;
                            float meiyige = rewardCount * 1f / updateCount;
                            var gameDataWindow = ModuleManager.Instance.windowManager.gameDataWindow;

                            SingletonMono<CoinCollectMgr>.Instance.PlayAnimation(TransformHelper.FindChildByName(transform, "RightBtn"), gameDataWindow.Diamond, () =>
                            {
                                gameDataWindow.AddDiamond(meiyige);
                            }, updateCount, CoinOrDiamond.Diamond);

                            ModuleManager.Instance.timeManager.AddSchedule(new TimeManager.TaskEvent(()=>
                            {
                                StaticConstVariable.gameData.diamond += rewardCount;
                                ModuleManager.Instance.gameDataMgr.Write();
                                CloseMyself();
                            }),3000);
                        }
                        else if (signReward.Skin != 0)
                        {
                            //如果没有重复
                            if (!isDouble)
                            {
                                // CloseMyself runs before the skin is granted. The grant, the
                                // purchase event and the tip still run afterwards in this same
                                // handler.
                                CloseMyself();

                                // SkinType chooses which of the four managers buys, equips and
                                // saves SkinId. A SkinType matching none of the four strings
                                // grants nothing, but the purchase event and the tip still follow.
                                if (signReward.SkinType == "PlayerSkins")
                                {
                                    ModuleManager.Instance.playerSkinMgr.PurchaseSkinById(signReward.SkinId);
                                    ModuleManager.Instance.playerSkinMgr.ClickToUse(signReward.SkinId);
                                    ModuleManager.Instance.playerSkinMgr.Write();
                                }
                                else if (signReward.SkinType == "HookSkins")
                                {
                                    ModuleManager.Instance.hookSkinMgr.PurchaseSkinById(signReward.SkinId);
                                    ModuleManager.Instance.hookSkinMgr.ClickToUse(signReward.SkinId);
                                    ModuleManager.Instance.hookSkinMgr.Write();
                                }
                                else if (signReward.SkinType == "WeaponSkins")
                                {
                                    ModuleManager.Instance.weaponSkinMgr.PurchaseSkinById(signReward.SkinId);
                                    ModuleManager.Instance.weaponSkinMgr.ClickToUse(signReward.SkinId);
                                    ModuleManager.Instance.weaponSkinMgr.Write();
                                }
                                else if (signReward.SkinType == "SceneSkins")
                                {
                                    ModuleManager.Instance.sceneSkinMgr.PurchaseSkinById(signReward.SkinId);
                                    ModuleManager.Instance.sceneSkinMgr.ClickToUse(signReward.SkinId);
                                    ModuleManager.Instance.sceneSkinMgr.Write();
                                }
                                // Dispatched after the skin is written, so purchase listeners see
                                // the new ownership.
                                ModuleManager.Instance.gameDataEvent.Dispatch(EventId.purchase);

                                TipsWindow tipsWindow = ModuleManager.Instance.windowManager.OpenWindow(WindowType.TipsWindow) as TipsWindow;
                                tipsWindow.Init("获得新皮肤");
                            }
                            else
                            {
                                // This branch repeats the same four-way skin grant, then pays
                                // extraDiamondCount diamonds on top.
                                if (signReward.SkinType == "PlayerSkins")
                                {
                                    ModuleManager.Instance.playerSkinMgr.PurchaseSkinById(signReward.SkinId);
                                    ModuleManager.Instance.playerSkinMgr.ClickToUse(signReward.SkinId);
                                    ModuleManager.Instance.playerSkinMgr.Write();
                                }
                                else if (signReward.SkinType == "HookSkins")
                                {
                                    ModuleManager.Instance.hookSkinMgr.PurchaseSkinById(signReward.SkinId);
                                    ModuleManager.Instance.hookSkinMgr.ClickToUse(signReward.SkinId);
                                    ModuleManager.Instance.hookSkinMgr.Write();
                                }
                                else if (signReward.SkinType == "WeaponSkins")
                                {
                                    ModuleManager.Instance.weaponSkinMgr.PurchaseSkinById(signReward.SkinId);
                                    ModuleManager.Instance.weaponSkinMgr.ClickToUse(signReward.SkinId);
                                    ModuleManager.Instance.weaponSkinMgr.Write();
                                }
                                else if (signReward.SkinType == "SceneSkins")
                                {
                                    ModuleManager.Instance.sceneSkinMgr.PurchaseSkinById(signReward.SkinId);
                                    ModuleManager.Instance.sceneSkinMgr.ClickToUse(signReward.SkinId);
                                    ModuleManager.Instance.sceneSkinMgr.Write();
                                }

                                ModuleManager.Instance.gameDataEvent.Dispatch(EventId.purchase);

                                ModuleManager.Instance.audioManger.PlayCoin_increaingAudio();

                                // The bonus replaces any reward amount. With 50 diamonds each of
                                // the 40 animation steps adds 50 / 40 = 1.25 to the display.
                                rewardCount = extraDiamondCount;
                                float meiyige = rewardCount * 1f / updateCount;
                                var gameDataWindow = ModuleManager.Instance.windowManager.gameDataWindow;

                                SingletonMono<CoinCollectMgr>.Instance.PlayAnimation(TransformHelper.FindChildByName(transform, "RightBtn"), gameDataWindow.Diamond, () =>
                                {
                                    gameDataWindow.AddDiamond(meiyige);
                                }, updateCount, CoinOrDiamond.Diamond);


                               // Unlike the non-isDouble skin branch, this window closes only when
                               // this task runs, 3000 ms later.
                               ModuleManager.Instance.timeManager.AddSchedule(new TimeManager.TaskEvent(()=>
                                {
                                    StaticConstVariable.gameData.diamond += rewardCount;
                                    ModuleManager.Instance.gameDataMgr.Write();
                                    CloseMyself();
                                }),3000);

                                // The tip opens at once, before the delayed diamond payment and
                                // the close.
                                TipsWindow tipsWindow = ModuleManager.Instance.windowManager.OpenWindow(WindowType.TipsWindow) as TipsWindow;
                                tipsWindow.Init("获得新皮肤");
                            }
                        }                       
                    });
                    break;
                default:
                    break;
            }
        }
    }

    /// <summary>
    /// Init fills the display only. Nothing is granted until RightBtn is pressed.
    /// </summary>
    public void Init(SignReward signReward, bool isDouble = false)
    {
        this.signReward = signReward;
        this.isDouble = isDouble;
        // This uses the same priority as the button handler. A reward with both Coin and Daimond
        // set is shown and paid as coins only.
        if (signReward.Coin != 0)
        {
            TransformHelper.FindChildByName(transform, "RewardImage").GetComponent<Image>().sprite = ModuleManager.Instance.resManager.LoadSprite("Common", "Coin");
            int count = isDouble ? signReward.Coin * 2 : signReward.Coin;
            TransformHelper.FindChildByName(transform, "RewardCount").GetComponent<Text>().text = count.ToString();
            
        }
        else if(signReward.Daimond!=0)
        {
            TransformHelper.FindChildByName(transform, "RewardImage").GetComponent<Image>().sprite = ModuleManager.Instance.resManager.LoadSprite("Common", "Diamond");
            int count = isDouble ? signReward.Daimond * 2 : signReward.Daimond;
            TransformHelper.FindChildByName(transform, "RewardCount").GetComponent<Text>().text = count.ToString();
        }
        else if (signReward.Skin!=0)
        {
            //如果没有重复
            if (!isDouble)
            {
                // The sprite is loaded from the resource group named by SkinType, with SkinId as
                // the sprite name. RewardCount shows the Skin field itself.
                TransformHelper.FindChildByName(transform, "RewardImage").GetComponent<Image>().sprite = ModuleManager.Instance.resManager.LoadSprite(signReward.SkinType, signReward.SkinId.ToString());
                TransformHelper.FindChildByName(transform, "RewardCount").GetComponent<Text>().text = signReward.Skin.ToString();
            }
            else
            {
                TransformHelper.FindChildByName(transform, "RewardImage").GetComponent<Image>().sprite = ModuleManager.Instance.resManager.LoadSprite(signReward.SkinType, signReward.SkinId.ToString());
                TransformHelper.FindChildByName(transform, "RewardCount").GetComponent<Text>().text = signReward.Skin.ToString();
                // Only the isDouble skin case switches on DiamondImage and fills DiamondCount.
                // Every other case leaves both as the prefab has them.
                TransformHelper.FindChildByName(transform, "DiamondImage").gameObject.SetActive(true);
                TransformHelper.FindChildByName(transform, "DiamondCount").GetComponent<Text>().text = extraDiamondCount.ToString();
            }
        }
    }
}
