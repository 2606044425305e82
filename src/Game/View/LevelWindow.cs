/*
 * Lets the player page through every rank in StaticConstVariable.playerLevelList and see its icon,
 * reward and experience progress. Any reached rank except the first can be claimed, either at face
 * value or doubled after a rewarded video. OnEnable starts at the player's own rank, taken from
 * the 1-based gameData.playerLevel. Left and Right move levelIndex with wrap-around, and all three
 * go through CurrentSelect, which picks playerLevel and calls UpdateUI. UpdateUI compares
 * levelIndex with playerRealLevelIndex to pick the progress display and whether the claim buttons
 * show, and asks playerLevelManager.IsReward whether they are usable.
 */
using DG.Tweening;
using Helper;
using UnityEngine;
using UnityEngine.UI;

namespace Game.View
{
    public class LevelWindow : BaseWindow
    {
        /// <summary>
        /// Rank currently shown. CurrentSelect replaces it on every page change, and the claim
        /// handlers read it.
        /// </summary>
        private PlayerLevel playerLevel;
        /// <summary>
        /// Zero-based position in playerLevelList, kept between 0 and Count - 1 by Left and Right.
        /// </summary>
        private int levelIndex;//索引
        /// <summary>
        /// Zero-based index of the reached rank, e.g. gameData.playerLevel 3 gives 2. UpdateUI
        /// treats every index up to it as reached.
        /// </summary>
        private int playerRealLevelIndex;//玩家当前真实等级

        public LevelWindow()
        {
            selfType = WindowType.LevelWindow;
            scenesType = ScenesType.None;
            // resident is true here. OnEnable, not Awake, resets the page and replays the BG
            // animation, so both happen each time the window is enabled.
            resident = true;
            resName = "LevelWindow/LevelWindow";
        }

        // 每帧更新
        public override void Update(float deltaTime)
        {
            base.Update(deltaTime);
        }

        // 第一次初始化时调用
        protected override void Awake()
        {
            base.Awake();
        }

        // 注册监听事件
        protected override void OnAddListener()
        {
            base.OnAddListener();
        }

        // 当对象变为不可用时调用
        protected override void OnDisable()
        {
            base.OnDisable();
        }

        // 当对象变为可用时或激活状态
        protected override void OnEnable()
        {
            base.OnEnable();
            MonoSingleton<ModuleManager>.Instance.animationManager.OpenWindowAnimation(
                TransformHelper.FindChildByName(transform, "BG"));
            // gameData.playerLevel counts from 1, so subtracting 1 gives the list index. It must
            // lie between 1 and the list count, or CurrentSelect indexes outside playerLevelList.
            playerRealLevelIndex = StaticConstVariable.gameData.playerLevel - 1;
            // Both indices start equal, so the first page shown is the player's own rank.
            levelIndex = StaticConstVariable.gameData.playerLevel - 1;
            CurrentSelect();
        }

        // 销毁监听事件
        protected override void OnRemoveListener()
        {
            base.OnRemoveListener();
        }

