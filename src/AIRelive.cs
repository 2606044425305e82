/*
 * Respawn state for AI entities: removes the entity from both MainScene chase lists, makes it
 * invincible with a following effect, resets its HP bar and hands off to Idle 100 later unless it
 * is in Catch. A second schedule ends the invincibility after InvincibleTime, whichever state is
 * current by then.
 */
using UnityEngine;

public class AIRelive : EntityFSM
{
    public AIRelive(Transform transform, PlayerFSM fsm)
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

        SingletonMono<MainScene>.Instance.RemoveFriendChaseTarget(fsm.playerBase);
        SingletonMono<MainScene>.Instance.RemoveEmemyChaseTarget(fsm.playerBase);

        fsm.playerBase.playerData.isInvincible = true;
        // The effect is spawned at Vector3.one * 10000 and given an EffectMoveCtrl that targets
        // this transform; a controller already on the effect is retargeted instead of added twice.
        GameObject eff = MonoSingleton<ModuleManager>.Instance.effectManager.CreateEffect("InvincibleEffect", Vector3.one * 10000, Quaternion.identity, transform.localScale, transform, fsm.playerBase.playerData.InvincibleTime);
        if (eff.GetComponent<EffectMoveCtrl>() == null)
        {
            eff.AddComponent<EffectMoveCtrl>().SetTarget(transform); 
        }
        else
        {
            eff.GetComponent<EffectMoveCtrl>().SetTarget(transform);
        }
        fsm.playerBase.hPCtrl.Init(transform, fsm.playerBase);
        MonoSingleton<ModuleManager>.Instance.timeManager.AddSchedule(() => {
            if (fsm.currentState != FSMState.Catch)
            {
                fsm.ToNext(FSMState.Idle);
            }
        }, 100);
        MonoSingleton<ModuleManager>.Instance.timeManager.AddSchedule(() => {
            fsm.playerBase.playerData.isInvincible = false;
        }, (int)(fsm.playerBase.playerData.InvincibleTime * 1000));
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
    }
}
