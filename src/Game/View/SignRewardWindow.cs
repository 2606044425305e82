/*
 * Daily sign-in reward window that shows one slot per reward-list entry and lets the player claim
 * today's reward, either plainly or by watching a rewarded video. RegisterUIEvent wires the three
 * claim buttons and then calls Init, which paints the slots, highlights today's slot and
 * subscribes to the todaySign event. Every claim path sets flags on the shared todaySign record,
 * saves it through signRewardManager, dispatches todaySign so the Init listener updates the slot
 * and buttons, and opens RewardWindow with today's entry. Video claims only run when the ad system
 * raises RewardSucccess, and they also report analytics events.
 */
using Game.View;
using Helper;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using static UnityEngine.Application;

namespace Game.View
{
    public class SignRewardWindow : BaseWindow
    {
        public SignRewardWindow()
        {
            this.selfType = WindowType.SignRewardWindow;
            this.scenesType = ScenesType.Tips;
            this.resident = true;
            this.resName = "SignRewardWindow/SignRewardWindow";
        }

        /// <summary>
        /// 每一帧执行
        /// </summary>
        /// <param name="deltaTime"></param>
        public override void Update(float deltaTime)
        {
            base.Update(deltaTime);
        }


        /// <summary>
        /// 初始化
        /// </summary>
        protected override void Awake()
        {
            base.Awake();
        }

