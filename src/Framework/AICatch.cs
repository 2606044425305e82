using UnityEngine;

/// <summary>
/// Held on a hook: the fighter rides along with the hook until PlayerBase.ResetFree lets go.
/// </summary>
public class AICatch : EntityFSM
{
    public AICatch(Transform transform, PlayerFSM fsm)
    {
        this.transform = transform;
        this.fsm = fsm;
    }

    public override void Enter()
    {
        base.Enter();
        fsm.animationMgr.PlayIdle();
    }

    public override void Update()
    {
        base.Update();
        if (fsm.playerBase.hook != null)
        {
            transform.position = fsm.playerBase.hook.position;
        }
    }
}
