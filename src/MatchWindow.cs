/*
 * Shows a matchmaking screen that fills player slots one at a time, first with the local player
 * and then with AI names, and then moves to the main scene. Registering UI events runs Init, which
 * resets state, picks a random backdrop and starts two coroutines on timeManager. One coroutine
 * cycles the status text; the other fills slots for the current gameMode. The slot coroutine
 * finishes by calling End, which sets isStop to end the text loop, closes StartWindow, loads the
 * main scene and closes this window. The fields list and intList are shared between Init and the
 * team-slot coroutine.
 */
using Game.View;
using Helper;
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class MatchWindow : BaseWindow
{
    /// <summary>
    /// Counter read by MatachTextChange. Init does not reset it, so the text cycle carries on from
    /// where a previous run stopped.
    /// </summary>
    private int index;
    /// <summary>
    /// Set by End and checked by MatachTextChange after each wait; Init clears it.
    /// </summary>
    private bool isStop;
    /// <summary>
    /// Cached 0.3 second delay between status text frames, reused on every loop pass.
    /// </summary>
    private WaitForSeconds wait = new WaitForSeconds(0.3f);
    /// <summary>
    /// Slot objects in creation order: even indices sit under the friend list and odd indices under
    /// the enemy list.
    /// </summary>
    private List<GameObject> list = new List<GameObject>();
    /// <summary>
    /// Slot indices that already have a name, so each slot is filled once.
    /// </summary>
    private List<int> intList = new List<int>();
    private string[] matachStrings = new string[3] { "匹配中.", "匹配中..", "匹配中..." };
    private WaitForSeconds wait1 = new WaitForSeconds(0.2f);

    public MatchWindow()
    {
        selfType = WindowType.MatchWindow;
        scenesType = ScenesType.None;
        resident = false;
        resName = "MatchWindow/MatchWindow";
    }

    public override void Update(float deltaTime)
    {
        base.Update(deltaTime);
    }

    protected override void Awake()
    {
        base.Awake();
        ModuleManager.Instance.animationManager.OpenWindowAnimation(transform.FindChildByName("BG"));
    }
    protected override void OnAddListener()
    {
        base.OnAddListener();
    }

    protected override void OnDisable()
    {
        base.OnDisable();
    }

    protected override void OnEnable()
    {
        base.OnEnable();
    }

    protected override void OnRemoveListener()
    {
        base.OnRemoveListener();
    }

    protected override void RegisterUIEvent()
    {
        base.RegisterUIEvent();

        Init();
    }

    private void Init()
    {
        isStop = false;
        list.Clear();
        intList.Clear();
        // Random.Range with int bounds excludes the upper bound, so this copies the sprite of bg1,
        // bg2 or bg3.
        transform.FindChildByName("ColorBG").GetComponent<Image>().sprite = transform.FindChildByName("bg" + UnityEngine.Random.Range(1, 4)).GetComponent<Image>().sprite;

        // These coroutines run on timeManager rather than on this window, so the text loop ends
        // only when isStop is set.
        ModuleManager.Instance.timeManager.StartCoroutine(MatachTextChange());

        // The count is the total number of slots across both sides, e.g. 10 gives 5 friend and 5
        // enemy slots. A mode not listed starts no slot coroutine, so End is not reached and the
        // status text keeps cycling.
        switch (StaticConstVariable.gameMode)
        {
            case GameMode._5v5_tuanzhan:
            case GameMode._5v5_miaosha:
                ModuleManager.Instance.timeManager.StartCoroutine(GameMode_Shao(10));
                break;
            case GameMode._1v1_dantiao:
                ModuleManager.Instance.timeManager.StartCoroutine(GameMode_Shao(2));
                break;
            case GameMode._20v20_hunluan:
                ModuleManager.Instance.timeManager.StartCoroutine(GmaeMode_Duo(40));
                break;
        }
    }

    IEnumerator GameMode_Shao(int count)
    {
        Transform friendScroll = transform.FindChildByName("FriendScrollView");
        Transform friendParent = friendScroll.FindChildByName("Content");
        GameObject firendPre = friendScroll.FindChildByName("Item").gameObject;

        Transform enemyScroll = transform.FindChildByName("EnemyScrollView");
        Transform enemyParent = enemyScroll.FindChildByName("Content");
        GameObject enemyPre = enemyScroll.FindChildByName("Item").gameObject;

        // One slot is created per frame, alternating sides; count 2 puts slot 0 under friends and
        // slot 1 under enemies.
        for (int i = 0; i < count; i++)
        {
            GameObject go;
            if (i % 2 == 0)
            {
                go = GameObject.Instantiate(firendPre);
                go.gameObject.SetActive(true);
                go.transform.SetParent(friendParent, false);
            }
            else
            {
                go = GameObject.Instantiate(enemyPre);
                go.gameObject.SetActive(true);
                go.transform.SetParent(enemyParent, false);
            }
            list.Add(go);
            yield return null;
        }

        for (int i = 0; i < count; i++)
        {
            PlayerName playname;
            // The first name is the local player, registered with playerNameMgr; every later name
            // comes from AddAIPlayerName.
            if (i == 0)
            {
                playname = new PlayerName { Id = StaticConstVariable.gameData.avatarId, Name = StaticConstVariable.gameData.name };
                ModuleManager.Instance.playerNameMgr.AddPlayerName(playname);
            }
            else
            {
                playname = ModuleManager.Instance.playerNameMgr.AddAIPlayerName();
            }

            // Draws random indices until an unused one appears. With count picks over count slots,
            // every slot ends up filled and the local player lands on either side at random.
            // Drawing takes longer as slots fill: the last of 10 picks has a 1 in 10 chance per
            // draw.
            int slotIndex = UnityEngine.Random.Range(0, count);
            while (intList.Contains(slotIndex))
            {
                slotIndex = UnityEngine.Random.Range(0, count);
            }
            intList.Add(slotIndex);
            list[slotIndex].transform.FindChildByName("AvatraSprite").GetComponent<Image>().sprite = ModuleManager.Instance.resManager.LoadSprite("Avatar", playname.Id.ToString());
            list[slotIndex].transform.FindChildByName("NameText").GetComponent<Text>().text = playname.Name;
            // In 1v1 each name appears after a full second; other modes use a random gap of 0.1 to
            // 0.3 seconds.
            if (StaticConstVariable.gameMode == GameMode._1v1_dantiao)
            {
                yield return new WaitForSeconds(1f);
            }
            else
            {
                yield return new WaitForSeconds(UnityEngine.Random.Range(0.1f, 0.3f));
            }
        }

        End();
    }

    private void End()
    {
        // Stops MatachTextChange after its current wait; the remaining steps leave matchmaking for
        // the main scene.
        isStop = true;
        StaticConstVariable.startMode = StartMode.Normal;
        ModuleManager.Instance.windowManager.CloseWindow(WindowType.StartWindow);
        SingletonMono<SceneMgr>.Instance.GotoMain();
        CloseMyself();
    }

    IEnumerator MatachTextChange()
    {
        Text MathchText = transform.FindChildByName("MathchText").GetComponent<Text>();
        // The do-while updates the text at least once even if isStop is already true; index % 3
        // steps through the three strings in turn.
        do
        {
            MathchText.text = matachStrings[index % matachStrings.Length];
            index++;
            yield return wait;
        } while (!isStop);
    }

    //群雄逐鹿
    IEnumerator GmaeMode_Duo(int count)
    {
        // Unlike the team modes, this mode uses a single avatar and name area and overwrites it
        // for each joined player.
        Transform twentyBG = transform.FindChildByName("20v20BG");
        twentyBG.gameObject.SetActive(true);
        Image AvatraSprite = twentyBG.FindChildByName("AvatraSprite").GetComponent<Image>();
        Text NameText = twentyBG.FindChildByName("NameText").GetComponent<Text>();
        Text CountText = twentyBG.FindChildByName("CountText").GetComponent<Text>();
        for (int i = 0; i < count; i++)
        {
            PlayerName playname;
            if (i == 0)
            {
                playname = new PlayerName { Id = StaticConstVariable.gameData.avatarId, Name = StaticConstVariable.gameData.name };
                ModuleManager.Instance.playerNameMgr.AddPlayerName(playname);
            }
            else
            {
                playname = ModuleManager.Instance.playerNameMgr.AddAIPlayerName();
            }

            AvatraSprite.sprite = ModuleManager.Instance.resManager.LoadSprite("Avatar", playname.Id.ToString());
            NameText.text = playname.Name;
            // Progress shows how many have joined so far, from 1/40 to 40/40 for count 40.
            CountText.text = $"{i + 1}/{count}";
            yield return new WaitForSeconds(UnityEngine.Random.Range(0.01f, 0.3f));
        }
        End();
    }

}
