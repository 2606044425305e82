/*
 * Shop window that lets the player spin the store's display model by dragging sideways with the
 * left mouse button. OnEnable activates the store scene and finds the tagged ModelPos anchor that
 * Update rotates, so Update depends on OnEnable having filled modelPos. OnDisable deactivates the
 * store scene again. The back button closes the window and then calls the scene manager's
 * CreateSenceInShop.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.AI;
using UnityEngine.UI;
using static UnityEngine.Application;

namespace Game.View
{
    public class ShopWindow : BaseWindow
    {
        private float speed = 360;
        private Transform modelPos;
        private float mouseX;
        /// <summary>
        /// Seconds the left button has been held during the current press.
        /// </summary>
        private float time;
        private GameObject ModelCamera;
        public ShopWindow()
        {
            this.selfType = WindowType.ShopWindow;
            this.scenesType = ScenesType.None;
            this.resident = true;
            this.resName = "ShopWindow/ShopWindow";
        }

        /// <summary>
        /// 每一帧执行
        /// </summary>
        /// <param name="deltaTime"></param>
        public override void Update(float deltaTime)
        {
            base.Update(deltaTime);
            // Releasing the button resets the hold timer wherever the release happens.
            if (Input.GetMouseButtonUp(0))
                time = 0;
            // Only presses in the upper part of the screen rotate the model. On a 1920-pixel-tall
            // screen, anything below about 1145 pixels returns here, after the release reset above
            // has already run.
            if (Input.mousePosition.y < Screen.height * 0.5963542f) return;
            // While the Hook tab is selected in the bar, dragging does nothing.
            if (SingletonMono<SelectedButtonBar>.Instance.storeItem == StoreSelcetItem.Hook) return;
            mouseX = Input.GetAxis("Mouse X");
            
            // A press must be held for 0.2 seconds before rotation starts, so a quick tap on a
            // model does not nudge it.
            if (Input.GetMouseButton(0))
            {
                time += Time.deltaTime;
                // Once the hold reaches 0.2 s, each frame turns the anchor about the vertical axis
                // by deltaTime × speed × −mouseX degrees. For example, 0.016 × 360 × −0.5 gives
                // −2.88.
                if (time >= 0.2f)
                    modelPos.transform.Rotate(Vector3.up * Time.deltaTime * speed * -mouseX);
            }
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
            SingletonMono<StoreScene>.Instance.ActiveFalse();
        }

        protected override void OnEnable()
        {
            base.OnEnable();
            SingletonMono<StoreScene>.Instance.Active();
            // The anchor is looked up again on every enable. FindGameObjectWithTag only finds
            // active objects, and if it finds none, the .transform access here throws.
            modelPos = GameObject.FindGameObjectWithTag("ModelPos").transform;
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
                        //返回大厅按钮监听事件
                        buttonList[i].onClick.AddListener(() =>
                        {
                            MonoSingleton<ModuleManager>.Instance.windowManager.CloseWindow(this.selfType);
                            MonoSingleton<ModuleManager>.Instance.sceneMgr.CreateSenceInShop();
                        });
                        break;
                }
            }
        }
    }
}