        /// <summary>
        /// 初始化所有listener
        /// </summary>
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
            // Each enable plays the open animation on the BG child.
            MonoSingleton<ModuleManager>.Instance.animationManager.OpenWindowAnimation(TransformHelper.FindChildByName(this.transform, "BG"));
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
                var name = buttonList[i].name;
                switch (name)
                {
                    case "BackBtn":
                        //返回按钮监听事件
                        buttonList[i].onClick.AddListener(() =>
                        {
                            CloseMyself();
                        });
                        break;
                    case "DoubleBtn":
                        //双倍按钮
                        buttonList[i].onClick.AddListener(() =>
                        {
                            // The claim does not happen here. ShowVideo starts the ad, and the
                            // handler registered below does the work when RewardSucccess arrives.
                            MonoSingleton<ModuleManager>.Instance.advManager.ShowVideo();
                            // RewardSucccess listeners are removed before this one is added, so
                            // the next reward runs the handler of the button clicked last rather
                            // than one left by an earlier click.
                            MonoSingleton<ModuleManager>.Instance.adEvent.RemoveEventListener(AdEventId.RewardSucccess);
                            MonoSingleton<ModuleManager>.Instance.adEvent.AddEventListener(AdEventId.RewardSucccess, (value) =>
                            {
                                //当天已签到
                                StaticConstVariable.todaySign.todayIsSign = true;
                                // Setting todayTwice as well makes the todaySign listener in Init
                                // hide all three buttons, so no further claim is offered after a
                                // doubled one.
                                StaticConstVariable.todaySign.todayTwice = true;
                                //写数据
                                MonoSingleton<ModuleManager>.Instance.signRewardManager.Write();
                                // The dispatch runs the Init listener to mark today's slot and set
                                // the buttons. The reward window then gets the entry at signDays −
                                // 1 because signDays counts from 1 (day 3 uses index 2), with true
                                // for this doubled claim.
                                MonoSingleton<ModuleManager>.Instance.gameDataEvent.Dispatch(EventId.todaySign);
                                ((RewardWindow)MonoSingleton<ModuleManager>.Instance.windowManager.OpenWindow(WindowType.RewardWindow)).Init(StaticConstVariable.signRewardList[StaticConstVariable.todaySign.signDays - 1], true);
                                CloseMyself();

                                //上报
                                Dictionary<string, string> dic1 = new Dictionary<string, string>();
                                dic1.Add("day", StaticConstVariable.todaySign.signDays.ToString());
                                // name is declared inside the loop, so each handler captures its
                                // own button name and reports DoubleBtn or TwiceBtn.
                                dic1.Add("btn_name", name);
                                MonoSingleton<ModuleManager>.Instance.uploadEventManager.UploadEvent("click.signin", dic1);
                                //看视频记录
                                StaticConstVariable.todaySign.wathchRewardVideo++;
                                // Written a second time so the incremented video counter is saved
                                // too; the same counter is then sent as times.
                                MonoSingleton<ModuleManager>.Instance.signRewardManager.Write();
                                Dictionary<string, string> dic = new Dictionary<string, string>();
                                dic.Add("scene", "签到双倍领取");
                                dic.Add("adid", "YOUR_AD_PLACEMENT_ID");
                                dic.Add("times", StaticConstVariable.todaySign.wathchRewardVideo.ToString());
                                MonoSingleton<ModuleManager>.Instance.uploadEventManager.UploadEvent("show.ad.reward", dic);
                            });

                        });
                        break;
                    case "RightRewardBtn":
                        //领取按钮
                        buttonList[i].onClick.AddListener(() =>
                        {
                            //当天已签到
                            StaticConstVariable.todaySign.todayIsSign = true;
                            //写数据
                            MonoSingleton<ModuleManager>.Instance.signRewardManager.Write();
                            // Only todayIsSign is set on this path, so the dispatched listener
                            // hides RightRewardBtn and DoubleBtn but shows TwiceBtn for a second,
                            // video-backed claim. The reward window gets false here.
                            MonoSingleton<ModuleManager>.Instance.gameDataEvent.Dispatch(EventId.todaySign);
                            ((RewardWindow)MonoSingleton<ModuleManager>.Instance.windowManager.OpenWindow(WindowType.RewardWindow)).Init(StaticConstVariable.signRewardList[StaticConstVariable.todaySign.signDays - 1], false);
                            CloseMyself();
                            // The same button states are also set directly after closing, matching
                            // what the listener chose.
                            TransformHelper.FindChildByName(this.transform, "RightRewardBtn").gameObject.SetActive(false);
                            TransformHelper.FindChildByName(this.transform, "DoubleBtn").gameObject.SetActive(false);
                            TransformHelper.FindChildByName(this.transform, "TwiceBtn").gameObject.SetActive(true);
                        });
                        break;
                    case "TwiceBtn":
                        //再领一次按钮
                        buttonList[i].onClick.AddListener(() =>
                        {
                            // Works like DoubleBtn, but the reward window gets false. Because
                            // todayTwice becomes true, all three buttons end up hidden.
                            MonoSingleton<ModuleManager>.Instance.advManager.ShowVideo();
                            MonoSingleton<ModuleManager>.Instance.adEvent.RemoveEventListener(AdEventId.RewardSucccess);
                            MonoSingleton<ModuleManager>.Instance.adEvent.AddEventListener(AdEventId.RewardSucccess, (value) =>
                            {
                                //当天已签到
                                StaticConstVariable.todaySign.todayIsSign = true;
                                StaticConstVariable.todaySign.todayTwice = true;
                                //写数据
                                MonoSingleton<ModuleManager>.Instance.signRewardManager.Write();
                                MonoSingleton<ModuleManager>.Instance.gameDataEvent.Dispatch(EventId.todaySign);
                                ((RewardWindow)MonoSingleton<ModuleManager>.Instance.windowManager.OpenWindow(WindowType.RewardWindow)).Init(StaticConstVariable.signRewardList[StaticConstVariable.todaySign.signDays - 1], false);
                                CloseMyself();
                                TransformHelper.FindChildByName(this.transform, "RightRewardBtn").gameObject.SetActive(false);
                                TransformHelper.FindChildByName(this.transform, "DoubleBtn").gameObject.SetActive(false);
                                TransformHelper.FindChildByName(this.transform, "TwiceBtn").gameObject.SetActive(false);
                                //上报
                                Dictionary<string, string> dic1 = new Dictionary<string, string>();
                                dic1.Add("day", StaticConstVariable.todaySign.signDays.ToString());
                                dic1.Add("btn_name", name);
                                MonoSingleton<ModuleManager>.Instance.uploadEventManager.UploadEvent("click.signin", dic1);
                                //看视频记录
                                StaticConstVariable.todaySign.wathchRewardVideo++;
                                MonoSingleton<ModuleManager>.Instance.signRewardManager.Write();
                                Dictionary<string, string> dic = new Dictionary<string, string>();
                                dic.Add("scene", "再领一次");
                                dic.Add("adid", "YOUR_AD_PLACEMENT_ID");
                                dic.Add("times", StaticConstVariable.todaySign.wathchRewardVideo.ToString());
                                MonoSingleton<ModuleManager>.Instance.uploadEventManager.UploadEvent("show.ad.reward", dic);
                            });

                        });
                        break;
                }
            }
            // Init is called from here, after the buttons are wired, so slot painting and the
            // todaySign subscription happen each time RegisterUIEvent runs.
            Init();
        }


        /// <summary>
        /// 初始化界面
        /// </summary>
        void Init()
        {
            // Slots are found by name: list entry i maps to the child "Item" + (i + 1) under
            // Container.
            Transform containerTransform = TransformHelper.FindChildByName(this.transform, "Container");
            for (int i = 0; i < StaticConstVariable.signRewardList.Count; i++)
            {
                SignReward signReward = StaticConstVariable.signRewardList[i];
                Transform itemTransform = TransformHelper.FindChildByName(containerTransform, "Item" + (i + 1));
                // A slot shows one reward kind, checked in the order coin, diamond, skin, and the
                // first nonzero amount wins. An entry with all three at zero keeps the prefab's
                // image and text.
                if (signReward.Coin != 0)
                {
                    TransformHelper.FindChildByName(itemTransform, "RewardImage").GetComponent<Image>().sprite = MonoSingleton<ModuleManager>.Instance.resManager.LoadSprite("Common", "Coin");
                    TransformHelper.FindChildByName(itemTransform, "RewardCount").GetComponent<Text>().text = signReward.Coin.ToString();
                }
                else if (signReward.Daimond != 0)
                {
                    TransformHelper.FindChildByName(itemTransform, "RewardImage").GetComponent<Image>().sprite = MonoSingleton<ModuleManager>.Instance.resManager.LoadSprite("Common", "Diamond");
                    TransformHelper.FindChildByName(itemTransform, "RewardCount").GetComponent<Text>().text = signReward.Daimond.ToString();
                }
                else if (signReward.Skin != 0)
                {
                    // Skin sprites are loaded from the folder named by SkinType, with SkinId as
                    // the sprite name, while the count shows the Skin amount.
                    TransformHelper.FindChildByName(itemTransform, "RewardImage").GetComponent<Image>().sprite = MonoSingleton<ModuleManager>.Instance.resManager.LoadSprite(signReward.SkinType, signReward.SkinId.ToString());
                    TransformHelper.FindChildByName(itemTransform, "RewardCount").GetComponent<Text>().text = signReward.Skin.ToString();
                }
                //已签到
                if (i + 1 < StaticConstVariable.todaySign.signDays)
                {
                    // Slots before today are marked as signed. With signDays 3, i = 0 and 1 (Item1
                    // and Item2) pass i + 1 < 3 and get the flag.
                    TransformHelper.FindChildByName(itemTransform, "Flag").gameObject.SetActive(true);
                    TransformHelper.FindChildByName(itemTransform, "SelectedImage").gameObject.SetActive(true);
                }
            }

            //当天签到
            Transform itemTranform = TransformHelper.FindChildByName(containerTransform, "Item" + StaticConstVariable.todaySign.signDays);
            // Today's slot is "Item" + signDays, for example Item3. It gets the rotating effect, a
            // background copied from its own SelectedImage, the Number_Selected_3 digit sprite and
            // a fixed text tint.
            TransformHelper.FindChildByName(itemTranform, "Rotate").gameObject.SetActive(true);
            TransformHelper.FindChildByName(itemTranform, "BG").GetComponent<Image>().sprite = TransformHelper.FindChildByName(itemTranform, "SelectedImage").GetComponent<Image>().sprite;
            TransformHelper.FindChildByName(itemTranform, "Number").GetComponent<Image>().sprite = MonoSingleton<ModuleManager>.Instance.resManager.LoadSprite(WindowType.SignRewardWindow.ToString(), "Number_Selected_" + StaticConstVariable.todaySign.signDays);
            TransformHelper.FindChildByName(itemTranform, "RewardCount").GetComponent<Text>().color = new Color(0.3764f, 0.7647f, 0.0274f, 1);


            // The listener reads todayIsSign and todayTwice when the event is dispatched. Not
            // signed leaves everything as it is, signed once leaves only TwiceBtn visible, and
            // signed twice hides all three buttons.
            MonoSingleton<ModuleManager>.Instance.gameDataEvent.AddEventListener(EventId.todaySign, (value) =>
            {
                if (StaticConstVariable.todaySign.todayIsSign)
                {
                    // Today's slot gets the same signed marks as earlier days.
                    TransformHelper.FindChildByName(itemTranform, "Flag").gameObject.SetActive(true);
                    TransformHelper.FindChildByName(itemTranform, "SelectedImage").gameObject.SetActive(true);
                    //点击双倍按钮，隐藏双倍按钮
                    if (StaticConstVariable.todaySign.todayTwice)
                    {
                        TransformHelper.FindChildByName(this.transform, "DoubleBtn").gameObject.SetActive(false);
                        TransformHelper.FindChildByName(this.transform, "TwiceBtn").gameObject.SetActive(false);
                        TransformHelper.FindChildByName(this.transform, "RightRewardBtn").gameObject.SetActive(false);
                    }
                    else
                    {
                        TransformHelper.FindChildByName(this.transform, "RightRewardBtn").gameObject.SetActive(false);
                        TransformHelper.FindChildByName(this.transform, "DoubleBtn").gameObject.SetActive(false);
                        TransformHelper.FindChildByName(this.transform, "TwiceBtn").gameObject.SetActive(true);
                    }
                }
            });
            // Dispatching right away runs the listener once, so reopening the window after today's
            // claim already shows the right buttons.
            MonoSingleton<ModuleManager>.Instance.gameDataEvent.Dispatch(EventId.todaySign);
        }
    }
}
