/*
 * Chases the entity's ChaseTarget at the move speed loaded in Enter until the target is gone,
 * inactive or past a side-specific z limit. It then drops the target from both MainScene chase
 * lists and falls back to Move. Exit clears ChaseTarget, so every new chase needs a fresh target
 * set before entering.
 */
using UnityEngine;
public class AIChase : EntityFSM
{
    private float moveSpeed = 20f;
    public AIChase(Transform transform, PlayerFSM fsm)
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
        fsm.animationMgr.PlayRun();
        moveSpeed = fsm.playerBase.playerData.moveSpeed;
    }

    public override void Exit()
    {
        base.Exit();
        fsm.playerBase.ChaseTarget = null;
    }

    public override void RemoveListener()
    {
        base.RemoveListener();
    }
    public override void Update()
    {
        base.Update();
        if (fsm.playerBase.ChaseTarget == null)
        {
            fsm.ToNext(FSMState.Move);
            return;
        }
        transform.LookAt(fsm.playerBase.ChaseTarget);
        // MoveTowards never overshoots: at speed 20 and a 0.02 s frame the step is 0.4 units, or
        // less if the target is closer.
        transform.position = Vector3.MoveTowards(transform.position, fsm.playerBase.ChaseTarget.position, Time.deltaTime * moveSpeed);
        if ((fsm.playerBase.ChaseTarget.tag == "Enemy" && fsm.playerBase.ChaseTarget.position.z > 11) || (fsm.playerBase.ChaseTarget.tag == "Friend" && fsm.playerBase.ChaseTarget.position.z < 4) || !fsm.playerBase.ChaseTarget.gameObject.activeSelf)
        {
            // Both removal calls run whatever the target's tag, so it leaves the enemy and the
            // friend chase list alike.
            SingletonMono<MainScene>.Instance.RemoveEmemyChaseTarget(fsm.playerBase.ChaseTarget.GetComponent<PlayerBase>());
            SingletonMono<MainScene>.Instance.RemoveFriendChaseTarget(fsm.playerBase.ChaseTarget.GetComponent<PlayerBase>());
            fsm.playerBase.ChaseTarget = null;
            if (fsm.currentState != FSMState.Catch)
            {
                fsm.ToNext(FSMState.Move);
            }
        }
        SetPosAndRotation();
    }
}
