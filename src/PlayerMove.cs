/*
 * Joystick-driven movement state for the player. While the screen is held and the stick is off
 * centre, it turns toward the stick direction and walks forward. Releasing the screen or centring
 * the stick returns to Idle and zeroes the Rigidbody velocity. HookLookAtCtrl is shown on Enter.
 */
using UnityEngine;
public class PlayerMove : EntityFSM
{
    private Vector2 dicrction;
    private Rigidbody myRigidbody;
    private float moveSpeed = 20f;
    private float rotateSpeed = 5f;
    public PlayerMove(Transform transform, PlayerFSM fsm)
    {
        this.transform = transform;
        this.fsm = fsm;
        this.myRigidbody = transform.GetComponent<Rigidbody>();
    }

    public override void AddListener()
    {
        base.AddListener();
    }

    public override void Enter() 
    {
        base.Enter();
        moveSpeed = fsm.playerBase.playerData.moveSpeed;
        rotateSpeed = fsm.playerBase.playerData.rotateSpeed;
        fsm.animationMgr.PlayRun();
        SingletonMono<HookLookAtCtrl>.Instance.Show();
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
        // Re-read every frame, so speed changes made while moving take effect at once.
        moveSpeed = fsm.playerBase.playerData.moveSpeed;
        if (Input.GetMouseButton(0))
        {
            //摇杆是否有移动
            if (CnControls.CnInputManager.GetAxis("Horizontal") != 0 || CnControls.CnInputManager.GetAxis("Vertical") != 0)
            {
                dicrction = new Vector2(CnControls.CnInputManager.GetAxis("Horizontal"), CnControls.CnInputManager.GetAxis("Vertical"));
                Move(dicrction);
            }
        }
        else if(Input.GetMouseButtonUp(0))
        {
            fsm.ToNext(FSMState.Idle);
            myRigidbody.velocity = Vector3.zero;
        }

        if (CnControls.CnInputManager.GetAxis("Horizontal") == 0 && CnControls.CnInputManager.GetAxis("Vertical") == 0)
        {
            fsm.ToNext(FSMState.Idle);
            myRigidbody.velocity = Vector3.zero;
        }

        SetPosAndRotation();
    }

    public virtual void Move(Vector2 move)
    {
        float x = move.x;
        float y = move.y;
        // With x at 0 the float division gives infinity rather than throwing, and the first branch
        // is skipped.
        float xu = 1 / x;
        if (x > 1 || x < -1)
        {
              x *= Mathf.Abs(xu);
              y = y * Mathf.Abs(xu);
        }
        // Brings the larger component down to 1 and scales the other alike: (2, 1) becomes (1,
        // 0.5).
        if (y > 1 || y < -1)
        {
            xu = 1 / y;
            x *= Mathf.Abs(xu);
            y = y * Mathf.Abs(xu);
        }
        move = new Vector2(x, y);

        // Atan2(x, y) measures from +z toward +x: stick (1, 0) gives 90 degrees and (0, 1) gives
        // 0.
        float targetAngle = Mathf.Atan2(move.x, move.y) * Mathf.Rad2Deg;
        float angle = Mathf.LerpAngle(transform.eulerAngles.y, targetAngle, Time.deltaTime * 10);
        transform.eulerAngles = new Vector3(0, angle, 0);

        // Translation is along the new local forward, so the speed is moveSpeed whatever the
        // stick's magnitude.
        transform.Translate(Vector3.forward * moveSpeed * Time.deltaTime);
    }
}
