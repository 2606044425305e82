using Helper;
using UnityEngine;
using UnityEngine.UI;

namespace Game.View
{
    /// <summary>
    /// A window: a prefab instance under the UI root driven by WindowManager. Built once per open
    /// unless resident; then Awake, RegisterUIEvent, OnEnable and OnAddListener run in that order.
    /// </summary>
    public class BaseWindow
    {
        public WindowType selfType;
        public ScenesType scenesType;
        /// <summary>
        /// A resident window is only hidden when closed and shown again on the next open.
        /// </summary>
        public bool resident;
        /// <summary>
        /// Prefab path under Resources/UI.
        /// </summary>
        public string resName;
        public Transform transform;
        public Button[] buttonList;

        internal void Create(Transform parent)
        {
            GameObject go = Object.Instantiate(MonoSingleton<ModuleManager>.Instance.resManager.LoadWindow(resName));
            transform = go.transform;
            transform.SetParent(parent, false);
            buttonList = transform.GetComponentsInChildren<Button>(true);
            Awake();
            RegisterUIEvent();
            Open();
        }

        internal void Open()
        {
            transform.gameObject.SetActive(true);
            OnEnable();
            OnAddListener();
        }

        internal void Close()
        {
            OnDisable();
            OnRemoveListener();
            transform.gameObject.SetActive(false);
            if (!resident)
            {
                Object.Destroy(transform.gameObject);
            }
        }

        public virtual void Update(float deltaTime)
        {
        }

        protected virtual void Awake()
        {
        }

        /// <summary>
        /// Wires every button, inactive ones included, to OnClick with the button's name.
        /// </summary>
        protected virtual void RegisterUIEvent()
        {
            foreach (Button button in buttonList)
            {
                string name = button.name;
                button.onClick.AddListener(() => OnClick(name));
            }
        }

        protected virtual void OnAddListener()
        {
        }

        protected virtual void OnRemoveListener()
        {
        }

        protected virtual void OnEnable()
        {
        }

        protected virtual void OnDisable()
        {
        }

        protected virtual void OnClick(string btnName)
        {
        }

        public void CloseMyself()
        {
            MonoSingleton<ModuleManager>.Instance.windowManager.CloseWindow(selfType);
        }

        protected T GetControl<T>(string name) where T : Component
        {
            return TransformHelper.FindChildByName(transform, name).GetComponent<T>();
        }
    }
}
