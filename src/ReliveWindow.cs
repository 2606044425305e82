/*
 * Offers a dead player a paid revive with a temporary boost, or a way back to the start scene,
 * while a three-second countdown runs. Init must be called after Awake, because it writes to the
 * Text fields Awake looks up. Init fills the killer's name and the cost, resets the count and
 * starts ChangeTime on the ReliveWindowCtrl singleton. It then marks the player dead. The relive
 * handler and the countdown share the stored coroutine and playerId. Paying stops the coroutine,
 * then revives and closes the window. If the count reaches zero instead, the player is revived
 * without paying and the window closes.
 */
using DG.Tweening;
using Helper;
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

public class ReliveWindow : Game.View.BaseWindow
{
    //复活 协程
    private Coroutine coroutine;
    //玩家Id
    private int playerId;
    //需要钻石数量
    private int needDiamondCount=50;
    //倒计时秒
    private int count=3;
    /// <summary>
    /// One WaitForSeconds is reused for every tick, so each loop of ChangeTime waits one second.
    /// </summary>
    private WaitForSeconds wait=new WaitForSeconds(1);
    private Text timeText;
    private Text TittleText;
    public ReliveWindow()
    {
        selfType = WindowType.ReliveWindow;
        scenesType = ScenesType.None;
        resident = false;
        resName = "GameWindow/ReliveWindow";
    }

    public override void Update(float deltaTime)
    {
        base.Update(deltaTime);
    }
    protected override void Awake()
    {
        base.Awake();
        // Looked up once here because Init and ChangeTime write to these Text fields. If Init ran
        // before Awake, TittleText would still be null.
        timeText = TransformHelper.FindChildByName(transform, "TimeText").GetComponent<Text>();
        TittleText = TransformHelper.FindChildByName(transform, "TittleText").GetComponent<Text>();
        // The open animation is started from Awake here, not OnEnable as in the other windows.
        ModuleManager.Instance.animationManager.OpenWindowAnimation(TransformHelper.FindChildByName(transform, "BG"));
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
        for (int i = 0; i < buttonList.Length; i++)
        {
            switch (buttonList[i].name)
            {
                //复活
                case "ReliveBtn":
                    buttonList[i].onClick.AddListener(() =>
                    {
                        //如果足够复活
                        if (StaticConstVariable.gameData.diamond >= needDiamondCount)
                        {
                            // The cost is deducted and saved before the revive. With 120 diamonds
                            // and the default cost of 50, 70 remain. Dispatching gameData lets
                            // listeners refresh their display.
                            StaticConstVariable.gameData.diamond -= needDiamondCount;
                            ModuleManager.Instance.gameDataMgr.Write();
                            ModuleManager.Instance.gameDataEvent.Dispatch(EventId.gameData);

                            //关闭协程
                            ReliveWindowCtrl.Instance.StopCoroutine(coroutine);
                            //复活玩家
                            MainScene.Instance.PlayerReliveByPlayerId(playerId);
                            //获得无敌2秒
                            for (int i = 0; i < 5; i++)
                            {
                                // Upgrade is called five times in a row.
                                MainScene.Instance.player.Upgrade();
                            }
                            //获得20%的加速
                            MainScene.Instance.player.playerData.moveSpeed += MainScene.Instance.player.playerData.moveSpeed*0.2f;

                            var player = MainScene.Instance.player;

                            // RunEffect is created at the player's position, parented to the
                            // player with its scale, and told to follow the player's transform.
                            ModuleManager.Instance.effectManager
                                   .CreateEffect("RunEffect", player.transform.position, Quaternion.identity, player.transform.localScale, player.transform,10)
                                   .GetComponent<RunEffectCtrl>()
                                   .SetTarget(player.transform,0);

                            // After 10000 ms the move speed is reset to the base value in
                            // StaticConstVariable.playerData, not divided back. Any other speed
                            // change made during those 10 seconds is lost. The task id is handed
                            // to the player, which cancels the reset on death (ClearAllDelayEvent).
                            int taskId=ModuleManager.Instance.timeManager.AddSchedule(new TimeManager.TaskEvent(() =>
                            {
                                MainScene.Instance.player.playerData.moveSpeed = StaticConstVariable.playerData.moveSpeed;
                            }),10000);

                            ((PlayerCtrl)player).AddDelayEvent(taskId);

                            // The window closes only after the revive, the boost, the effect and
                            // the scheduled reset are all set up.
                            ModuleManager.Instance.windowManager.CloseWindow(selfType);
                        }
                        else
                        {
                            // With too few diamonds, only a tip opens. The window and its
                            // countdown keep running, so the player can still be revived when the
                            // count hits zero.
                            TipsWindow tipsWindow = ModuleManager.Instance.windowManager.OpenWindow(WindowType.TipsWindow) as TipsWindow;
                            tipsWindow.Init("钻石不足");
                        }
                       
                    });
                    break;
                case "BackBtn":
                    buttonList[i].onClick.AddListener(() =>
                    {
                        // Leaving closes this window and the game window, then returns to the
                        // start scene.
                        ModuleManager.Instance.windowManager.CloseWindow(selfType);
                        ModuleManager.Instance.windowManager.CloseWindow(WindowType.GameWindow);
                        ModuleManager.Instance.sceneMgr.GotoStart();
                    });
                    break;  
                default:
                    break;
            }
        }
    }

    public void Init(string name,int playerId)
    {
        // The killer's name sits inside a rich-text color tag, which renders only if the Text
        // component has rich text enabled.
        this.TittleText.text = "很遗憾，你被<color=red>" +name+"</color>杀死了";
        TransformHelper.FindChildByName(transform, "NeedDiamondText").GetComponent<Text>().text = "-" + needDiamondCount;
        // The count resets to 3, so every call to Init starts a full three-second countdown.
        count = 3;
        this.playerId = playerId;
        //开启协程
        coroutine= ReliveWindowCtrl.Instance.StartCoroutine(ChangeTime(playerId));
        //玩家死亡
        MainScene.Instance.PlayerDie(playerId,false);
        // The fail sound plays after the player has been marked dead.
        ModuleManager.Instance.audioManger.PlayFailAudio();
    }

    /// <summary>
    /// Trace: the text shows 3, then 2, 1 and 0 at one-second intervals. At 0, about three seconds
    /// after Init, it revives the same playerId, closes the window and ends with yield break.
    /// </summary>
    private IEnumerator ChangeTime(int playerId)
    {
        timeText.text = $"{count}";
        while (true)
        {
            yield return wait;
            count--;
            timeText.text = $"{count}";
            // Using <= rather than == also stops the loop after the first tick if count was
            // already zero or below.
            if (count <= 0)
            {
                MainScene.Instance.PlayerReliveByPlayerId(playerId);
                ModuleManager.Instance.windowManager.CloseWindow(selfType);
                yield break;
            }
        }

    }
}
