/*
 * Window descriptor for the multi-kill layer: the constructor sets its type, Tips scene layer,
 * non-resident flag and resource path, and every override only calls the base.
 */
using Framework;
using Game.View;
using Helper;
using UnityEngine;
using UnityEngine.UI;

public class DoubleKillWindow : BaseWindow
{
    public DoubleKillWindow()
    {
        selfType = WindowType.DoubleKillWindow;
        scenesType = ScenesType.Tips;
        resident = false;
        // Resource path of the window prefab; ItemDoubleKillCtrl also uses this window type's name
        // as the sprite folder for streak images.
        resName = "DoubleKillWindow/DoubleKillWindow";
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
    }

    protected override void OnRemoveListener()
    {
        base.OnRemoveListener();
    }

    protected override void RegisterUIEvent()
    {
        base.RegisterUIEvent();

    }
}
