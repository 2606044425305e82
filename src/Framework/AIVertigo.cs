using UnityEngine;

/// <summary>
/// Stunned: the fighter stands still, then moves on after 2 s if nothing else took over.
/// </summary>
public class AIVertigo : EntityFSM
{
    private const int vertigoTime = 2000;

    public AIVertigo(Transform transform, PlayerFSM fsm)
    {
        this.transform = transform;
        this.fsm = fsm;
    }

    public override void Enter()
    {
        base.Enter();
        fsm.animationMgr.PlayIdle();
        MonoSingleton<ModuleManager>.Instance.timeManager.AddSchedule(() =>
        {
            if (fsm.currentState == FSMState.Vertigo)
            {
                fsm.ToNext(FSMState.Move);
            }
        }, vertigoTime);
    }
}
