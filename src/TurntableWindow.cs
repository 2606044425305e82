/*
 * Resident tips-layer window for a prize wheel with two ways to spin: paying diamonds or watching
 * a rewarded video. RegisterUIEvent wires buttons by their GameObject names. Both spin paths
 * disable the Luck, Ad and Back buttons while TurntableRotateCtrl rotates and re-enable them in
 * its completion callback. Both then count the spin in todaySign, save it and upload an analytics
 * event. The diamond price grows after each paid spin and is shown in the TurntableDecreaseDiamond
 * label.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;
using Helper;
using Game.View;

public class TurntableWindow : BaseWindow
{
    public TurntableWindow()
    {
        // selfType is also what BackBtn passes to CloseWindow.
        selfType = WindowType.TurntableWindow;
        scenesType = ScenesType.Tips;
        resident = true;
        resName = "TurntableWindow/TurntableWindow";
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
        // The open animation plays on the BG child every time the window is enabled.
        MonoSingleton<ModuleManager>.Instance.animationManager.OpenWindowAnimation(TransformHelper.FindChildByName(transform, "BG"));
    }

    protected override void OnRemoveListener()
    {
        base.OnRemoveListener();
    }

    protected override void RegisterUIEvent()
    {
        base.RegisterUIEvent();
        // The label shows the current price as soon as events are registered, before any spin.
        TransformHelper.FindChildByName(transform, "TurntableDecreaseDiamond").GetComponent<Text>().text = StaticConstVariable.todaySign.turntableDecreaseDiamond.ToString();
        // Buttons are matched by GameObject name; a button whose name matches none of the three
        // cases gets no listener.
        for(int i = 0; i < buttonList.Length; i++)
        {
            switch (buttonList[i].name)
            {
                case "LuckBtn":
                    buttonList[i].onClick.AddListener(()=>
                    {
                        // An equal balance is enough: 30 diamonds against a price of 30 is
                        // accepted and leaves 0.
                        if(StaticConstVariable.gameData.diamond >= StaticConstVariable.todaySign.turntableDecreaseDiamond)
                        {
                            StaticConstVariable.gameData.diamond -= StaticConstVariable.todaySign.turntableDecreaseDiamond;
                            // The lowered balance is saved and announced before the wheel starts
                            // turning.
                            MonoSingleton<ModuleManager>.Instance.gameDataMgr.Write(true);
                            MonoSingleton<ModuleManager>.Instance.gameDataEvent.Dispatch(EventId.gameData);
                            // The completion callback re-enables the three buttons and dispatches
                            // gameData again once the spin ends.
                            TurntableRotateCtrl.Instance.StartRotate(()=>
                            {
                                TransformHelper.FindChildByName(transform, "LuckBtn").GetComponent<Button>().enabled = true;
                                TransformHelper.FindChildByName(transform, "AdBtn").GetComponent<Button>().enabled = true;
                                TransformHelper.FindChildByName(transform, "BackBtn").GetComponent<Button>().enabled = true;
                                MonoSingleton<ModuleManager>.Instance.gameDataEvent.Dispatch(EventId.gameData);
                            });
                            // The buttons are disabled right after StartRotate is called, which
                            // blocks a second spin or leaving the window mid-rotation.
                            TransformHelper.FindChildByName(transform, "LuckBtn").GetComponent<Button>().enabled = false;
                            TransformHelper.FindChildByName(transform, "AdBtn").GetComponent<Button>().enabled = false;
                            TransformHelper.FindChildByName(transform, "BackBtn").GetComponent<Button>().enabled = false;

                            StaticConstVariable.todaySign.click_turntable_times++;

                            // Price steps: exactly 30 moves to 50, and any other value gains 25,
                            // so a price of 30 runs 30, 50, 75, 100 and so on.
                            if (StaticConstVariable.todaySign.turntableDecreaseDiamond == 30)
                            {
                                StaticConstVariable.todaySign.turntableDecreaseDiamond += 20;
                            }
                            else
                            {
                                StaticConstVariable.todaySign.turntableDecreaseDiamond += 25;
                            }

                            // The new spin count and price are saved through signRewardManager,
                            // and the label is refreshed to the next price.
                            MonoSingleton<ModuleManager>.Instance.signRewardManager.Write();
                            TransformHelper.FindChildByName(transform, "TurntableDecreaseDiamond").GetComponent<Text>().text = StaticConstVariable.todaySign.turntableDecreaseDiamond.ToString();
                            Dictionary<string, string> _parameters = new Dictionary<string, string>
                            {
                                { "times", StaticConstVariable.todaySign.click_turntable_times.ToString() },
                                { "type", "Diamond" }
                            };
                            // The event carries the running spin count and the payment type
                            // Diamond; the ad path sends the same event name with type AD.
                            MonoSingleton<ModuleManager>.Instance.uploadEventManager.UploadEvent("click.turntable.times", _parameters);
                        }
                        else
                        {
                            (MonoSingleton<ModuleManager>.Instance.windowManager.OpenWindow(WindowType.TipsWindow) as TipsWindow).Init("钻石不足");
                        }
                    });
                    break;
                case "AdBtn":
                    buttonList[i].onClick.AddListener(() =>
                    {
                        // The video is requested first and the reward handler is registered
                        // afterwards. RewardSucccess is cleared before the new handler is added,
                        // so repeated Ad clicks register one handler rather than several.
                        MonoSingleton<ModuleManager>.Instance.advManager.ShowVideo();
                        MonoSingleton<ModuleManager>.Instance.adEvent.RemoveEventListener(AdEventId.RewardSucccess);
                        MonoSingleton<ModuleManager>.Instance.adEvent.AddEventListener(AdEventId.RewardSucccess, (value) =>
                        {
                            // A rewarded video grants a free spin: no diamonds are taken and the
                            // price label is left unchanged.
                            TurntableRotateCtrl.Instance.StartRotate(() =>
                            {
                                TransformHelper.FindChildByName(transform, "AdBtn").GetComponent<Button>().enabled = true;
                                TransformHelper.FindChildByName(transform, "AdBtn").GetComponent<UIScale>().StartAnimate();
                                TransformHelper.FindChildByName(transform, "LuckBtn").GetComponent<Button>().enabled = true;
                                TransformHelper.FindChildByName(transform, "BackBtn").GetComponent<Button>().enabled = true;
                                MonoSingleton<ModuleManager>.Instance.gameDataEvent.Dispatch(EventId.gameData);
                            });
                            // The Ad button's scale animation stops during the spin and restarts
                            // in the completion callback.
                            TransformHelper.FindChildByName(transform, "AdBtn").GetComponent<UIScale>().StopAnimate();
                            TransformHelper.FindChildByName(transform, "AdBtn").GetComponent<Button>().enabled = false;
                            TransformHelper.FindChildByName(transform, "LuckBtn").GetComponent<Button>().enabled = false;
                            TransformHelper.FindChildByName(transform, "BackBtn").GetComponent<Button>().enabled = false;

                            StaticConstVariable.todaySign.click_turntable_times++;
                            MonoSingleton<ModuleManager>.Instance.signRewardManager.Write();
                            Dictionary<string, string> _parameters = new Dictionary<string, string>
                            {
                                { "times", StaticConstVariable.todaySign.click_turntable_times.ToString() },
                                { "type", "AD" }
                            };
                            MonoSingleton<ModuleManager>.Instance.uploadEventManager.UploadEvent("click.turntable.times", _parameters);
                        });
                    });
                    break;
                case "BackBtn":
                    buttonList[i].onClick.AddListener(() =>
                    {
                        // Back closes this window by its own type and returns to StartWindow.
                        MonoSingleton<ModuleManager>.Instance.windowManager.CloseWindow(selfType);
                        MonoSingleton<ModuleManager>.Instance.windowManager.OpenWindow(WindowType.StartWindow);
                    });
                    break;
            }
        }
    }
}
