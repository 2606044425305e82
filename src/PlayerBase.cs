/*
 * Holds a player's stats and the behaviour shared by human and AI players. Init resets stats from
 * StaticConstVariable, creates the HP bar and derives AIAction from the AI level; Attack fires one
 * reusable hook object. Demage, BeCatach and ResetFree cover being hit, captured and released, and
 * ResetFree also switches team and chase lists when a player lands on the other half. Dead pays
 * experience and HP to everyone in attackPlayers, and the experience setter turns every 2 points
 * into an Upgrade. Update calls hPCtrl, so Init must run first.
 */
using System.Collections.Generic;
using UnityEngine;
using Helper;
using System;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using DG.Tweening;
public class PlayerBase : MonoBehaviour
{

    public GameObject hookGo;//大钩子
    
    public Transform hook { get; private set; } //小钩子
    private int experience;

    //经验升级
    public int Exeperience { get { return experience; } set {experience = value;
            // One upgrade per set is enough: experience stays below 2 and Dead adds 1 or 2, so it
            // reaches at most 3; for example 1 + 2 = 3 upgrades once and keeps 1.
            if (experience >= 2)
            {
                Upgrade();
                experience -= 2;
            }
            }
    }

    public PlayerData playerData = new PlayerData();//属性
    public HPCtrl hPCtrl;

    public PlayerFSM playerFSM;

    /// <summary>
    /// Every player that damaged this one since its last death, without duplicates; Dead rewards
    /// them and clears the list.
    /// </summary>
    public List<PlayerBase> attackPlayers = new List<PlayerBase>();

    public Transform ChaseTarget;

    public AIAction AIAction;

   /// <summary>
   /// Seconds since the last double kill or decay step; Update lowers doubleKill each time this
   /// reaches 5.
   /// </summary>
   [SerializeField]protected float currentDeleteKillEnemyTime;



    public Collider myCollider;
    public Material[] materials;


    public Color demageColor = Color.white;
    public Color oldColor = Color.black;

    private Color targetColor;
    /// <summary>
    /// Damage carried across hits; each full 100 triggers one HP chunk effect in Demage.
    /// </summary>
    private float currentDecreaseHp;
    /// <summary>
    /// Bounds of the hit squash; Demage overwrites them from the current scale when a squash
    /// starts.
    /// </summary>
    private float minScale=0.9f;
    private float maxScale=1f;
    /// <summary>
    /// Scale change per second; its sign flips at each end of the squash, so it is positive again
    /// when the next hit starts.
    /// </summary>
    private float demageSpeed = 7;

    public bool isDemage;
    private void Awake()
    {
        playerFSM = gameObject.AddComponent<PlayerFSM>();
        myCollider = GetComponent<Collider>();
        // Renderer.materials gives this renderer its own material instances, so emission flashes
        // only affect this player.
        materials = GetComponentInChildren<SkinnedMeshRenderer>().materials;
        // The collider stays off until the scheduled callback enables it, so a freshly spawned
        // player cannot be hooked at once.
        myCollider.enabled = false;
        ModuleManager.Instance.timeManager.AddSchedule(() => { myCollider.enabled = true; }, 1000);
    }
    private void Start()
    {
    }

