/*
 * State machine for one entity: FSMState names the states, and PlayerFSM maps each to an EntityFSM
 * instance and switches between them. Init registers either the AI set or the player set and
 * enters Idle. Update ticks only the current state, and only once the start time flag is set.
 */
using System.Collections.Generic;
using UnityEngine;

public enum FSMState
{
    /// <summary>
    /// Default enum value, so a fresh PlayerFSM has no state and its first ToNext skips Exit.
    /// </summary>
    None,
    Idle,
    Move,
    Catch,
    Dead,
    Relive,
    Vertigo,
    Wild,
    Chase
}
public class PlayerFSM : MonoBehaviour
{
    private Dictionary<FSMState, EntityFSM> playerState = new Dictionary<FSMState, EntityFSM>(); //存储所有状态
    public FSMState currentState;    //表示当前状态
    public AnimationMgr animationMgr { get; private set; }

    public PlayerBase playerBase { get; private set; }


    public void Init(PlayerBase playerBase, bool isAI = false)
    {
        this.playerBase = playerBase;
        if(animationMgr == null)
        {
            animationMgr = gameObject.AddComponent<AnimationMgr>();
        }
        // AI entities get Vertigo and Chase but no Wild; players get Wild but no Vertigo or Chase,
        // so ToNext must only be given states of the set chosen here, as the dictionary indexer
        // throws for an absent key.
        if (isAI)
        {
            playerState[FSMState.Idle] = new AIIdle(transform, this);
            playerState[FSMState.Move] = new AIMove(transform, this);
            playerState[FSMState.Catch] = new AICatch(transform, this);
            playerState[FSMState.Dead] = new AIDie(transform, this);
            playerState[FSMState.Relive] = new AIRelive(transform, this);
            playerState[FSMState.Vertigo] = new AIVertigo(transform, this);
            playerState[FSMState.Chase] = new AIChase(transform, this);
        }
        else
        {
            playerState[FSMState.Idle] = new PlayerIdle(transform, this);
            playerState[FSMState.Move] = new PlayerMove(transform, this);
            // Re-running Init overwrites these entries and reuses the AnimationMgr added on the
            // first call.
            playerState[FSMState.Catch] = new AICatch(transform, this); //角色与玩家共用
            playerState[FSMState.Dead] = new AIDie(transform, this);
            playerState[FSMState.Relive] = new PlayerRelive(transform, this);
            playerState[FSMState.Wild] = new PlayerWild(transform, this);
        }
        ToNext(FSMState.Idle);
    }
    private void Update()
    {
        if (!SingletonMono<StartTimeCtrl>.Instance.isStartTime)
        {
            return;
        }
        if (currentState != FSMState.None)
        {
            playerState[currentState].Update();
        }
    }
    public void ToNext(FSMState nextState)
    {
        if (currentState != FSMState.None)
        {
            playerState[currentState].Exit();
        }
        // Enter runs before currentState changes, so code inside Enter still sees the previous
        // state.
        playerState[nextState].Enter();     //进入到下一个状态   
        currentState = nextState;           //进去下一个状态
    }
}
