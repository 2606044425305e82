/*
 * Drives the local player: spawns the aiming object, fires the hook when the mouse button is
 * released, and adds audio and UI reactions on top of the PlayerBase combat calls. The Wild buff
 * raises speed and regeneration for playerData.wildTime seconds, then a scheduled callback
 * restores them from the StaticConstVariable.playerData template. Each scheduled ID is kept in
 * delayEventIdList so Dead can cancel pending restores. The GameWindow reference is fetched in
 * Start, so Dead, AddDoubleKill and DeleteDoubleKill need Start to have run.
 */
using System.Collections.Generic;
using UnityEngine;

public class PlayerCtrl : PlayerBase
{
    [SerializeField]
    private List<int> delayEventIdList = new List<int>();

    /// <summary>
    /// Kill streak at which the Wild button appears, compared against playerData.doubleKill.
    /// </summary>
    private const float doubleKillCount = 5f;
    private GameWindow GameWindow;
    void Start()
    {
        var hookAim = Instantiate(MonoSingleton<ModuleManager>.Instance.resManager.Load3DGameObject("HookAim"), transform.position, Quaternion.identity);
        hookAim.AddComponent<HookLookAtCtrl>().Init(transform);
        playerFSM.Init(this, false);
        // PlayerData defaults to the enemy team.
        playerData.teamId = StaticConstVariable.friendTeamId;
        GameWindow = (GameWindow)MonoSingleton<ModuleManager>.Instance.windowManager.GetWindow(WindowType.GameWindow);
    }

    public override void Update()
    {
        base.Update();
        // Input is ignored until StartTimeCtrl reports the match has started.
        if (!SingletonMono<StartTimeCtrl>.Instance.isStartTime)
        {
            return;
        }
        
        // Only one hook at a time: no new throw while the previous hook object is active.
        if (hookGo != null && hookGo.activeSelf == true)
        { 
            return; 
        }

        // No attacks once the player is beyond z 11.
        if(transform.position.z>11)
        {
            return;
        }

        if (Input.GetMouseButtonUp(0))
        {
            // The throw direction is the current rotation of the HookLookAtCtrl aim object spawned
            // in Start.
            Attack(SingletonMono<HookLookAtCtrl>.Instance.transform.rotation);
            Print.Log("AttackAfter");
        }
    }

    public override void Attack(Quaternion rotation)
    {
        MonoSingleton<ModuleManager>.Instance.audioManger.PlayChainAudio();
        base.Attack(rotation);
    }

    public override void Dead(PlayerBase enemy)
    {
        base.Dead(enemy);
        playerData.isWild = false;
        var reliveWindow = (ReliveWindow)MonoSingleton<ModuleManager>.Instance.windowManager.OpenWindow(WindowType.ReliveWindow);
        reliveWindow.Init(enemy.playerData.playerName, playerData.playerId);
        SingletonMono<MainScene>.Instance.playerKnife.ResetSpeed();
        GameWindow.HideWildeBtn();
        playerData.doubleKill = 0;
        currentDeleteKillEnemyTime = 0;
        // Cancels a pending Wild-buff restore so it cannot fire after death.
        ClearAllDelayEvent();
    }

    public override void StarWild()
    {
        base.StarWild();
        playerData.isWild = true;
        playerFSM.ToNext(FSMState.Wild);
    }

    public override void AddWildBuff()
    {
        base.AddWildBuff();
        // Adds half again, so a moveSpeed of 10 becomes 15; knife speed gains a fifth and resumeHp
        // grows from 0.02 to 0.03.
        playerData.moveSpeed += playerData.moveSpeed * 0.5f;
        SingletonMono<MainScene>.Instance.playerKnife.speed += SingletonMono<MainScene>.Instance.playerKnife.speed * 0.2f;
        playerData.resumeHp *= 1.5f;
        var runEffect = MonoSingleton<ModuleManager>.Instance.effectManager.CreateEffect("RunEffect", transform.position, Quaternion.identity, transform.localScale, transform, 10f);
        var runEffectCtrl = runEffect.GetComponent<RunEffectCtrl>();
        runEffectCtrl.SetTarget(transform, 0);
        // The delay is in milliseconds, so a wildTime of 10 gives 10000; the callback resets
        // values from the loaded template rather than undoing the multipliers.
        var id=MonoSingleton<ModuleManager>.Instance.timeManager.AddSchedule(()=>{
            playerData.moveSpeed = StaticConstVariable.playerData.moveSpeed;
            playerData.resumeHp = StaticConstVariable.playerData.resumeHp;
            SingletonMono<MainScene>.Instance.playerKnife.ResetSpeed();
            playerData.isWild = false; 
        }, (long)(playerData.wildTime*1000));
        AddDelayEvent(id);
    }
    public override void AddKillEnemy()
    {
        base.AddKillEnemy();
    }

    public override void AddDoubleKill()
    {
        base.AddDoubleKill();
        hPCtrl.ShowDoubleKill();
        if (playerData.doubleKill >= doubleKillCount)
        {
            GameWindow.ShowWildBtn();
        }
    }

    public override void Demage(float atk, PlayerBase enemy, Vector3 postion)
    {
        base.Demage(atk, enemy, postion);
        MonoSingleton<ModuleManager>.Instance.audioManger.PlayHitAudio();
    }

    public override void Upgrade()
    {
        base.Upgrade();
        MonoSingleton<ModuleManager>.Instance.audioManger.PlayLeveupAudio();
    }

    public override void DeleteDoubleKill()
    {
        base.DeleteDoubleKill();
        // Hides the Wild button only when the streak is exactly 2 after the base decrement.
        if (playerData.doubleKill==2)
        {
            GameWindow.HideWildeBtn();
        }
        hPCtrl.ShowDoubleKill();
    }
    
    public void AddDelayEvent(int evientId)
    {
        delayEventIdList.Add(evientId);
    }

    void ClearAllDelayEvent()
    {
        for(int i=0;i<delayEventIdList.Count;i++)
        {
            MonoSingleton<ModuleManager>.Instance.timeManager.Remove(delayEventIdList[i]);
        }

        delayEventIdList.Clear();
    }
}
