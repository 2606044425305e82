/*
 * Offers the match modes as buttons. Each tap closes this window, stores the chosen GameMode in
 * StaticConstVariable.gameMode and opens MatchWindow. It then adds one to that mode's counter in
 * todaySign, writes it through signRewardManager and uploads a click.chose.game.mode event with
 * the button name and the new count. OnEnable replays the BG animation each time and hides the
 * Guide object when todaySign.isGuide is set.
 */
using DG.Tweening;
using Helper;
using UnityEngine;
using UnityEngine.UI;

namespace Game.View
{
    public class MatchIndexWindow : BaseWindow
    {
        public MatchIndexWindow()
        {
            selfType = WindowType.MatchIndexWindow;
            scenesType = ScenesType.None;
            // resident is true, and the animation and Guide check sit in OnEnable, so they run on
            // every show.
            resident = true;
            resName = "MatchWindow/MatchIndexWindow";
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
            // This code only hides Guide and never shows it, so when isGuide is false Guide keeps
            // whatever state it already had.
            if (StaticConstVariable.todaySign.isGuide)
            {
                TransformHelper.FindChildByName(transform, "Guide").gameObject.SetActive(false);
            }
        }

        // 销毁监听事件
        protected override void OnRemoveListener()
        {
            base.OnRemoveListener();
        }

        protected override void RegisterUIEvent()
        {
            base.RegisterUIEvent();
            // Buttons are matched by GameObject name, and a name not listed below gets no handler.
            int length = buttonList.Length;
            for (var i = 0; i < length; i++)
            {
                // name is declared inside the loop, so each handler captures its own button's name
                // for the mode field, not the name of the last button in the list.
                string name = buttonList[i].name;
                switch (name)
                {
                    case "BackBtn":
                        buttonList[i].onClick.AddListener(() =>
                        {
                            CloseMyself();
                        });
                        break;
                    case "5v5_miaosha":
                        buttonList[i].onClick.AddListener(() =>
                        {
                            CloseMyself();
                            // gameMode is already set when MatchWindow is opened on the next line.
                            StaticConstVariable.gameMode = GameMode._5v5_miaosha;
                            MonoSingleton<ModuleManager>.Instance.windowManager.OpenWindow(WindowType.MatchWindow);

                            // The counter is raised and written before the upload, so a counter
                            // starting at 0 reports times 1 on the first tap.
                            StaticConstVariable.todaySign.normal_5v5_miaosha++;
                            MonoSingleton<ModuleManager>.Instance.signRewardManager.Write();

                            System.Collections.Generic.Dictionary<string, string> pairs =
                             new System.Collections.Generic.Dictionary<string, string>();
                            // A new dictionary is built on each tap, so its two keys, mode and
                            // times, never collide.
                            pairs.Add("mode", name);
                            pairs.Add("times", StaticConstVariable.todaySign.normal_5v5_miaosha.ToString());
                            MonoSingleton<ModuleManager>.Instance.uploadEventManager.UploadEvent("click.chose.game.mode", pairs);
                        });
                        break;
                    case "20v20_hunluan":
                        buttonList[i].onClick.AddListener(() =>
                        {
                            CloseMyself();
                            // Same steps as the branch above, with the 20v20_hunluan mode and its
                            // counter.
                            StaticConstVariable.gameMode = GameMode._20v20_hunluan;
                            MonoSingleton<ModuleManager>.Instance.windowManager.OpenWindow(WindowType.MatchWindow);
                            StaticConstVariable.todaySign.normal_20v20_hunluan++;
                            MonoSingleton<ModuleManager>.Instance.signRewardManager.Write();
                            System.Collections.Generic.Dictionary<string, string> pairs =
                             new System.Collections.Generic.Dictionary<string, string>();
                            pairs.Add("mode", name);
                            pairs.Add("times", StaticConstVariable.todaySign.normal_20v20_hunluan.ToString());
                            MonoSingleton<ModuleManager>.Instance.uploadEventManager.UploadEvent("click.chose.game.mode", pairs);

                        });
                        break;
                    case "1v1_dantiao":
                        buttonList[i].onClick.AddListener(() =>
                        {
                            CloseMyself();
                            // Same steps again, with the 1v1_dantiao mode and its counter.
                            StaticConstVariable.gameMode = GameMode._1v1_dantiao;
                            MonoSingleton<ModuleManager>.Instance.windowManager.OpenWindow(WindowType.MatchWindow);
                            StaticConstVariable.todaySign.normal_1v1_dantiao++;
                            MonoSingleton<ModuleManager>.Instance.signRewardManager.Write();
                            System.Collections.Generic.Dictionary<string, string> pairs =
                             new System.Collections.Generic.Dictionary<string, string>();
                            pairs.Add("mode", name);
                            pairs.Add("times", StaticConstVariable.todaySign.normal_1v1_dantiao.ToString());
                            MonoSingleton<ModuleManager>.Instance.uploadEventManager.UploadEvent("click.chose.game.mode", pairs);

                        });
                        break;
                    case "5v5_tuanzhan":
                    // 5v5_tuanzhan_guide falls into the 5v5_tuanzhan branch, so it sets the same
                    // mode and counter but sends its own name as mode.
                    case "5v5_tuanzhan_guide":
                        buttonList[i].onClick.AddListener(() =>
                        {
                            CloseMyself();
                            StaticConstVariable.gameMode = GameMode._5v5_tuanzhan;
                            MonoSingleton<ModuleManager>.Instance.windowManager.OpenWindow(WindowType.MatchWindow);

                            StaticConstVariable.todaySign.normal_5v5_tuanzhan++;
                            MonoSingleton<ModuleManager>.Instance.signRewardManager.Write();
                            System.Collections.Generic.Dictionary<string, string> pairs =
                                new System.Collections.Generic.Dictionary<string, string>();
                            pairs.Add("mode", name);
                            pairs.Add("times", StaticConstVariable.todaySign.normal_5v5_tuanzhan.ToString());
                            MonoSingleton<ModuleManager>.Instance.uploadEventManager.UploadEvent("click.chose.game.mode", pairs);

                        });
                        break;
                }
            }
        }
    }
}
