/*
 * Shows the reward for the player's current rank and pays it out once, either at face value or
 * doubled after a rewarded video. RegisterUIEvent attaches the button handlers and then calls
 * Init. Init reads the current PlayerLevel from playerLevelManager, fills the icon, name and
 * reward widgets, and schedules a delayed icon animation. Either claim path calls SetReward for
 * the level, disables both claim buttons and plays a coin animation that feeds GameDataWindow in
 * equal shares. After 3000 ms it adds the real amount to gameData, writes it, dispatches the
 * gameData event and closes the window.
 */
using DG.Tweening;
using Helper;
using UnityEngine;
using UnityEngine.UI;

namespace Game.View
{
    public class LevelRewardWindow : BaseWindow
    {
        /// <summary>
        /// Rank whose reward is shown and paid. Init sets it from GetCurrentPlayerLevel, and both
        /// claim handlers read it when they run.
        /// </summary>
        private PlayerLevel playerLevel;
        /// <summary>
        /// Id returned by timeManager.AddSchedule for the delayed icon animation, kept so OnDisable
        /// can remove that task.
        /// </summary>
        private int iconAnimationId;

        public LevelRewardWindow()
        {
            // Settings read by BaseWindow. Unlike LevelWindow, resident is false here.
            selfType = WindowType.LevelRewardWindow;
            scenesType = ScenesType.None;
            resident = false;
            resName = "LevelWindow/LevelRewardWindow";
        }

        // 每帧更新
        public override void Update(float deltaTime)
        {
            base.Update(deltaTime);
        }

        // 第一次初始化时调用
        protected override void Awake()
        {
            // The BG open animation is started from Awake, so it runs once per instance rather
            // than on every enable.
            base.Awake();
            MonoSingleton<ModuleManager>.Instance.animationManager.OpenWindowAnimation(
                TransformHelper.FindChildByName(transform, "BG"));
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
            // The window is destroyed on close, so the icon animation still pending is dropped.
            MonoSingleton<ModuleManager>.Instance.timeManager.Remove(iconAnimationId);
        }

        // 当对象变为可用时或激活状态
        protected override void OnEnable()
        {
            base.OnEnable();
        }

        // 销毁监听事件
        protected override void OnRemoveListener()
        {
            base.OnRemoveListener();
        }