    public void ResetData()
    {
        playerData.doubleKill= StaticConstVariable.playerData.doubleKill;
        playerData.level = StaticConstVariable.playerData.level;
        playerData.maxHP = StaticConstVariable.playerData.maxHP;
        playerData.hp = StaticConstVariable.playerData.hp;
        playerData.upgradeHp = StaticConstVariable.playerData.upgradeHp;
        playerData.atk = StaticConstVariable.playerData.atk;
        playerData.upgradeAtk = StaticConstVariable.playerData.upgradeAtk;
        playerData.localScale = StaticConstVariable.playerData.localScale;
        playerData.upgradeLocalScale = StaticConstVariable.playerData.upgradeLocalScale;
        playerData.moveSpeed = StaticConstVariable.playerData.moveSpeed;
        playerData.rotateSpeed = StaticConstVariable.playerData.rotateSpeed;
        playerData.resumeHp = StaticConstVariable.playerData.resumeHp;
        playerData.isAtOpposite = false;
        ChaseTarget = null;
        isDemage = false;
        if (hookGo != null)
        {
            hookGo.GetComponent<HookCtrl>().ResetData();
        }
        transform.localScale = Vector3.one * playerData.localScale;
        targetColor = oldColor;
        for(int i=0;i< materials.Length;i++)
        {
            materials[i].EnableKeyword("_EMISSION");
            materials[i].SetColor("_EmissionColor", oldColor);
        }
    }
    public void Init(int teamId, int playerId, PlayerName playerName,int hookId,int aiActionLevel)
    {
        ResetData();
        playerData.teamId = teamId;
        playerData.playerId = playerId;
        playerData.playerName = playerName.Name;
        playerData.picId = playerName.Id;
        playerData.hookId = hookId;
        GameObject hp;
        if (teamId == StaticConstVariable.enemyTeamId)
        {
            hp = Instantiate(ModuleManager.Instance.resManager.LoadUIPlayerHP("EnemyHp"));
        }
        else
        {
            hp = Instantiate(ModuleManager.Instance.resManager.LoadUIPlayerHP("FriendHP"));
        }
        hPCtrl = hp.AddComponent<HPCtrl>();
        hPCtrl.Init(transform, this);

        GameObject respawnEffect = ModuleManager.Instance.effectManager.CreateEffect("RespawnEffect", transform.position, Quaternion.AngleAxis(90, Vector3.right), transform.localScale, null, 5);
        respawnEffect.AddComponent<EffectMoveCtrl>().SetTarget(transform);
        // Higher AI levels idle longer, attack less often and shoot straight less; at level 2
        // IdleMaxTime is 0.9, the attack delay is 2.0 to 4.2 seconds and AttackToward is 0.75.
        AIAction = new AIAction
        {
            Level = aiActionLevel,
            IdleMinTime = 0.3f,
            IdleMaxTime = 0.8f + 0.05f * aiActionLevel,
            AttackMinTime = 1.0f + 0.5f * aiActionLevel,
            AttackMaxTime = 3 + 0.6f * aiActionLevel,
            AttackToward = 0.85f - 0.05f * aiActionLevel
        };

    }
    public virtual void Attack(Quaternion rotation)
    {
        // Only the first throw loads the prefab, named "Hook" plus hookId (for example "Hook3");
        // later throws re-Init and reactivate the same object.
        if (hookGo == null)
        {
          
            GameObject prefab = ModuleManager.Instance.resManager.LoadHook("Hook" + playerData.hookId);
            hookGo = Instantiate(prefab);
            hookGo.AddComponent<HookCtrl>().Init(this.gameObject,  rotation, transform.position);
            hookGo.GetComponent<HookCtrl>().ResetData();
            hookGo.gameObject.SetActive(true);
        }
        else
        {
            hookGo.GetComponent<HookCtrl>().Init(this.gameObject,  rotation, transform.position);
            hookGo.gameObject.SetActive(true);
        }
    }

    public virtual void Demage(float atk, PlayerBase enemy, Vector3 postion)
    {

        if (playerData.isInvincible) return;
        if (enemy.gameObject.tag == gameObject.tag) return;
        if (playerData.hp <= 0) return;
        ModuleManager.Instance.effectManager.CreateEffect("DemageEffect", transform.position+Vector3.up, Quaternion.identity, Vector3.one*2, null, 1);
        // currentHp is taken before the loop and written after it, so the net HP loss is exactly
        // atk; the loop's 100-point steps only change the HP shown in between and spawn one red or
        // blue chunk effect per full 100. For example, two hits of 50 give no effect on the first
        // and one on the second.
        currentDecreaseHp += atk;
        float currentHp = playerData.hp - atk;
        while (currentDecreaseHp>=100)
        {
            currentDecreaseHp -= 100;
            playerData.hp -= 100;
            hPCtrl.ShowHp();
            if(this.gameObject.tag=="Enemy")
            {
                ModuleManager.Instance.effectManager.CreateEffect("DecreaseHp_red_Effect", hPCtrl.GetCurrentHpPos()+Vector3.up, Quaternion.identity, Vector3.one*2, null, 3);
            }
            else
            {
                ModuleManager.Instance.effectManager.CreateEffect("DecreaseHp_blue_Effect", hPCtrl.GetCurrentHpPos() + Vector3.up, Quaternion.identity, Vector3.one * 2, null, 3);
            }
        }
        // Bounds are captured only when no squash is running, so hits during a squash do not
        // shrink the base scale; at scale 1 the squash runs from 1 down to 0.7.
        if(isDemage==false)
        {
            maxScale = transform.localScale.y;
            minScale = transform.localScale.y * 0.7f;
        }
        isDemage = true;
        playerData.hp = currentHp;
        hPCtrl.ShowHp();
        if (attackPlayers.Contains(enemy) == false)
        {
            attackPlayers.Add(enemy);
        }
        // The attacker was added to attackPlayers above, so Dead can reward it as the killer.
        if (playerData.hp <= 0)
        {
            Dead(enemy);
        }
    }

