/*
 * Runs an AI player's attack loop: Start schedules CanAttack after a random delay between the
 * AIAction attack times set in PlayerBase.Init. Each call reschedules itself before deciding
 * whether to throw, so the loop keeps running even when a throw is skipped. A throw goes either
 * straight ahead or at a random angle toward the opposing side, and the FSM is then sent to Idle.
 */
using UnityEngine;
using DG.Tweening;
using Helper;

public class AICtrl : PlayerBase
{
    private void Start()
    {
        playerFSM.Init(this,true);
        Invoke("CanAttack", UnityEngine.Random.Range(AIAction.AttackMinTime, AIAction.AttackMaxTime));
    }
   
    private void CanAttack()
    {
        Invoke("CanAttack", UnityEngine.Random.Range(AIAction.AttackMinTime, AIAction.AttackMaxTime));
        if(SingletonMono<StartTimeCtrl>.Instance.isStartTime== false)
        {
            return;
        }
        if (playerData.isAtOpposite == true) return;
        //有hook
        if (hookGo != null && hookGo.activeSelf == true) return;
        //状态不对
        if (playerFSM.currentState == FSMState.Vertigo || playerFSM.currentState == FSMState.Catch || playerFSM.currentState == FSMState.Idle || playerFSM.currentState == FSMState.Dead) return;

        if(ChaseTarget!=null)
        {
            // AttackToward falls by 0.05 per AI level from 0.85, so a level 3 AI shoots straight
            // about 70% of the time.
            if (UnityEngine.Random.Range(0, 1.0f) <= AIAction.AttackToward)
            {
                //直射
                Attack(Quaternion.LookRotation(transform.forward));
                playerFSM.ToNext(FSMState.Idle);
            }
            else
            {
                Attack();
            }
        }
        else
        {
            //其他
            Attack();
        }

    }
    //攻击
    private void Attack()
    {

        if(playerData.teamId==StaticConstVariable.enemyTeamId)
        {
            // These are world rotations around Y, not offsets from the AI's facing; enemy-team
            // players aim 160 to 199 degrees and others -20 to 19, since the integer Random.Range
            // excludes its maximum.
            Attack(Quaternion.AngleAxis(UnityEngine.Random.Range(160, 200), Vector3.up));
        }
        else
        {
            Attack(Quaternion.AngleAxis(UnityEngine.Random.Range(-20, 20), Vector3.up));
        }
      
        playerFSM.ToNext(FSMState.Idle);
       
    }
    public override void ResetFree()
    {
        base.ResetFree();
    }

    public override void Dead(PlayerBase enemy)
    {
        base.Dead(enemy);
        SingletonMono<MainScene>.Instance.PlayerDie(playerData.playerId,true);
    }

    public override void AddKillEnemy()
    {
        base.AddKillEnemy();
    }

}
