/*
 * Loading splash that fills a progress bar over two seconds and hands off to the game when it is
 * full. RegisterUIEvent looks up the bar and its text, starts the fill tween, schedules the
 * animated loading caption and reports a page-shown event. Update copies the current fill into the
 * percentage text each frame. The caption coroutine runs on the SplashWindowCtrl singleton rather
 * than on this window.
 */
using DG.Tweening;
using Helper;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using static UnityEngine.Application;

namespace Game.View
{
    public class SplashWindow : BaseWindow
    {
        Text ProgressText;
        Image ProgressFont;
        /// <summary>
        /// Reused by every pass of Load, so no new wait object is created every 0.1 seconds.
        /// </summary>
        private WaitForSeconds wait = new WaitForSeconds(0.1f);
        public SplashWindow()
        {
            this.selfType = WindowType.SplashWindow;
            this.scenesType = ScenesType.None;
            this.resident = false;
            this.resName = "SplashWindow/SplashWindow";
        }

        /// <summary>
        /// 每一帧执行
        /// </summary>
        /// <param name="deltaTime"></param>
        public override void Update(float deltaTime)
        {
            base.Update(deltaTime);
            // This truncates rather than rounds, so a fill of 0.997 shows 99%, which is why the
            // completion callback writes 100% itself. It needs RegisterUIEvent to have set both
            // fields first.
            ProgressText.text = (int)(ProgressFont.fillAmount * 100) + "%";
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
        }

        protected override void OnRemoveListener()
        {
            base.OnRemoveListener();
        }

        protected override void RegisterUIEvent()
        {
            base.RegisterUIEvent();

            ProgressText = TransformHelper.FindChildByName(this.transform, "ProgressText").GetComponent<Text>();
            ProgressFont = TransformHelper.FindChildByName(this.transform, "ProgressFont").GetComponent<Image>();
            // Reset to empty before the tween so every opening starts from 0%.
            ProgressFont.fillAmount = 0;
            ProgressFont.DOFillAmount(1, 2).onComplete = () =>
            {
                // On completion, the game data window opens before this one closes. The privacy
                // window opens only when PlayerPrefs holds no ReadPrivacy key.
                MonoSingleton<ModuleManager>.Instance.windowManager.OpenWindow(WindowType.GameDataWindow);
                ProgressText.text = "100%";
                CloseMyself();
                //判断是否弹出隐私弹框
                if (!PlayerPrefs.HasKey("ReadPrivacy"))
                    MonoSingleton<ModuleManager>.Instance.windowManager.OpenWindow(WindowType.PrivacyWindow);
                SingletonMono<SceneMgr>.Instance.GotoStart();
            };
            //因为播放动画要花费2秒，所以播放动画时要加载
            MonoSingleton<ModuleManager>.Instance.timeManager.AddSchedule(() =>
            {
                // Started after a delay of 100 in the time manager's units, on the controller
                // singleton.
                SingletonMono<SplashWindowCtrl>.Instance.StartCoroutine(Load());
            }, 100);

            //上报“加载页展示”事件
            Dictionary<string, string> dic = new Dictionary<string, string>();
            dic.Add("source", "加载页");
            MonoSingleton<ModuleManager>.Instance.uploadEventManager.UploadEvent("home.show", dic);
        }


        private IEnumerator Load()
        {
            Text LoadingText = TransformHelper.FindChildByName(this.transform, "LoadingText").GetComponent<Text>();
            //显示文字
            string[] strs = new string[] { "加载中.", "加载中..", "加载中..." };

            int index = 0;
            // Loops with no exit, changing the caption every 0.1 seconds. Index 0, 1, 2, 3 picks
            // one, two, three and then one dot again.
            while (true)
            {
                LoadingText.text = strs[index % strs.Length];
                index++;
                yield return wait;
            }
        }

        
    
    }
}