        protected override void RegisterUIEvent()
        {
            base.RegisterUIEvent();
            // Buttons are matched by GameObject name, and AddCoinBtn gets no handler. Here
            // RightBtn pages forward, while RightRewardBtn is the plain claim.
            int length = buttonList.Length;
            for (var i = 0; i < length; i++)
            {
                switch (buttonList[i].name)
                {
                    case "AddCoinBtn":
                        break;
                    case "BackBtn":
                        buttonList[i].onClick.AddListener(() =>
                        {
                            CloseMyself();
                        });
                        break;
                    case "LeftBtn":
                        buttonList[i].onClick.AddListener(() =>
                        {
                            Left();
                        });
                        break;
                    case "RightBtn":
                        buttonList[i].onClick.AddListener(() =>
                        {
                            Right();
                        });
                        break;
                    case "ADBtn":
                        buttonList[i].onClick.AddListener(() =>
                        {
                            MonoSingleton<ModuleManager>.Instance.advManager.ShowVideo();
                            // The previous RewardSucccess handler is cleared before a new one is
                            // added, so repeated taps before the video pays leave only one
                            // handler.
                            MonoSingleton<ModuleManager>.Instance.adEvent.RemoveEventListener(AdEventId.RewardSucccess);
                            MonoSingleton<ModuleManager>.Instance.adEvent.AddEventListener(AdEventId.RewardSucccess, (string value) =>
                            {
                                //升级奖励翻倍 
                                MonoSingleton<ModuleManager>.Instance.audioManger.PlayCoin_increaingAudio();
                                // The doubled payout is split into 40 shares, e.g. RewardDiamond
                                // 30 gives 30 * 2 / 40 = 1.5 per share.
                                int n = 40;
                                // The delayed payout credits this rank even if the player pages on.
                                PlayerLevel claimedLevel = playerLevel;
                                if (playerLevel.RewardCoin != 0)
                                {

                                    float meiyige = playerLevel.RewardCoin * 2 * 1.0f / n;
                                    GameDataWindow gameDataWindow = MonoSingleton<ModuleManager>.Instance.windowManager.gameDataWindow;
                                     SingletonMono<CoinCollectMgr>.Instance.PlayAnimation(TransformHelper.FindChildByName(transform, "ADBtn"), gameDataWindow.Coin, () =>
                                     {
                                         gameDataWindow.AddCoin(meiyige);
                                    }, n, CoinOrDiamond.Coin);
                                    // After 3000 ms the doubled reward of claimedLevel is added
                                    // and written. Unlike LevelRewardWindow, no gameData event is
                                    // dispatched and the window stays open.
                                    MonoSingleton<ModuleManager>.Instance.timeManager.AddSchedule(new TimeManager.TaskEvent(() =>
                                    {
                                        StaticConstVariable.gameData.coin += claimedLevel.RewardCoin * 2;
                                        MonoSingleton<ModuleManager>.Instance.gameDataMgr.Write(true);
                                    }), 3000);
                                }
                                else
                                {
                                    float meiyige = playerLevel.RewardDiamond * 2 * 1.0f / n;
                                    GameDataWindow gameDataWindow = MonoSingleton<ModuleManager>.Instance.windowManager.gameDataWindow;
                                    SingletonMono<CoinCollectMgr>.Instance.PlayAnimation(TransformHelper.FindChildByName(transform, "ADBtn"), gameDataWindow.Diamond, () =>
                                    {
                                        gameDataWindow.AddDiamond(meiyige);
                                    }, n, CoinOrDiamond.Diamond);
                                    MonoSingleton<ModuleManager>.Instance.timeManager.AddSchedule(new TimeManager.TaskEvent(() =>
                                    {
                                        StaticConstVariable.gameData.diamond += claimedLevel.RewardDiamond * 2;
                                        MonoSingleton<ModuleManager>.Instance.gameDataMgr.Write(true);
                                    }), 3000);
                                }
                                // Marks the shown rank as rewarded and turns off interactable, not
                                // enabled, so both buttons stay visible but cannot be clicked.
                                // When this rank is shown again, IsReward keeps them off.
                                MonoSingleton<ModuleManager>.Instance.playerLevelManager.SetReward(playerLevel.Level.ToString());
                                TransformHelper.FindChildByName(transform, "ADBtn").GetComponent<Button>().interactable = false;
                                TransformHelper.FindChildByName(transform, "RightRewardBtn").GetComponent<Button>().interactable = false;
                            });
                        });
                        break;
                    case "RightRewardBtn":
                        buttonList[i].onClick.AddListener(() =>
                        {
                            MonoSingleton<ModuleManager>.Instance.audioManger.PlayCoin_increaingAudio();
                            // The plain claim uses 25 shares of the single reward, e.g. RewardCoin
                            // 100 gives (float)100 / 25 = 4.
                            int n = 25;
                            // The delayed payout credits this rank even if the player pages on.
                            PlayerLevel claimedLevel = playerLevel;
                            if (playerLevel.RewardCoin != 0)
                            {
                                float meiyige = (float)playerLevel.RewardCoin / n;
                                GameDataWindow gameDataWindow = MonoSingleton<ModuleManager>.Instance.windowManager.gameDataWindow;
                                 SingletonMono<CoinCollectMgr>.Instance.PlayAnimation(TransformHelper.FindChildByName(transform, "RightRewardBtn"),
                                     gameDataWindow.Coin, () =>
                                 {
                                     gameDataWindow.AddCoin(meiyige);
                                 }, n, CoinOrDiamond.Coin);
                                // claimedLevel is read when the task runs, 3000 ms later, so the
                                // payout matches the rank that was clicked.
                                MonoSingleton<ModuleManager>.Instance.timeManager.AddSchedule(new TimeManager.TaskEvent(() =>
                                {
                                    StaticConstVariable.gameData.coin += claimedLevel.RewardCoin;
                                    MonoSingleton<ModuleManager>.Instance.gameDataMgr.Write(true);
                                }), 3000);
                            }
                            else
                            {
                                float meiyige = playerLevel.RewardDiamond * 1.0f / n;
                                GameDataWindow gameDataWindow = MonoSingleton<ModuleManager>.Instance.windowManager.gameDataWindow;
                                SingletonMono<CoinCollectMgr>.Instance.PlayAnimation(TransformHelper.FindChildByName(transform, "RightRewardBtn"), gameDataWindow.Diamond, () =>
                                {
                                    gameDataWindow.AddDiamond(meiyige);
                                }, n, CoinOrDiamond.Diamond);
                                MonoSingleton<ModuleManager>.Instance.timeManager.AddSchedule(new TimeManager.TaskEvent(() =>
                                {
                                    StaticConstVariable.gameData.diamond += claimedLevel.RewardDiamond;
                                    MonoSingleton<ModuleManager>.Instance.gameDataMgr.Write(true);
                                }), 3000);
                            }
                            // The rank is marked and the buttons are disabled inside the click
                            // itself, before the delayed payout runs, so no second payout can be
                            // started from this page.
                            MonoSingleton<ModuleManager>.Instance.playerLevelManager.SetReward(playerLevel.Level.ToString());
                            TransformHelper.FindChildByName(transform, "ADBtn").GetComponent<Button>().interactable = false;
                            TransformHelper.FindChildByName(transform, "RightRewardBtn").GetComponent<Button>().interactable = false;
                        });
                        break;
                }
            }
        }