    void DemageAnimation()
    {
        if(isDemage)
        {
            // Height shrinks while width and depth grow at the same rate, and the emission blends
            // toward demageColor.
            transform.localScale += Vector3.up * -demageSpeed * Time.deltaTime;
            transform.localScale += Vector3.right * demageSpeed * Time.deltaTime;
            transform.localScale += Vector3.forward * demageSpeed * Time.deltaTime;
            targetColor = Color.Lerp(targetColor, demageColor, Time.deltaTime * 10);
            for (int i = 0; i < materials.Length; i++)
            {
                materials[i].EnableKeyword("_EMISSION");
                materials[i].SetColor("_EmissionColor", targetColor);
            }

            // At full height the cycle ends and ResetAfterDemage restores a uniform scale; at
            // minimum height the direction reverses and y is clamped so it does not undershoot.
            if (transform.localScale.y >= maxScale)
            {
                demageSpeed = -demageSpeed;
                ResetAfterDemage();
            }
            else if (transform.localScale.y <= minScale)
            {
                demageSpeed = -demageSpeed;
                transform.localScale = new Vector3(transform.localScale.x, minScale, transform.localScale.z);
                targetColor = oldColor;
            }
        }
    }
    public void ResetAfterDemage()
    {
        isDemage = false;
        transform.localScale = new Vector3(maxScale, maxScale, maxScale);
        for (int i = 0; i < materials.Length; i++)
        {
            materials[i].EnableKeyword("_EMISSION");
            materials[i].SetColor("_EmissionColor", oldColor);
        }
    }
    public virtual void ResetFree()
    {
        myCollider.enabled = true;
        enabled = true;
        hook = null;
        transform.SetParent(null);
        // The FSM returns to Move after a scheduled delay of 100 to 299, since the integer
        // Random.Range excludes its maximum.
        ModuleManager.Instance.timeManager.AddSchedule(() => { playerFSM.ToNext(FSMState.Move); }, UnityEngine.Random.Range(100, 300));

        // z above 11 counts as the enemy half: a player released there takes the enemy team id,
        // and a Friend-tagged one becomes an enemy chase target marked isAtOpposite until a
        // teammate's hook pulls it back. The else branch mirrors this for the friendly half.
        if (transform.position.z > 11)
        {
            playerData.teamId = StaticConstVariable.enemyTeamId;
            if (transform.tag == "Friend")
            {
                SingletonMono<MainScene>.Instance.AddEmemyChaseTarget(this);
                playerData.isAtOpposite = true;
            }
        }
        else
        {
            playerData.teamId = StaticConstVariable.friendTeamId;
            if (transform.tag == "Enemy")
            {
                SingletonMono<MainScene>.Instance.AddFriendChaseTarget(this);
                playerData.isAtOpposite = true;
            }
        }
       
    }

    public virtual void Dead(PlayerBase enemy)
    {
        ChaseTarget = null;
        playerFSM.ToNext(FSMState.Dead);
        ModuleManager.Instance.effectManager.CreateEffect("DeathEffect", transform.position, Quaternion.identity, transform.localScale, transform, 2);
        SingletonMono<MainScene>.Instance.RemoveFriendChaseTarget(this);
        SingletonMono<MainScene>.Instance.RemoveEmemyChaseTarget(this);
        List<PlayerBase> helps = new List<PlayerBase>();
        // The killer gets 2 experience, 100 HP and a double kill; each other attacker gets 1
        // experience and 50 HP and is listed as a helper; every attacker counts a kill.
        foreach (PlayerBase player in attackPlayers)
        {
            if (player == enemy)
            {
                player.Exeperience += 2;
                player.AddHp(100);
                player.AddKillEnemy();
                player.AddDoubleKill();
            }
            else
            {
                player.Exeperience += 1;
                player.AddHp(50);
                helps.Add(player);
                player.AddKillEnemy();

            }
            
        }
        // When called from Demage the killer has just received AddDoubleKill, so its doubleKill is
        // at least 1 and the streak is queued.
        if (enemy.playerData.doubleKill >= 1)
        {
            SingletonMono<DoubleKillManager>.Instance.Enqueue(new DoubleKillModel() { left = enemy, right = this, helps = helps, doubleKill = enemy.playerData.doubleKill });
        }
        attackPlayers.Clear();
        GameWindow gameWindow = (GameWindow)ModuleManager.Instance.windowManager.GetWindow(WindowType.GameWindow);

        // A dead Enemy adds to the friendly score; any other tag adds to the enemy score.
        if (this.gameObject.tag == "Enemy")
        {
            gameWindow.friendScore++;
           
          
        }
        else
        {
            gameWindow.ememySocre++;
        }
        // A captive still held by this player's hook is released through ResetFree.
        if (hookGo != null && hookGo.GetComponent<HookCtrl>().hookedGo != null)
        {
            hookGo.GetComponent<HookCtrl>().hookedGo.GetComponent<PlayerBase>().ResetFree();
        }
    }

