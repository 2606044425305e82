/*
 * In-match HUD. RegisterUIEvent wires the back, wild and buff buttons and caches the score texts.
 * It also schedules an opening buff cooldown and subscribes UpdateGameData to the gameData event.
 * Cooldowns run as coroutines hosted on the GameWindowCtrl singleton. The buff cooldown keeps its
 * progress in the currentTime field. Each wild cooldown keeps its own local timer. Buying a buff
 * spends diamonds and dispatches gameData, which refreshes this window and GameDataWindow. It then
 * boosts the player's stats until a scheduled callback restores the base values. OnDisable
 * unsubscribes and zeroes both team scores.
 */
using DG.Tweening;
using Framework;
using Game.View;
using Game.ViewModel;
using Helper;
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

public class GameWindow : BaseWindow
{
    private Text KillText;
    private Text HookText;
    private Text RankText;
    private Text FridendScoreText;
    private Text EenmyScoreText;
    private Transform RightWildBtn;
    private Transform LeftWildBtn;
    /// <summary>
    /// Team scores are set from outside and shown by UpdateText, and OnDisable resets them.
    /// </summary>
    public int friendScore;
    public int ememySocre;
    private Button BuffBtn;
    private Image ColdTimeImage;
    /// <summary>
    /// Diamond price of one buff, also shown on the button as "x50".
    /// </summary>
    private int BuffNeedDiamond = 50;
    /// <summary>
    /// Seconds elapsed in the current buff cooldown. It is shared with BuffColdTime and reset when
    /// that coroutine ends.
    /// </summary>
    private float currentTime = 0;
    /// <summary>
    /// Buff cooldown length in seconds, measured in Time.deltaTime.
    /// </summary>
    private float coldTime = 30;
    private UIScale buffUIScale;
    public GameWindow()
    {
        selfType = WindowType.GameWindow;
        scenesType = ScenesType.None;
        resident = false;
        resName = "GameWindow/GameWindow";
    }

    public override void Update(float deltaTime)
    {
        base.Update(deltaTime);
    }

    protected override void Awake()
    {
        base.Awake();
    }

    protected override void OnAddListener()
    {
        base.OnAddListener();
    }