        //右滑动
        void Right()
        {
            // Stepping past the last rank wraps to the first, e.g. with 10 ranks index 9 becomes
            // 0.
            levelIndex++;
            if (levelIndex >= StaticConstVariable.playerLevelList.Count)
            {
                levelIndex = 0;
            }
            CurrentSelect();
        }

        //左滑动
        void Left()
        {
            // Stepping below 0 wraps to the last rank, e.g. with 10 ranks 0 becomes 9. With an
            // empty list the index would become -1.
            levelIndex--;
            if (levelIndex < 0)
            {
                levelIndex = StaticConstVariable.playerLevelList.Count - 1;
            }
            CurrentSelect();
        }


        /// <summary>
        /// 当前显示的等级
        /// </summary>
        void CurrentSelect()
        {
            // Indexes playerLevelList directly and relies on levelIndex staying in range.
            playerLevel = StaticConstVariable.playerLevelList[levelIndex];
            UpdateUI();
        }
        //更新UI
        void UpdateUI()
        {
            // Widgets are found by name on every refresh. The icon and number sprites use the same
            // lookups as LevelRewardWindow.
            Image image = TransformHelper.FindChildByName(transform, "LevelIcon").GetComponent<Image>();
            image.sprite = MonoSingleton<ModuleManager>.Instance.resManager.LoadSprite("PlayerLevel", "B_" + playerLevel.LevelName);
            image.SetNativeSize();

            Image numImage = TransformHelper.FindChildByName(transform, "LevleMinNum").GetComponent<Image>();
            numImage.sprite = MonoSingleton<ModuleManager>.Instance.resManager.LoadSprite("PlayerLevel", playerLevel.LevelMinNum);
            numImage.SetNativeSize();

            TransformHelper.FindChildByName(transform, "LevelName").GetComponent<Text>().text = playerLevel.LevelName;


            // Coins are shown when RewardCoin is non-zero, otherwise diamonds, which is the same
            // test the claim handlers use.
            if (playerLevel.RewardCoin != 0)
            {
                TransformHelper.FindChildByName(transform, "RewardImage").GetComponent<Image>().sprite = MonoSingleton<ModuleManager>.Instance.resManager.LoadSprite("Common", "Coin");
                TransformHelper.FindChildByName(transform, "RewardText").GetComponent<Text>().text = playerLevel.RewardCoin.ToString();
            }
            else
            {
                TransformHelper.FindChildByName(transform, "RewardImage").GetComponent<Image>().sprite = MonoSingleton<ModuleManager>.Instance.resManager.LoadSprite("Common", "Diamond");
                TransformHelper.FindChildByName(transform, "RewardText").GetComponent<Text>().text = playerLevel.RewardDiamond.ToString();
            }

            //经验 
            if (levelIndex < playerRealLevelIndex)
            {
                // Ranks below the reached one show as complete, e.g. NeedExperience 500 gives
                // 500/500 and fill 1.
                TransformHelper.FindChildByName(transform, "ProgerssText").GetComponent<Text>().text = string.Format("{0}/{1}", playerLevel.NeedExperience, playerLevel.NeedExperience);
                TransformHelper.FindChildByName(transform, "Front").GetComponent<Image>().fillAmount = 1.0f;

            }
            else if (levelIndex == playerRealLevelIndex)
            {
                // The reached rank shows saved progress, e.g. 120 of 500 gives 120/500 and fill
                // 0.24. The division is in float, so NeedExperience 0 yields infinity or NaN
                // rather than an exception.
                TransformHelper.FindChildByName(transform, "ProgerssText").GetComponent<Text>().text = string.Format("{0}/{1}", StaticConstVariable.gameData.currentLevelProgress, playerLevel.NeedExperience);
                TransformHelper.FindChildByName(transform, "Front").GetComponent<Image>().fillAmount = StaticConstVariable.gameData.currentLevelProgress * 1.0f / playerLevel.NeedExperience;
            }
            else
            {
                // Ranks above the reached one show 0 of NeedExperience and an empty bar.
                TransformHelper.FindChildByName(transform, "ProgerssText").GetComponent<Text>().text = string.Format("0/{0}", playerLevel.NeedExperience);
                TransformHelper.FindChildByName(transform, "Front").GetComponent<Image>().fillAmount = 0;
            }

            //显示和隐藏
            if (levelIndex <= playerRealLevelIndex)
            {
                // Index 0, the first rank, never shows claim buttons, even once reached.
                if (levelIndex == 0)
                {
                    TransformHelper.FindChildByName(transform, "ADBtn").gameObject.SetActive(false);
                    TransformHelper.FindChildByName(transform, "RightRewardBtn").gameObject.SetActive(false);
                    TransformHelper.FindChildByName(transform, "ADBtn").GetComponent<Button>().interactable = false;
                    TransformHelper.FindChildByName(transform, "RightRewardBtn").GetComponent<Button>().interactable = false;

                }
                else
                {
                    // For other reached ranks the buttons are shown, and they are interactable
                    // only while IsReward reports the rank unclaimed.
                    if (MonoSingleton<ModuleManager>.Instance.playerLevelManager.IsReward(playerLevel.Level.ToString()))
                    {
                        TransformHelper.FindChildByName(transform, "ADBtn").GetComponent<Button>().interactable = false;
                        TransformHelper.FindChildByName(transform, "RightRewardBtn").GetComponent<Button>().interactable = false;
                    }
                    else
                    {
                        TransformHelper.FindChildByName(transform, "ADBtn").GetComponent<Button>().interactable = true;
                        TransformHelper.FindChildByName(transform, "RightRewardBtn").GetComponent<Button>().interactable = true;
                    }

                    TransformHelper.FindChildByName(transform, "ADBtn").gameObject.SetActive(true);
                    TransformHelper.FindChildByName(transform, "RightRewardBtn").gameObject.SetActive(true);
                }

            }
            else
            {
                // Unreached ranks hide both buttons and also make them non-interactable.
                TransformHelper.FindChildByName(transform, "ADBtn").gameObject.SetActive(false);
                TransformHelper.FindChildByName(transform, "RightRewardBtn").gameObject.SetActive(false);

                TransformHelper.FindChildByName(transform, "ADBtn").GetComponent<Button>().interactable = false;
                TransformHelper.FindChildByName(transform, "RightRewardBtn").GetComponent<Button>().interactable = false;
            }

            //show主题动效
            MonoSingleton<ModuleManager>.Instance.animationManager.OpenWindowAnimation(TransformHelper.FindChildByName(transform, "LevelIcon"));
        }
    }
}
