/*
 * Leap attack for the player: the entity arcs toward the fixed point (10, 0, 40) for about one
 * second, then lands, stuns and damages every enemy and returns to Idle. During the leap its
 * collider is off, it is invincible, unparented and out of the enemy chase list; Exit restores
 * these 1000 after leaving. The camera speed-up at 0.7 s and the landing shake tie in with
 * CameraMove.
 */
using UnityEngine;

public class PlayerWild : EntityFSM
{
    private Vector3 targetPos;
    private float moveSpeed = 20f;
    private float rotateSpeed = 5f;
    private float height = 3;
    private float time;
    private bool isCameraAddSpeed;
    
    public PlayerWild(Transform transform, PlayerFSM fsm)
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
        fsm.playerBase.myCollider.enabled = false;
        targetPos = new Vector3(10, 0 ,40);
        // Reset on every Enter so each leap starts its timeline and camera speed-up afresh.
        time = 0;
        isCameraAddSpeed = false;
        // Speed equals the distance, so the full trip would take one second; forward travel stops
        // after 0.8 s, so about 80% of it is covered, e.g. 40 of 50 units.
        moveSpeed = Vector3.Distance(transform.position, targetPos);
        rotateSpeed = fsm.playerBase.playerData.rotateSpeed;
        transform.LookAt(targetPos);
        fsm.playerBase.playerData.isInvincible = true;
        fsm.transform.SetParent(null);
        SingletonMono<MainScene>.Instance.RemoveEmemyChaseTarget(fsm.playerBase);
        MonoSingleton<ModuleManager>.Instance.audioManger.PlayRage_jumpAudio();
    }

    public override void Exit()
    {
        base.Exit();
        MonoSingleton<ModuleManager>.Instance.timeManager.AddSchedule(() => {
            fsm.playerBase.enabled = true;
            fsm.playerBase.myCollider.enabled = true;
            SingletonMono<MainScene>.Instance.AddEmemyChaseTarget(fsm.playerBase);
            fsm.playerBase.playerData.isInvincible = false;
        }, 1000);
    }

    public override void RemoveListener()
    {
        base.RemoveListener();
    }
    public override void Update()
    {
        base.Update();
        time += Time.deltaTime;
        if(time >=0.7f && !isCameraAddSpeed)
        {
            isCameraAddSpeed = true;
            SingletonMono<CameraMove>.Instance.AddSpeed();
        }
        if (time <= 0.8f)
        {
            transform.Translate(Vector3.forward * Time.deltaTime * moveSpeed);
        }
        // GetZhixian gives 1 at time 0, 0 at 0.5 and -1 at 1, so the entity rises during the first
        // half and sinks during the second.
        transform.Translate(Vector3.up * GetZhixian(time) * height);
        if(time >= 1)
        {
            fsm.playerBase.hookGo.gameObject.SetActive(false);
            transform.position = new Vector3(transform.position.x,0, transform.position.z);
            SingletonMono<CameraMove>.Instance.CameraShake();
            fsm.playerBase.AddWildBuff();
            // The switch triggers Exit, which starts the 1000 countdown to restore the collider
            // and invincibility; the rest of this block still runs in this frame.
            fsm.ToNext(FSMState.Idle);
            MonoSingleton<ModuleManager>.Instance.effectManager.CreateEffect("HitGroundEffect1", transform.position, Quaternion.identity, transform.localScale,null,1f);
            MonoSingleton<ModuleManager>.Instance.effectManager.CreateEffect("HitGroundEffect2", transform.position, Quaternion.identity, transform.localScale, null, 1f);
            MonoSingleton<ModuleManager>.Instance.audioManger.PlayExplosionAudio();
            foreach (PlayerBase playerBase in SingletonMono<MainScene>.Instance.GetAllEnemys())
            {
                // Each enemy's FSM must have Vertigo registered, as the AI set does.
                playerBase.playerFSM.ToNext(FSMState.Vertigo);
                playerBase.Demage(fsm.playerBase.playerData.atk, fsm.playerBase, playerBase.transform.position);
            }
            fsm.playerBase.ResetAfterDemage();
        }
    }

    float GetZhixian(float x)
    {
        return -2 * x + 1;
    }
}
