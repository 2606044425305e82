/*
 * Runs a match: it spawns the player and AI fighters for the current game mode, tracks each
 * fighter's body, weapon and HP bar by id, revives dead AI, ranks fighters by kills and sends idle
 * AI after shared chase targets. Start reads the fighter count, opens the match windows, collects
 * spawn points by tag, starts the CetateGameObject coroutine and sets the repeating RankSort and
 * FindChaseTarget timers. Even spawn indices become friends, with index 0 as the human player, and
 * odd indices become enemies. The id-keyed dictionaries let PlayerDie and PlayerReliveByPlayerId
 * hide and restore all three objects of a fighter together. GameOver sets a flag that blocks
 * revivals, hides everything and stops coroutines.
 */
using DG.Tweening;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class MainScene : SingletonMono<MainScene>
{
    /// <summary>
    /// These four maps are keyed by the spawn index i, which is also the value each controller's
    /// Init gets as its second argument. Only CetateGameObject fills them.
    /// </summary>
    private Dictionary<int, GameObject> playerIdToPlayer = new Dictionary<int, GameObject>();
    private Dictionary<int, GameObject> playerIdToKnife = new Dictionary<int, GameObject>();
    private Dictionary<int, GameObject> playerIdToHp = new Dictionary<int, GameObject>();
    private Dictionary<int, PlayerBase> playerIdToPlayerBase = new Dictionary<int, PlayerBase>();
    /// <summary>
    /// Holds every spawned fighter. RankSort reorders it in place, so index 0 is the current kill
    /// leader.
    /// </summary>
    public List<PlayerBase> playerBaseList = new List<PlayerBase>();
    private List<PlayerBase> enemyList = new List<PlayerBase>();
    /// <summary>
    /// Holds friendly AI only. The human player (index 0) gets a PlayerCtrl and is never added
    /// here.
    /// </summary>
    private List<PlayerBase> fiendList = new List<PlayerBase>();
    /// <summary>
    /// These lists are handled as queues without duplicates. The first element is the target handed
    /// to AI until it is removed.
    /// </summary>
    public List<PlayerBase> enemyChaseTargetList = new List<PlayerBase>();
    public List<PlayerBase> friendChaseTargetList = new List<PlayerBase>();
    public PlayerBase player { get; private set; }
    private GameObject[] friendPos;
    private GameObject[] enemyPos;
    public WeaponCtrl playerKnife { get; private set; }
    /// <summary>
    /// These hold the spawn-point indices already taken by each side, so no two fighters on a side
    /// start on the same point. Each side therefore needs at least count/2 tagged points.
    /// </summary>
    private List<int> friendsInt = new List<int>();
    private List<int> enemysInt = new List<int>();
    private CrownCtrl crownCtrl;
    private bool isGameOver;
    public bool isWathcRewardVideo;
    private int aiBehaviour = 10;
    /// <summary>
    /// The total number of fighters. ReadConfig replaces it per game mode, and it stays 10 for any
    /// mode it does not list.
    /// </summary>
    private int count = 10;
    private int randomSkin;
    private GameWindow gameWindow;

    private void Start()
    {
        MonoSingleton<ModuleManager>.Instance.advManager.LoadInters();
        // Must run before the coroutine starts, because the spawn loop is bounded by count.
        ReadConfig();
        MonoSingleton<ModuleManager>.Instance.windowManager.OpenWindow(WindowType.GameWindow);
        MonoSingleton<ModuleManager>.Instance.windowManager.OpenWindow(WindowType.DoubleKillWindow);
        MonoSingleton<ModuleManager>.Instance.windowManager.CloseWindow(WindowType.GameDataWindow);
        // Friends spawn on Pos2 points and enemies on Pos1. Both arrays must be filled before the
        // coroutine indexes into them.
        friendPos = GameObject.FindGameObjectsWithTag("Pos2");
        enemyPos = GameObject.FindGameObjectsWithTag("Pos1");
        // Both the rank and chase timers start after the spawn coroutine is launched; their 6–7
        // second delays give it time to fill playerBaseList and player. RankSort leaves the crown
        // alone until the spawn has made crownCtrl.
        StartCoroutine(CetateGameObject());
        switch (StaticConstVariable.gameMode)
        {
            case GameMode._5v5_tuanzhan:
            case GameMode._5v5_miaosha:
                InvokeRepeating("RankSort", 6f, 0.5f);
                break;
            case GameMode._20v20_hunluan:
                InvokeRepeating("RankSort", 7f, 1f);
                break;
            case GameMode._1v1_dantiao:
                InvokeRepeating("RankSort", 6f, 0.5f);
                break;
        }
        // This timer runs in every mode, firing every second after a 6-second delay.
        InvokeRepeating("FindChaseTarget", 6f, 1f);
    }

    private void ReadConfig()
    {
        // The count covers both sides. For example, 10 gives five friends and five enemies, 40
        // gives twenty each, and 2 gives one each.
        switch (StaticConstVariable.gameMode)
        {
            case GameMode._5v5_tuanzhan:
                count = 10;
                break;
            case GameMode._5v5_miaosha:
                count = 10;
                break;
            case GameMode._20v20_hunluan:
                count = 40;
                break;
            case GameMode._1v1_dantiao:
                count = 2;
                break;
        }
        MonoSingleton<ModuleManager>.Instance.playerDataMgr.ReadPlayerDataByGameMode(StaticConstVariable.gameMode);
    }

    private void Update()
    {
        // Runs every frame. In the three modes listed inside, weapon objects are hidden again each
        // frame, which undoes the weapon reactivation done on revival. In _5v5_tuanzhan weapons
        // stay visible.
        HideALlKnifes();
    }

    void HideALlKnifes()
    {
        switch (StaticConstVariable.gameMode)
        {
            case GameMode._5v5_miaosha:
                foreach (var item in playerIdToKnife.Values)
                {
                    item.gameObject.SetActive(false);
                }
                break;
            case GameMode._20v20_hunluan:
                foreach (var item in playerIdToKnife.Values)
                {
                    item.gameObject.SetActive(false);
                }
                break;
            case GameMode._1v1_dantiao:
                foreach (var item in playerIdToKnife.Values)
                {
                    item.gameObject.SetActive(false);
                }
                break;
        }
    }

    /// <summary>
    /// A single 3-second wait object is shared by every PlayerRelive coroutine.
    /// </summary>
    private WaitForSeconds wait = new WaitForSeconds(3f);
    IEnumerator CetateGameObject()
    {
        for (int i = 0; i < count; i++)
        {
            // Picks a random body skin. For index 0 it is replaced by the player's equipped skin.
            randomSkin = UnityEngine.Random.Range(0, StaticConstVariable.playerSkins.Count);
            var playerObj = MonoSingleton<ModuleManager>.Instance.resManager.LoadPlayer("Skin" + randomSkin);
            GameObject aiObj;
            GameObject knife = null;
            // Even indices are friends and odd indices are enemies. For example, count 10 gives
            // friends 0, 2, 4, 6, 8 and enemies 1, 3, 5, 7, 9.
            if (i % 2 == 0)
            {
                //添加j的原因，i/2的话会出现重复的值
                int j = Random.Range(0, friendPos.Length);
                while (friendsInt.Contains(j))
                {
                    j = Random.Range(0, friendPos.Length);
                }
                friendsInt.Add(j);
                // Index 0 is the human player. It gets PlayerCtrl, becomes the camera target and
                // gets a circle marker child, and it uses its equipped hook and weapon skins
                // instead of random ones.
                if (i == 0)
                {
                    playerObj = MonoSingleton<ModuleManager>.Instance.resManager.LoadPlayer("Skin" + MonoSingleton<ModuleManager>.Instance.playerSkinMgr.GetUsingSkin());
                    aiObj = Instantiate(playerObj, friendPos[j].transform.position, Quaternion.identity);
                    aiObj.tag = "Friend";
                    PlayerCtrl playerCtrl = aiObj.AddComponent<PlayerCtrl>();
                    PlayerName pName = MonoSingleton<PlayerNameMgr>.Instance.GetPlayerName();
                    playerCtrl.Init(StaticConstVariable.friendTeamId, i, pName, MonoSingleton<ModuleManager>.Instance.hookSkinMgr.GetUsingSkin(), Random.Range(0, 10));
                    SingletonMono<CameraMove>.Instance.SetTarget(aiObj.transform);
                    Instantiate(MonoSingleton<ModuleManager>.Instance.resManager.Load3DGameObject("playerCircle")).transform.SetParent(aiObj.transform,false);
                    aiObj.name = "Player" + i;
                    player = playerCtrl;
                    knife = GameObject.Instantiate(MonoSingleton<ModuleManager>.Instance.resManager.LoadWeapon("Weapon" + MonoSingleton<ModuleManager>.Instance.weaponSkinMgr.GetUsingSkin()));
                }
                else
                {
                    aiObj = Instantiate(playerObj, friendPos[j].transform.position, Quaternion.identity);
                    aiObj.tag = "Friend"; 
                    AICtrl aiCtrl = aiObj.AddComponent<AICtrl>();
                    PlayerName pName = MonoSingleton<PlayerNameMgr>.Instance.GetPlayerName();
                    // Each AI's level comes from GetAILevel(i - 1). Friends and enemies use the
                    // same formula on their own index.
                    aiCtrl.Init(StaticConstVariable.friendTeamId, i, pName, Random.Range(0, StaticConstVariable.hookSkins.Count), MonoSingleton<ModuleManager>.Instance.aIBehaviourMgr.GetAILevel(i - 1));
                    aiObj.name = "Friend" + i;
                    fiendList.Add(aiObj.GetComponent<PlayerBase>());
                    knife = GameObject.Instantiate(MonoSingleton<ModuleManager>.Instance.resManager.LoadWeapon("Weapon" + Random.Range(0, StaticConstVariable.weaponSkins.Count)));
                }

                // The weapon is tied to its owner's transform through WeaponCtrl.Init, and it is a
                // separate root object, not a child of the body.
                knife.AddComponent<WeaponCtrl>().Init(aiObj.transform);
                knife.name = "FriendKnife" + i;

                if (i == 0)
                {
                    // playerKnife is exposed only for the human player's weapon.
                    playerKnife = knife.GetComponent<WeaponCtrl>();
                }

                // Dictionary.Add throws on a repeated key. Each i is used once per run of this
                // coroutine, so the keys stay unique.
                playerIdToPlayer.Add(i, aiObj);
                playerIdToKnife.Add(i, knife);
                playerIdToHp.Add(i, aiObj.GetComponent<PlayerBase>().hPCtrl.gameObject);
                playerIdToPlayerBase.Add(i, aiObj.GetComponent<PlayerBase>());
                playerBaseList.Add(aiObj.GetComponent<PlayerBase>());
            }
            else
            {
                int j = Random.Range(0, enemyPos.Length);
                while (enemysInt.Contains(j))
                {
                    j = Random.Range(0, enemyPos.Length);
                }
                enemysInt.Add(j);
                aiObj = Instantiate(playerObj, enemyPos[j].transform.position, Quaternion.identity);
                aiObj.tag = "Enemy";
                aiObj.name = "Enemy" + i;
                AICtrl aiCtrl = aiObj.AddComponent<AICtrl>();
                PlayerName pName = MonoSingleton<PlayerNameMgr>.Instance.GetPlayerName();
                aiCtrl.Init(StaticConstVariable.enemyTeamId, i, pName, Random.Range(0, StaticConstVariable.hookSkins.Count), MonoSingleton<ModuleManager>.Instance.aIBehaviourMgr.GetAILevel(i - 1));
                knife = GameObject.Instantiate(MonoSingleton<ModuleManager>.Instance.resManager.LoadWeapon("Weapon" + Random.Range(0, StaticConstVariable.weaponSkins.Count)));
                knife.AddComponent<WeaponCtrl>().Init(aiObj.transform);
                knife.name = "Enemy" + i;

                playerIdToPlayer.Add(i, aiObj);
                playerIdToKnife.Add(i, knife);
                playerIdToHp.Add(i, aiObj.GetComponent<PlayerBase>().hPCtrl.gameObject);
                playerIdToPlayerBase.Add(i, aiObj.GetComponent<PlayerBase>());
                playerBaseList.Add(aiObj.GetComponent<PlayerBase>());
                enemyList.Add(aiObj.GetComponent<PlayerBase>());
            }
            // Four yields after each fighter spread the spawning over frames. For example, 40
            // fighters take about 160 frames.
            yield return null;
            yield return null;
            yield return null;
            yield return null;
        }

        // The crown is created only after all fighters exist and stays hidden until RankSort puts
        // it on the leader.
        GameObject crownObj = Instantiate(MonoSingleton<ModuleManager>.Instance.resManager.Load3DGameObject("Crown"));
        crownCtrl = crownObj.AddComponent<CrownCtrl>();
        crownObj.gameObject.SetActive(false);

        // In Wild start mode, the player gets five upgrades and 20 percent more speed (for example
        // 5 becomes 6), plus a 10-second run effect. A 10000 ms task then resets speed to the base
        // value and refills HP. Its id is passed to the player's AddDelayEvent.
        if (StaticConstVariable.startMode == StartMode.Wild)
        {
            for (int i = 0; i < 5; i++)
            {
                player.Upgrade();
            }
            player.playerData.moveSpeed += player.playerData.moveSpeed * 0.2f;
            
            MonoSingleton<ModuleManager>.Instance.effectManager.CreateEffect("RunEffect", player.transform.position, Quaternion.identity, player.transform.localScale, player.transform, 10f).GetComponent<RunEffectCtrl>().SetTarget(player.transform);
            int id = MonoSingleton<ModuleManager>.Instance.timeManager.AddSchedule(new TimeManager.TaskEvent(() =>
            {
                player.playerData.moveSpeed = StaticConstVariable.playerData.moveSpeed;
                player.playerData.hp = player.playerData.maxHP;
            }), 10000);
            ((PlayerCtrl)SingletonMono<MainScene>.Instance.player).AddDelayEvent(id);
        }
    }

    /// <summary>
    /// Unknown ids are ignored. Body, weapon and HP bar are hidden together, and only AI revive by
    /// themselves, after the shared 3-second wait.
    /// </summary>
    public void PlayerDie(int playerId, bool isAI)
    {
        if (playerIdToPlayer.ContainsKey(playerId))
        {
            playerIdToPlayer[playerId].gameObject.SetActive(false);
            playerIdToKnife[playerId].gameObject.SetActive(false);
            playerIdToHp[playerId].gameObject.SetActive(false);
            if (isAI)
            {
                StartCoroutine(PlayerRelive(playerId));
            }
        }
    }

    IEnumerator PlayerRelive(int playerId)
    {
        yield return wait;
        PlayerReliveByPlayerId(playerId);
    }

    /// <summary>
    /// Does nothing once GameOver has run. Otherwise it resets the fighter's data and moves its
    /// state machine to Relive before the objects are shown again.
    /// </summary>
    public void PlayerReliveByPlayerId(int playerId)
    {
        if (isGameOver)
        {
            return;
        }
        PlayerBase playerBase = playerIdToPlayer[playerId].gameObject.GetComponent<PlayerBase>();
        playerBase.ResetData();
        playerBase.playerFSM.ToNext(FSMState.Relive);
        // The side is read from the tag set at spawn. The new position is any point of that side,
        // with no check against the used-index lists, so a revived fighter can share a point with
        // another.
        if (playerIdToPlayer[playerId].gameObject.tag == "Enemy")
        {
            playerIdToPlayer[playerId].gameObject.transform.position = enemyPos[UnityEngine.Random.Range(0, enemyPos.Length)].transform.position;
            playerBase.playerData.teamId = StaticConstVariable.enemyTeamId;
        }
        else
        {
            playerIdToPlayer[playerId].gameObject.transform.position = friendPos[UnityEngine.Random.Range(0, friendPos.Length)].transform.position;
            playerBase.playerData.teamId = StaticConstVariable.friendTeamId;
        }
        playerIdToPlayer[playerId].gameObject.SetActive(true);
        playerIdToKnife[playerId].gameObject.SetActive(true);
        playerIdToHp[playerId].gameObject.SetActive(true);
        playerIdToHp[playerId].gameObject.GetComponent<HPCtrl>().ShowHp();
    }

    /// <summary>
    /// Orders playerBaseList by kills, most first; GetRankLevel depends on this order. Should the
    /// sort throw, the exception is swallowed, and the finally block still refreshes the UI and
    /// crown.
    /// </summary>
    public void RankSort()
    {
        try
        {
            // List.Sort is not stable, so fighters with equal kills may swap places between calls.
            // This affects who gets the crown and what GetRankLevel returns.
            playerBaseList.Sort((a, b) => { return b.playerData.killEnemyCount.CompareTo(a.playerData.killEnemyCount); });
        }
        catch (System.Exception)
        {
            return;
        }
        finally
        {
            // The GameWindow is looked up once, on the first call that reaches here, and then
            // cached.
            if(gameWindow == null)
            {
                gameWindow = MonoSingleton<ModuleManager>.Instance.windowManager.GetWindow(WindowType.GameWindow) as GameWindow;
            }
            gameWindow.UpdateText(player);
            // The crown moves only when the current leader is active. Otherwise it keeps its
            // previous target.
            if (crownCtrl != null && playerBaseList[0].transform.gameObject.activeSelf)
            {
                crownCtrl.SetTarget(playerBaseList[0].transform);
                crownCtrl.gameObject.SetActive(true);
            }
        }
    }

    /// <summary>
    /// Returns a zero-based rank as of the last sort, or -1 for a fighter not in the list.
    /// </summary>
    public int GetRankLevel(PlayerBase playerBase)
    {
        return playerBaseList.IndexOf(playerBase);
    }

    public List<PlayerBase> GetAllEnemys()
    {
        List<PlayerBase> list = new List<PlayerBase>();
        foreach (PlayerBase item in enemyList)
        {
            // Only active enemies with z greater than 11 are returned. For example, one at z 12 is
            // included and one at exactly 11 is not.
            if (item.transform.position.z > 11f && item.gameObject.activeSelf)
            {
                list.Add(item);
            }
        }
        return list;
    }

    public List<PlayerBase> GetAllFriedns()
    {
        List<PlayerBase> list = new List<PlayerBase>();
        foreach (PlayerBase item in fiendList)
        {
            // Only active friendly AI with z less than 4 are returned. The human player is never
            // in fiendList.
            if (item.transform.position.z < 4f && item.gameObject.activeSelf)
            {
                list.Add(item);
            }
        }
        return list;
    }

    /// <summary>
    /// Returns null for an id that was never spawned.
    /// </summary>
    public GameObject GetKnifeByPlayerId(int playerId)
    {
        if (playerIdToKnife.ContainsKey(playerId))
        {
            return playerIdToKnife[playerId];
        }
        return null;
    }

    /// <summary>
    /// Duplicates are skipped, so a fighter keeps its place in the queue when added again.
    /// </summary>
    public void AddEmemyChaseTarget(PlayerBase playerBase)
    {
        if (!enemyChaseTargetList.Contains(playerBase))
        {
            enemyChaseTargetList.Add(playerBase);
        }
    }

    public PlayerBase GetEmemyChaseTarget()
    {
        if (enemyChaseTargetList.Count > 0)
        {
            return enemyChaseTargetList[0];
        }
        return null;
    }

    public void RemoveEmemyChaseTarget(PlayerBase playerBase)
    {
        if (enemyChaseTargetList.Count > 0 && enemyChaseTargetList.Contains(playerBase))
        {
            enemyChaseTargetList.Remove(playerBase);
        }
    }

    public void AddFriendChaseTarget(PlayerBase playerBase)
    {
        if (!friendChaseTargetList.Contains(playerBase))
        {
            friendChaseTargetList.Add(playerBase);
        }
    }

    public PlayerBase GetFriendChaseTarget()
    {
        if (friendChaseTargetList.Count > 0)
        {
            return friendChaseTargetList[0];
        }
        return null;
    }

    public void RemoveFriendChaseTarget(PlayerBase playerBase)
    {
        if (friendChaseTargetList.Count > 0 && friendChaseTargetList.Contains(playerBase))
        {
            friendChaseTargetList.Remove(playerBase);
        }
    }

    /// <summary>
    /// Friends in range are sent after the friend target, then enemies in range after the enemy
    /// target. Only fighters in Move or Idle are redirected; those in any other state keep what
    /// they are doing.
    /// </summary>
    public void FindChaseTarget()
    {
        PlayerBase chaseTarget = GetFriendChaseTarget();
        if (chaseTarget != null)
        {
            foreach (var item in GetAllFriedns())
            {
                if (chaseTarget != null)
                {
                    if (item.playerFSM.currentState == FSMState.Move || item.playerFSM.currentState == FSMState.Idle)
                    {
                        item.ChaseTarget = chaseTarget.transform;
                        item.playerFSM.ToNext(FSMState.Chase);
                    }
                }
            }
        }
        chaseTarget = GetEmemyChaseTarget();
        if (chaseTarget != null)
        {
            foreach (var item in GetAllEnemys())
            {
                if (chaseTarget != null)
                {
                    if (item.playerFSM.currentState == FSMState.Move || item.playerFSM.currentState == FSMState.Idle)
                    {
                        item.ChaseTarget = chaseTarget.transform;
                        item.playerFSM.ToNext(FSMState.Chase);
                    }
                }
            }
        }
    }

    public void GameOver()
    {
        // The flag stops revivals whose 3-second wait ends after this point.
        isGameOver = true;
        foreach (var item in playerBaseList)
        {
            item.gameObject.SetActive(false);
        }
        foreach (var item in playerIdToKnife.Values)
        {
            item.gameObject.SetActive(false);
        }
        foreach (var item in playerIdToHp.Values)
        {
            item.gameObject.SetActive(false);
        }
        // The same hide runs again after 1000 ms, so any fighter reactivated in that second is
        // hidden again.
        MonoSingleton<ModuleManager>.Instance.timeManager.AddSchedule(new TimeManager.TaskEvent(() =>
        {
            foreach (var item in playerBaseList)
            {
                item.gameObject.SetActive(false);
            }
        }), 1000);
        // Cancels pending PlayerRelive waits and any unfinished spawn. The repeating timers are
        // cancelled only in OnDisable.
        StopAllCoroutines();
    }

    private void OnDestroy()
    {
        playerIdToPlayer.Clear();
        playerIdToKnife.Clear();
        playerIdToHp.Clear();
        playerIdToPlayerBase.Clear();
        playerBaseList.Clear();
    }

    private void OnDisable()
    {
        // Stops the RankSort and FindChaseTarget repeats started in Start.
        CancelInvoke();
    }
}
