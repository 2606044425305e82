/*
 * Respawn state for the player: removes it from the enemy chase list, re-enables its PlayerBase
 * component and collider, resets the HP bar, makes it invincible with a following effect and plays
 * the reborn sound. Idle follows 100 later whatever the current state is, and invincibility ends
 * after InvincibleTime.
 */
using UnityEngine;

public class PlayerRelive : EntityFSM
{
    public PlayerRelive(Transform transform, PlayerFSM fsm)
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
        SingletonMono<MainScene>.Instance.RemoveEmemyChaseTarget(fsm.playerBase);
        fsm.playerBase.playerData.isInvincible = true;
        fsm.playerBase.enabled = true;
        fsm.playerBase.myCollider.enabled = true;
        // Runs after the component and collider are re-enabled; Init reuses the bar's existing
        // recover effect.
        fsm.playerBase.hPCtrl.Init(transform, fsm.playerBase);
        MonoSingleton<ModuleManager>.Instance.timeManager.AddSchedule(() => {
            fsm.ToNext(FSMState.Idle);
        }, 100);
        GameObject eff = MonoSingleton<ModuleManager>.Instance.effectManager.CreateEffect("InvincibleEffect", Vector3.one * 10000, Quaternion.identity, transform.localScale, transform, fsm.playerBase.playerData.InvincibleTime);
        if (eff.GetComponent<EffectMoveCtrl>() == null)
        {
            eff.AddComponent<EffectMoveCtrl>().SetTarget(transform); 
        }
        else
        {
            eff.GetComponent<EffectMoveCtrl>().SetTarget(transform);
        }
        MonoSingleton<ModuleManager>.Instance.timeManager.AddSchedule(()=> {
            fsm.playerBase.playerData.isInvincible = false;
        },(int)(fsm.playerBase.playerData.InvincibleTime * 1000));
        MonoSingleton<ModuleManager>.Instance.audioManger.PlayRebornAudio();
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
