using UnityEngine;

/// <summary>
/// Dead: the fighter stands idle; MainScene hides it until it respawns.
/// </summary>
public class AIDie : EntityFSM
{
    public AIDie(Transform transform, PlayerFSM fsm)
    {
        this.transform = transform;
        this.fsm = fsm;
    }

    public override void Enter()
    {
        base.Enter();
        fsm.animationMgr.PlayIdle();
    }
}