    public void BeCatach(Transform hookTransform)
    {
        if (playerData.isInvincible) return;
        // The collider stays off while held, so a captive cannot be hooked again until ResetFree
        // enables it.
        myCollider.enabled = false;    
        this.hook = hookTransform;
        playerFSM.ToNext(FSMState.Catch);
    }

    public virtual void AddKillEnemy()
    {
        playerData.killEnemyCount+= 1;
    }

    public virtual void AddDoubleKill()
    {
        // Resetting the decay timer keeps the streak for 5 seconds after each double kill.
        currentDeleteKillEnemyTime = 0;
        playerData.doubleKill+= 1;
    }
    public void AddHookEnemy()
    {
        playerData.hookEnemyCount += 1;
    }
    public void AddHp(int value)
    {
        playerData.hp += value;
        if(playerData.hp>= playerData.maxHP)
        {
            playerData.hp = playerData.maxHP;
        }
    }

    public virtual void Upgrade()
    {
        playerData.level += 1;
        // HP rises in proportion to its current fill; for example hp 300 of 600 with upgradeHp 100
        // gains 50, giving 350 of 700.
        playerData.hp += playerData.upgradeHp* (playerData.hp / playerData.maxHP);
        playerData.maxHP += playerData.upgradeHp;
        playerData.atk += playerData.upgradeAtk;
        playerData.localScale += playerData.upgradeLocalScale;
        transform.localScale = Vector3.one * playerData.localScale;
        hPCtrl.Init(transform, this);
        hPCtrl.ShowHp();
        // The knife MainScene returns for this playerId is scaled to match.
        SingletonMono<MainScene>.Instance.GetKnifeByPlayerId(playerData.playerId).transform.localScale = Vector3.one* playerData.localScale;
        GameObject upgradeEffect = ModuleManager.Instance.effectManager.CreateEffect("UpgradeEffect", transform.position + Vector3.up*1, Quaternion.AngleAxis(-90, Vector3.right), transform.localScale * 1.1f, transform, 2);
        // The effect may already carry an EffectMoveCtrl, so it is reused instead of adding a
        // second one.
        if (upgradeEffect.GetComponent<EffectMoveCtrl>() == null)
            upgradeEffect.AddComponent<EffectMoveCtrl>().SetTarget(transform,3);
        else
            upgradeEffect.GetComponent<EffectMoveCtrl>().SetTarget(transform, 3);
    }

    private float time;
    public virtual void Update()
    {
        time += Time.deltaTime;
        if(time >0.5f)
        {
            time = 0;
            ResumeHp();
        }
        currentDeleteKillEnemyTime += Time.deltaTime;
        if (currentDeleteKillEnemyTime >= 5)
        {
            currentDeleteKillEnemyTime = 0;
            DeleteDoubleKill();
        }
        DemageAnimation();
    }

    public void ResumeHp()
    {
        // resumeHp is a fraction of maxHP per 0.5 second tick; for example 0.01 with maxHP 1000
        // adds 10 per tick, 20 per second, capped at maxHP.
        playerData.hp += playerData.resumeHp * playerData.maxHP;
        if (playerData.hp >= playerData.maxHP)
        {
            playerData.hp = playerData.maxHP;
        }
        hPCtrl.ShowHp();
    }

    public virtual void StarWild()
    {
        playerData.doubleKill = 0;
    }

    public virtual void AddWildBuff()
    {

    }

    public virtual void DeleteDoubleKill()
    {
        // Floors at 0, so decay never drives the streak negative.
        playerData.doubleKill -= 1;
        if(playerData.doubleKill<=0)
        {
            playerData.doubleKill = 0;
        }
    }

}
