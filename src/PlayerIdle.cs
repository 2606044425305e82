/*
 * Idle state for the player: grounds the entity at y 0, plays idle and hides HookLookAtCtrl. It
 * switches to Move as soon as the screen is held and the joystick reports input on either axis.
 */
using UnityEngine;

public class PlayerIdle : EntityFSM
{
    public PlayerIdle(Transform transform, PlayerFSM fsm)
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
        Print.Log("Idle-----");
        transform.position = new Vector3(transform.position.x, 0, transform.position.z);
        base.Enter();    
        fsm.animationMgr.PlayIdle();
        SingletonMono<HookLookAtCtrl>.Instance.Hide();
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
        // Both conditions are needed: holding without moving the stick keeps the player idle.
        if (Input.GetMouseButton(0))
        {
            //摇杆是否有移动
            if (CnControls.CnInputManager.GetAxis("Horizontal") != 0 || CnControls.CnInputManager.GetAxis("Vertical") != 0)
            {
                fsm.ToNext(FSMState.Move);
            }
        }
    }
}
