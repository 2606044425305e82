/*
 * Wandering state for AI entities. On Enter it gathers every object tagged "Pos" plus the team id
 * as waypoints and loads its speeds from playerData. Each Update then turns smoothly toward the
 * current waypoint and walks to it, picking a new random one on arrival.
 */
using System.Collections.Generic;
using UnityEngine;

public class AIMove : EntityFSM
{
    private Quaternion quaternion;
    private int random;
    private float moveSpeed = 20f;
    private float rotateSpeed = 5f;
    private List<Transform> transforms = new List<Transform>();
    private Transform target;
    public AIMove(Transform transform, PlayerFSM fsm)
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
        moveSpeed = fsm.playerBase.playerData.moveSpeed;
        rotateSpeed = fsm.playerBase.playerData.rotateSpeed;
        fsm.animationMgr.PlayRun(); transforms.Clear();
        // teamId 2 gives the tag "Pos2"; Enter needs at least one such object for RandomTarget to
        // have a waypoint.
        GameObject[] targets = GameObject.FindGameObjectsWithTag("Pos" + fsm.playerBase.playerData.teamId);
        for(int i = 0; i < targets.Length; i++)
        {
            transforms.Add(targets[i].transform);
        }
        RandomTarget();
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

        // Within 2 units counts as arrived; the new pick may be the same waypoint again.
        if(Vector3.Distance(transform.position, target.position) < 2f)
        {
            RandomTarget();
        }
        
        quaternion = Quaternion.LookRotation(target.position - transform.position);

        transform.rotation = Quaternion.Slerp(transform.rotation, quaternion, Time.deltaTime * rotateSpeed);

        transform.position = Vector3.MoveTowards(transform.position, target.position, Time.deltaTime * moveSpeed);

        SetPosAndRotation();
    }

    private void RandomTarget()
    {
        // Random.Range with ints excludes the upper bound, so any index from 0 to Count - 1 can be
        // chosen.
        target = transforms[Random.Range(0, transforms.Count)];
    }
}
