/*
 * Idle state for AI entities: plays idle, grounds the entity at y 0 and schedules its own switch
 * to Move. Before the match starts the wait is the start countdown plus one; afterwards it is a
 * random pause taken from the AI action settings.
 */
using UnityEngine;

public class AIIdle: EntityFSM
{
    public AIIdle(Transform transform, PlayerFSM fsm)
    {
        this.transform = transform;
        this.fsm = fsm;
    }
    public override void AddListener()
    {
        base.AddListener();
    }

    public override void Enter()
    {
        base.Enter();
        fsm.animationMgr.PlayIdle();
        transform.position = new Vector3(transform.position.x, 0, transform.position.z);
        if (!SingletonMono<StartTimeCtrl>.Instance.isStartTime)
        {
            // The delay is (time + 1) * 1000, e.g. time 3 gives 4000; the callback moves on only
            // if the entity is still Idle.
            MonoSingleton<ModuleManager>.Instance.timeManager.AddSchedule(() => {
                if(fsm.currentState == FSMState.Idle)
                {
                    fsm.ToNext(FSMState.Move);
                }
            }, (SingletonMono<StartTimeCtrl>.Instance.time + 1) * 1000);
        }
        else
        {
            // IdleMinTime 1.5 and IdleMaxTime 3 give the integer range 1500 to 2999; this callback
            // switches to Move from any state but Catch.
            MonoSingleton<ModuleManager>.Instance.timeManager.AddSchedule(() => {
                if (fsm.currentState != FSMState.Catch)
                {
                    fsm.ToNext(FSMState.Move);
                }
            }, Random.Range((int)(fsm.playerBase.AIAction.IdleMinTime * 1000), (int)(fsm.playerBase.AIAction.IdleMaxTime * 1000)));
        }



    }

    public override void Exit()
    {
        base.Exit();
    }

    public override void RemoveListener()
    {
        base.RemoveListener();
    }
    public override void Update()
    {
        base.Update();
        SetPosAndRotation();
    }
}