    protected override void OnDisable()
    {
        base.OnDisable();
        // Removes the same method group added in RegisterUIEvent, so no stale handler stays after
        // the window closes.
        ModuleManager.Instance.gameDataEvent.RemoveEventListener(EventId.gameData, UpdateGameData);
        friendScore = 0;
        ememySocre = 0;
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
        for (int i = 0; i < buttonList.Length; i++)
        {
            switch (buttonList[i].name)
            {
                case "BackBtn":
                    buttonList[i].onClick.AddListener(() =>
                    {
                        // Effects are collected before the scene change. Unused assets are then
                        // unloaded and a GC is forced before this window closes.
                        ModuleManager.Instance.effectManager.CollectAllEffect();
                        SceneMgr.Instance.GotoStart();
                        Resources.UnloadUnusedAssets();
                        System.GC.Collect();
                        ModuleManager.Instance.windowManager.CloseWindow(selfType);
                    });
                    break;
                case "RightWildBtn":
                    buttonList[i].onClick.AddListener(() =>
                    {
                        // Starts the skill, slides the button away and greys the button that was
                        // pressed until the player's wildTime has passed.
                        SingletonMono<MainScene>.Instance.player.StarWild();
                        HideWildeBtn();
                        SingletonMono<GameWindowCtrl>.Instance.StartCoroutine(WildColdTime(TransformHelper.
                            FindChildByName(transform, "RightWildBtn")));
                    });
                    break;
                case "LeftWildBtn":
                    buttonList[i].onClick.AddListener(() =>
                    {
                        SingletonMono<MainScene>.Instance.player.StarWild();
                        HideWildeBtn();
                        SingletonMono<GameWindowCtrl>.Instance.StartCoroutine(WildColdTime(TransformHelper.
                            FindChildByName(transform, "LeftWildBtn")));
                    });
                    break;
                case "BuffBtn":
                    buttonList[i].onClick.AddListener(() =>
                    {
                        // Not enough diamonds opens the tips window instead, and nothing is spent.
                        if (StaticConstVariable.gameData.diamond >= BuffNeedDiamond)
                        {
                            StaticConstVariable.gameData.diamond -= BuffNeedDiamond;
                            // Saves the new total, and the dispatch refreshes every gameData
                            // listener.
                            ModuleManager.Instance.gameDataMgr.Write(true);
                            ModuleManager.Instance.gameDataEvent.Dispatch(EventId.gameData);
                            SingletonMono<GameWindowCtrl>.Instance.StartCoroutine(BuffColdTime());
                            ModuleManager.Instance.audioManger.PlayBuffAudio();
                            // Regeneration is tripled and speed rises by 20%, so a speed of 5
                            // becomes 6.
                            SingletonMono<MainScene>.Instance.player.playerData.resumeHp *= 3;
                            SingletonMono<MainScene>.Instance.player.playerData.moveSpeed += 
                                SingletonMono<MainScene>.Instance.player.playerData.moveSpeed * 0.2f;
                            var playerCtrl = SingletonMono<MainScene>.Instance.player;
                            var runEffectCtrl = ModuleManager.Instance.effectManager.CreateEffect("RunEffect", playerCtrl.transform.position, Quaternion.identity, playerCtrl.transform.localScale
                                , playerCtrl.transform, 10).GetComponent<RunEffectCtrl>();
                            runEffectCtrl.SetTarget(playerCtrl.transform, 0);
                            // Restores the base values from StaticConstVariable.playerData rather
                            // than the values held before the boost.
                            var delayID = ModuleManager.Instance.timeManager.AddSchedule(() =>
                            {
                                SingletonMono<MainScene>.Instance.player.playerData.resumeHp = StaticConstVariable.playerData.resumeHp;
                                SingletonMono<MainScene>.Instance.player.playerData.moveSpeed = StaticConstVariable.playerData.moveSpeed;
                            }, 10000);
                            (SingletonMono<MainScene>.Instance.player as PlayerCtrl).AddDelayEvent(delayID);
                        }
                        else
                        {
                            TipsWindow em = (TipsWindow)ModuleManager.Instance.windowManager.OpenWindow(WindowType.TipsWindow);
                            em.Init("钻石不足");
                        }
                    });
                    break;
            }
        }
        FridendScoreText = TransformHelper.FindChildByName(transform, "FridendScoreText").GetComponent<Text>();
        EenmyScoreText = TransformHelper.FindChildByName(transform, "EenmyScoreText").GetComponent<Text>();
        KillText = TransformHelper.FindChildByName(transform, "KillText").GetComponent<Text>();
        HookText = TransformHelper.FindChildByName(transform, "HookText").GetComponent<Text>();
        RankText = TransformHelper.FindChildByName(transform, "RankText").GetComponent<Text>();
        RightWildBtn = TransformHelper.FindChildByName(transform, "RightWildBtn");
        LeftWildBtn = TransformHelper.FindChildByName(transform, "LeftWildBtn");
        ColdTimeImage = TransformHelper.FindChildByName(transform, "ColdTimeImage").GetComponent<Image>();
        BuffBtn = TransformHelper.FindChildByName(transform, "BuffBtn").GetComponent<Button>();
        // Starts the opening cooldown at zero, so the buff stays locked for the first 30 s of the
        // match.
        currentTime = 0;
        ModuleManager.Instance.timeManager.AddSchedule(() =>
        {
            SingletonMono<GameWindowCtrl>.Instance.StartCoroutine(BuffColdTime());
        }, 100);
        buffUIScale = TransformHelper.FindChildByName(transform, "BuffBtn").GetComponent<UIScale>();
        // The button pulse stays off until a cooldown finishes.
        buffUIScale.StopAnimate();
        TransformHelper.FindChildByName(transform, "BuffNeedDiamondText").GetComponent<Text>().text = "x" + BuffNeedDiamond;
        ModuleManager.Instance.gameDataEvent.AddEventListener(EventId.gameData, UpdateGameData);
        ModuleManager.Instance.gameDataEvent.Dispatch(EventId.gameData);
    }
    public void UpdateText(PlayerBase playerBase)
    {
        KillText.text = playerBase.playerData.killEnemyCount.ToString();
        HookText.text = playerBase.playerData.hookEnemyCount.ToString();
        // GetRankLevel counts from zero; the HUD shows rank 1 for index 0.
        RankText.text = (SingletonMono<MainScene>.Instance.GetRankLevel(playerBase) + 1).ToString();
        FridendScoreText.text = friendScore.ToString();
        EenmyScoreText.text = ememySocre.ToString();
    }
    public void ShowWildBtn()
    {
        // Only the button on the side set by isRight moves: it slides in to x ±421 over 0.3 s.
        if (StaticConstVariable.settings.isRight)
        {
            RightWildBtn.transform.DOLocalMoveX(421, 0.3f);
        }
        else
        {
            LeftWildBtn.transform.DOLocalMoveX(-421, 0.3f);
        }
    }
    public void HideWildeBtn()
    {
        if (StaticConstVariable.settings.isRight)
        {
            // Hiding slides the same side's button out to x ±659.
            RightWildBtn.transform.DOLocalMoveX(659, 0.3f);
        }
        else
        {
            LeftWildBtn.transform.DOLocalMoveX(-659, 0.3f);
        }
    }
    /// <summary>
    /// Locks the buff button and drains its fill from 1 to 0. Example: 15 s into a 30 s cooldown
    /// the fill is 0.5. It yields before the first tick, so it lasts at least one frame.
    /// </summary>
    IEnumerator BuffColdTime()
    {
        BuffBtn.interactable = false;
        buffUIScale.StopAnimate();
        do
        {
            yield return null;
            currentTime += Time.deltaTime;
            ColdTimeImage.fillAmount = 1 - currentTime / coldTime;
        } while (currentTime < coldTime);
        BuffBtn.interactable = true;
        currentTime = 0;
        BuffBtn.GetComponent<UIScale>().StartAnimate();
    }
    /// <summary>
    /// Same pattern for a wild button, timed by the player's wildTime. Example: with wildTime 8,
    /// the fill is 0.75 after 2 s. It does not slide the button back in.
    /// </summary>
    IEnumerator WildColdTime(Transform wildBtn)
    {
        wildBtn.GetComponent<Button>().interactable = false;
        Image coldImage = TransformHelper.FindChildByName(wildBtn, "ColdImage").GetComponent<Image>();
        float time = 0;
        float coldTime = SingletonMono<MainScene>.Instance.player.playerData.wildTime;
        do
        {
            yield return null;
            time += Time.deltaTime;
            coldImage.fillAmount = 1 - time / coldTime;
        } while (time < coldTime);
        wildBtn.GetComponent<Button>().interactable = true;
        time = 0;
    }
    void UpdateGameData(string value)
    {
        // Refreshes only the diamond count, found by name on each call.
        TransformHelper.FindChildByName(transform, "DiamondText").GetComponent<Text>().text = StaticConstVariable.gameData.diamond.ToString();
    }
}
