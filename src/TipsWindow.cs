/*
 * Shows a short text tip that closes itself: Awake starts the TipsDisable animation on the BG
 * canvas group and schedules CloseMyself through timeManager with a 1000 delay. Callers set the
 * message with Init right after OpenWindow, as StartWindow does for its name-length warning.
 */
using UnityEngine;
using UnityEngine.UI;
using Game.View;
using Helper;

public class TipsWindow : BaseWindow
{
    public TipsWindow()
    {
        this.selfType = WindowType.TipsWindow;
        this.scenesType = ScenesType.Tips;
        this.resident = false;
        resName = "TipsWindow/TipsWindow";
    }

    public override void Update(float deltaTime)
    {
        base.Update(deltaTime);
    }

    protected override void Awake()
    {
        base.Awake();
        ModuleManager.Instance.animationManager.TipsDisable(TransformHelper.FindChildByName(transform, "BG").GetComponent<CanvasGroup>(), transform);
        ModuleManager.Instance.timeManager.AddSchedule(new TimeManager.TaskEvent(() => {
            CloseMyself();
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
    }

    /// <summary>
    /// Init only sets the ContentText text, so the close timer started in Awake runs no matter when
    /// Init is called.
    /// </summary>
    public void Init(string content)
    {
        TransformHelper.FindChildByName(transform, "ContentText").GetComponent<Text>().text = content;
    }
}