        protected override void RegisterUIEvent()
        {
            base.RegisterUIEvent();
            // Buttons are matched by their GameObject name, so a renamed button in the prefab gets
            // no handler. AddCoinBtn is matched but is given none.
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
                    case "ADBtn":
                        buttonList[i].onClick.AddListener(() =>
                        {
                            MonoSingleton<ModuleManager>.Instance.advManager.ShowVideo();
                            // Any earlier RewardSucccess handler is cleared before the new one is
                            // added, so several taps before the video pays still leave a single
                            // handler to pay out.
                            MonoSingleton<ModuleManager>.Instance.adEvent.RemoveEventListener(AdEventId.RewardSucccess);
                            MonoSingleton<ModuleManager>.Instance.adEvent.AddEventListener(AdEventId.RewardSucccess, (string value) =>
                            {
                                //升级奖励翻倍 
                                MonoSingleton<ModuleManager>.Instance.playerLevelManager.SetReward(MonoSingleton<ModuleManager>.Instance.playerLevelManager.GetCurrentPlayerLevel().Level.ToString());
                                // The level is marked with SetReward before this line. Both claim
                                // buttons are then switched off through Button.enabled, so this
                                // window cannot start a second payout.
                                TransformHelper.FindChildByName(transform,"ADBtn").GetComponent<Button>().enabled = false;
                                TransformHelper.FindChildByName(transform,"RightBtn").GetComponent<Button>().enabled = false;
                                MonoSingleton<ModuleManager>.Instance.audioManger.PlayCoin_increaingAudio();
                                // A rank pays coins when RewardCoin is non-zero and diamonds
                                // otherwise. Init chooses the shown icon and amount by the same
                                // test.
                                if (playerLevel.RewardCoin != 0)
                                {
                                    int n = 40;
                                    // meiyige is one of n equal shares of the doubled reward. For
                                    // example, RewardCoin 200 gives 200 * 2 / 40 = 10, and 40
                                    // shares sum to the 400 credited below. The 1.0f keeps the
                                    // division in float.
                                    float meiyige = playerLevel.RewardCoin * 2 * 1.0f / n;
                                    GameDataWindow gameDataWindow = MonoSingleton<ModuleManager>.Instance.windowManager.gameDataWindow;
                                     // The animation runs from ADBtn to the coin counter of
                                     // GameDataWindow, and its callback passes meiyige to AddCoin.
                                     // gameData.coin itself changes only in the scheduled task.
                                     SingletonMono<CoinCollectMgr>.Instance.PlayAnimation(TransformHelper.FindChildByName(transform,"ADBtn"), gameDataWindow.Coin, () =>
                                     {
                                         gameDataWindow.AddCoin(meiyige);
                                    }, n, CoinOrDiamond.Coin);
                                    // After 3000 ms the doubled amount is added to gameData,
                                    // written with Write(true) and announced through the gameData
                                    // event. The window closes only then, so it stays open while
                                    // the animation plays.
                                    MonoSingleton<ModuleManager>.Instance.timeManager.AddSchedule(new TimeManager.TaskEvent(() =>
                                    {
                                        StaticConstVariable.gameData.coin += playerLevel.RewardCoin * 2;
                                        MonoSingleton<ModuleManager>.Instance.gameDataMgr.Write(true);
                                        MonoSingleton<ModuleManager>.Instance.gameDataEvent.Dispatch(EventId.gameData);
                                        CloseMyself();
                                    }), 3000);
                                }
                                else
                                {
                                    int n = 40;
                                    // Same split for diamonds, e.g. RewardDiamond 20 gives 20 * 2
                                    // / 40 = 1 per share.
                                    float meiyige = playerLevel.RewardDiamond * 2 * 1.0f / n;
                                    GameDataWindow gameDataWindow = MonoSingleton<ModuleManager>.Instance.windowManager.gameDataWindow;
                                    SingletonMono<CoinCollectMgr>.Instance.PlayAnimation(TransformHelper.FindChildByName(transform, "ADBtn"), gameDataWindow.Diamond, () =>
                                    {
                                        gameDataWindow.AddDiamond(meiyige);
                                    }, n, CoinOrDiamond.Diamond);
                                    MonoSingleton<ModuleManager>.Instance.timeManager.AddSchedule(new TimeManager.TaskEvent(() =>
                                    {
                                        StaticConstVariable.gameData.diamond += playerLevel.RewardDiamond * 2;
                                        MonoSingleton<ModuleManager>.Instance.gameDataMgr.Write(true);
                                        MonoSingleton<ModuleManager>.Instance.gameDataEvent.Dispatch(EventId.gameData);
                                        CloseMyself();
                                    }), 3000);
                                }
                            });
                        });
                        break;
                    case "RightBtn":
                        buttonList[i].onClick.AddListener(() =>
                        {
                            // The plain claim disables both buttons and marks the level before any
                            // payout starts, so a second tap finds the buttons off.
                            TransformHelper.FindChildByName(transform,"ADBtn").GetComponent<Button>().enabled = false;
                            TransformHelper.FindChildByName(transform,"RightBtn").GetComponent<Button>().enabled = false;
                            MonoSingleton<ModuleManager>.Instance.playerLevelManager.SetReward(MonoSingleton<ModuleManager>.Instance.playerLevelManager.GetCurrentPlayerLevel().Level.ToString());

                            MonoSingleton<ModuleManager>.Instance.audioManger.PlayCoin_increaingAudio();
                            // The plain claim uses 25 shares instead of 40. For example,
                            // RewardCoin 200 gives 200 / 25 = 8 per share, and 25 shares sum to
                            // the 200 credited after 3000 ms.
                            int n = 25;
                            if (playerLevel.RewardCoin != 0)
                            {
                                float meiyige = playerLevel.RewardCoin * 1.0f / n;
                                GameDataWindow gameDataWindow = MonoSingleton<ModuleManager>.Instance.windowManager.gameDataWindow;
                                 SingletonMono<CoinCollectMgr>.Instance.PlayAnimation(TransformHelper.FindChildByName(transform,"RightBtn"), gameDataWindow.Coin, () =>
                                 {
                                     gameDataWindow.AddCoin(meiyige);
                                }, n, CoinOrDiamond.Coin);
                                // The single reward is credited, written and dispatched, and then
                                // the window closes, in the same order as the doubled path.
                                MonoSingleton<ModuleManager>.Instance.timeManager.AddSchedule(new TimeManager.TaskEvent(() =>
                                {
                                    StaticConstVariable.gameData.coin += playerLevel.RewardCoin;
                                    MonoSingleton<ModuleManager>.Instance.gameDataMgr.Write(true);
                                    MonoSingleton<ModuleManager>.Instance.gameDataEvent.Dispatch(EventId.gameData);
                                    CloseMyself();
                                }), 3000);
                            }
                            else
                            {
                                float meiyige = playerLevel.RewardDiamond * 1.0f / n;
                                GameDataWindow gameDataWindow = MonoSingleton<ModuleManager>.Instance.windowManager.gameDataWindow;
                                 SingletonMono<CoinCollectMgr>.Instance.PlayAnimation(TransformHelper.FindChildByName(transform, "RightBtn"), gameDataWindow.Diamond, () =>
                                 {
                                     gameDataWindow.AddDiamond(meiyige);
                                }, n, CoinOrDiamond.Diamond);
                                MonoSingleton<ModuleManager>.Instance.timeManager.AddSchedule(new TimeManager.TaskEvent(() =>
                                {
                                    StaticConstVariable.gameData.diamond += playerLevel.RewardDiamond;
                                    MonoSingleton<ModuleManager>.Instance.gameDataMgr.Write(true);
                                    MonoSingleton<ModuleManager>.Instance.gameDataEvent.Dispatch(EventId.gameData);
                                    CloseMyself();
                                }), 3000);
                            }
                        });
                        break;
                }
            }
            // Init runs after the handlers are attached. The handlers read playerLevel only when
            // clicked, and by then Init has set it.
            Init();
        }

        //初始化
        void Init()
        {
            // The current level is read once per window. The text joins LevelName, LevelMinNum and
            // a fixed suffix.
            playerLevel = MonoSingleton<ModuleManager>.Instance.playerLevelManager.GetCurrentPlayerLevel();
            TransformHelper.FindChildByName(transform, "LevelNameRewardText").GetComponent<Text>().text =
                playerLevel.LevelName+playerLevel.LevelMinNum+"段位领取奖励";
            Image image =  TransformHelper.FindChildByName(transform, "LevelIcon").GetComponent<Image>();
            // The icon sprite comes from the PlayerLevel group under B_ plus LevelName, and the
            // number sprite under LevelMinNum. SetNativeSize resizes each Image to its sprite.
            image.sprite = MonoSingleton<ModuleManager>.Instance.resManager.LoadSprite("PlayerLevel", "B_"+playerLevel.LevelName);
            image.SetNativeSize();

            Image numImage = TransformHelper.FindChildByName(transform, "LevleMinNum").GetComponent<Image>();
            numImage.sprite = MonoSingleton<ModuleManager>.Instance.resManager.LoadSprite("PlayerLevel", playerLevel.LevelMinNum);
            numImage.SetNativeSize();

            // Coins are shown when RewardCoin is non-zero, otherwise diamonds. This matches the
            // test in the claim handlers, so the shown amount is what the plain claim pays.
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
            MonoSingleton<ModuleManager>.Instance.audioManger.PlayClass_getAudio();

            // The open animation runs on LevelIcon 1000 ms after Init. Its id is stored for
            // OnDisable.
            iconAnimationId = MonoSingleton<ModuleManager>.Instance.timeManager.AddSchedule(new TimeManager.TaskEvent(() =>
            {
                MonoSingleton<ModuleManager>.Instance.animationManager.OpenWindowAnimation(
                TransformHelper.FindChildByName(transform, "LevelIcon"));
            }), 1000);
        }
    }
}
