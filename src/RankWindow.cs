/*
 * Builds and runs the end-of-match results window. Once the buttons are wired, Inti takes a win or
 * loss from the two team scores and picks experience and coins by the player's rank tier. It then
 * fills the ranking list, commits the experience through the level manager and animates the level
 * bar. Coins are claimed plainly or, after a rewarded video, multiplied by the TurntableCtrl
 * pointer, which Update shows every frame. Both claim paths animate coins into the GameDataWindow,
 * then after a delay add them to the saved game data, write it and open TreasureWindow. AddLevel
 * updates StaticConstVariable.gameData before the bar coroutines compare against it.
 */
using Game.View;
using Game.Module;
using Helper;
using Common;
using Event;
using System;
using System.Collections;
using LitJson;
using UnityEngine;
using System.Collections.Generic;
using UnityEngine.UI;

public class RankWindow : BaseWindow
{
    /// <summary>
    /// Label for the multiplied coin reward; Inti assigns it, and Update writes to it every frame.
    /// </summary>
    Text ADCoinText;
    Text LevelProgerssText;
    Image LevelProgressFront;

    /// <summary>
    /// Result of AddLevel: true when the experience gain raised the player's level, so
    /// UpgradeAnimation first fills the bar of the level just left.
    /// </summary>
    bool isUpGrade;
    /// <summary>
    /// Progress the bar animates from, captured before AddLevel changes the stored progress; the
    /// coroutines then step it toward the stored value.
    /// </summary>
    float currentExp = 0;
    /// <summary>
    /// Signed experience per second for the bar; Inti sets it equal to the gain, so each animation
    /// takes about one second and a loss drains the bar.
    /// </summary>
    float upgradeSpeed = 30f;
    /// <summary>
    /// Default only; Inti replaces it with the tier reward before any label or claim uses it.
    /// </summary>
    int rewardCoin = 50;
    /// <summary>
    /// Default only; Inti replaces it with the tier gain before passing it to AddLevel.
    /// </summary>
    int exeperience = 30;

    public RankWindow() : base()
    {
        selfType = WindowType.RankWindow;
        scenesType = ScenesType.None;
        resident = false;
        // Resource path the window prefab is loaded from; resident false leaves the window
        // non-resident.
        resName = "GameWindow/RankWindow";
    }

    public override void Update(float deltaTime)
    {
        // Reads the turntable every frame so the label follows the swinging pointer, e.g.
        // rewardCoin 200 in the 5x zone shows 1000; CheckMulitple also clamps the turntable if it
        // has passed its bounds.
        base.Update(deltaTime);
        var multiple = TurntableCtrl.Instance.CheckMulitple();
        ADCoinText.text = (rewardCoin * multiple).ToString();

    }

    protected override void Awake()
    {
        base.Awake();
        // Plays the opening animation on the BG child, then ends the match in MainScene before the
        // results are shown.
        MonoSingleton<ModuleManager>.Instance.animationManager.OpenWindowAnimation(transform.FindChildByName("BG"));
        MainScene.Instance.GameOver();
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

    /// <summary>
    /// Wires each button by its GameObject name (names not listed get no listener), then runs Inti,
    /// so results layout happens after wiring.
    /// </summary>
    protected override void RegisterUIEvent()
    {
        base.RegisterUIEvent();
        for (var i = 0; i < buttonList.Length; i++)
        {
            var name = buttonList[i].name;
            switch (name)
            {
                case "BackBtn":
                    // Returns to the start scene: reclaims effects, switches scene, frees unused
                    // assets and forces a collection, then closes this window, GameWindow and
                    // ReliveWindow.
                    buttonList[i].onClick.AddListener(delegate 
                    {
                        MonoSingleton<ModuleManager>.Instance.effectManager.CollectAllEffect();
                        SceneMgr.Instance.GotoStart();
                        Resources.UnloadUnusedAssets();
                        GC.Collect();
                        MonoSingleton<ModuleManager>.Instance.windowManager.CloseWindow(selfType);
                        MonoSingleton<ModuleManager>.Instance.windowManager.CloseWindow(WindowType.GameWindow);
                        MonoSingleton<ModuleManager>.Instance.windowManager.CloseWindow(WindowType.ReliveWindow);
                    });
                    break;
                case "ADBtn":
                    buttonList[i].onClick.AddListener(delegate 
                    {
                        MonoSingleton<ModuleManager>.Instance.advManager.ShowVideo();
                        // Clears any earlier RewardSucccess handler so only the one below runs
                        // when the video reward arrives, even after repeated clicks.
                        MonoSingleton<ModuleManager>.Instance.adEvent.RemoveEventListener(AdEventId.RewardSucccess);
                        MonoSingleton<ModuleManager>.Instance.adEvent.AddEventListener(AdEventId.RewardSucccess,delegate(string value)
                        {
                            MainScene.Instance.isWathcRewardVideo = true;

                            MonoSingleton<ModuleManager>.Instance.audioManger.PlayCoin_increaingAudio();
                            // Disabling both buttons stops the reward from being claimed a second
                            // time by either path.
                            transform.FindChildByName("ADBtn").GetComponent<Button>().enabled = false;
                            transform.FindChildByName("ContinueBtn").GetComponent<Button>().enabled = false;
                            // Stopping the turntable first fixes the pointer, so the multiplier
                            // read next matches the one the player sees.
                            TurntableCtrl.Instance.StopRotate();
                            transform.FindChildByName("ADBtn").GetComponent<UIScale>().StopAnimate();
                            var multiple = TurntableCtrl.Instance.CheckMulitple();
                            int allTime = 50;
                            // Per-step share of the reward: with rewardCoin 200 and multiplier 5,
                            // meiyige = 1000 / 50 = 20, which the animation callback passes to
                            // AddCoin.
                            var meiyige = rewardCoin * multiple / (float)allTime;

                            var gameDataWindow = MonoSingleton<ModuleManager>.Instance.windowManager.gameDataWindow;
                            CoinCollectMgr.Instance.PlayAnimation(transform.FindChildByName("ADBtn"),gameDataWindow.Coin,delegate
                            {
                                gameDataWindow.AddCoin(meiyige);
                            },allTime,CoinOrDiamond.Coin);

                            // The saved total is raised separately from the animated display, by
                            // the full rewardCoin times multiple, then written and TreasureWindow
                            // opened once the 3000 delay passes.
                            MonoSingleton<ModuleManager>.Instance.timeManager.AddSchedule(delegate {
                                StaticConstVariable.gameData.coin += rewardCoin * multiple;
                                MonoSingleton<ModuleManager>.Instance.gameDataMgr.Write(true);
                                MonoSingleton<ModuleManager>.Instance.windowManager.OpenWindow(WindowType.TreasureWindow);
                            },3000);
                        });

                        // 抛出事件
                        Dictionary<string, string> properties = new Dictionary<string, string>();
                        properties.Add("btn_name",name);
                        MonoSingleton<ModuleManager>.Instance.uploadEventManager.UploadEvent("click.finish.popup",properties);

                        // The daily video count is raised and written when the video is requested,
                        // before success is reported; the upload below reports this updated count.
                        StaticConstVariable.todaySign.wathchRewardVideo++;
                        MonoSingleton<ModuleManager>.Instance.signRewardManager.Write();
                        
                        Dictionary<string, string> propertyEvent = new Dictionary<string, string>();
                        propertyEvent.Add("scene","结算N倍领取");
                        propertyEvent.Add("adid","YOUR_REWARD_AD_ID");
                        propertyEvent.Add("times",StaticConstVariable.todaySign.wathchRewardVideo.ToString());
                        MonoSingleton<ModuleManager>.Instance.uploadEventManager.UploadEvent("show.ad.reward",propertyEvent);

                    });
                    break;
                case "ContinueBtn":
                    buttonList[i].onClick.AddListener(delegate 
                    {
                        // The plain claim also disables both buttons so neither path can run
                        // again.
                        transform.FindChildByName("ADBtn").GetComponent<Button>().enabled = false;
                        transform.FindChildByName("ContinueBtn").GetComponent<Button>().enabled = false;
                        MonoSingleton<ModuleManager>.Instance.audioManger.PlayCoin_increaingAudio();
                        int allTime = 25;
                        // Base reward split over 25 steps without any multiplier, e.g. 200 / 25 =
                        // 8 per callback.
                        var meiyige = rewardCoin / (float)allTime;

                        var gameDataWindow = MonoSingleton<ModuleManager>.Instance.windowManager.gameDataWindow;
                        CoinCollectMgr.Instance.PlayAnimation(transform.FindChildByName("ContinueBtn"),gameDataWindow.Coin,delegate
                        {
                            gameDataWindow.AddCoin(meiyige);
                        },allTime,CoinOrDiamond.Coin);

                        // Same delayed commit as the video path but with the unmultiplied
                        // rewardCoin.
                        MonoSingleton<ModuleManager>.Instance.timeManager.AddSchedule(delegate {
                            StaticConstVariable.gameData.coin += rewardCoin;
                            MonoSingleton<ModuleManager>.Instance.gameDataMgr.Write(true);
                            MonoSingleton<ModuleManager>.Instance.windowManager.OpenWindow(WindowType.TreasureWindow);
                        },3000);

                        Dictionary<string, string> properties = new Dictionary<string, string>();
                        properties.Add("btn_name",name);
                        MonoSingleton<ModuleManager>.Instance.uploadEventManager.UploadEvent("click.finish.popup",properties);

                    
                    });
                    break;
            }     
            
        }

        Inti();
    }

    /// <summary>
    /// Lays out the results: opens GameDataWindow, which both claim paths read, and schedules
    /// ContinueBtn to appear after 3000. It then uploads the mode event, sets rewards by outcome
    /// and tier, fills the list and level panels, and queues the bar animation and list scroll.
    /// </summary>
    void Inti()
    {
        MonoSingleton<ModuleManager>.Instance.windowManager.OpenWindow(WindowType.GameDataWindow);
        MonoSingleton<ModuleManager>.Instance.timeManager.AddSchedule(delegate{
            transform.FindChildByName("ContinueBtn").gameObject.SetActive(true);
        },3000);

        if(StaticConstVariable.isRandom)
        {
            //游戏模式事件统计
            Dictionary<string, string> properties = new Dictionary<string, string>();
            properties.Add("mode",StaticConstVariable.gameMode.ToString());
            MonoSingleton<ModuleManager>.Instance.uploadEventManager.UploadEvent("click.finish.random.mode",properties);
        }else
        {
            //游戏模式事件统计
            Dictionary<string, string> properties = new Dictionary<string, string>();
            properties.Add("mode",StaticConstVariable.gameMode.ToString());
            MonoSingleton<ModuleManager>.Instance.uploadEventManager.UploadEvent("click.finish.active.mode",properties);
        }

        GameWindow gamewindow = (GameWindow)MonoSingleton<ModuleManager>.Instance.windowManager.GetWindow(WindowType.GameWindow);
        // Rank tier of the local player; tiers 0, 1 and 2 get bonus experience and coins, any
        // other value takes the base case.
        int rankLevel = MainScene.Instance.GetRankLevel(MainScene.Instance.player);
    
        //修改胜利经验
        var currentLv = MonoSingleton<ModuleManager>.Instance.playerLevelManager.GetCurrentPlayerLevel();
        var growthScale = currentLv.GrowthScale;

        //判断左右
        if(gamewindow.friendScore >= gamewindow.ememySocre)
        {
            

            if(rankLevel == 0)
            {
                // Win tier 0 gain scales with GrowthScale: at 1.2 it is (int)(60 + 30 + 30) = 120.
                // The 25 shown in KillText and HookText is the same bonus term before scaling.
                exeperience = (int)(50f * growthScale + 25f * growthScale + 25f * growthScale);
                rewardCoin = 200;
                transform.FindChildByName("KillImage").GetComponent<Image>().sprite = MonoSingleton<ModuleManager>.Instance.resManager.LoadSprite(WindowType.RankWindow.ToString(),"Kill1");
                transform.FindChildByName("HookImage").GetComponent<Image>().sprite = MonoSingleton<ModuleManager>.Instance.resManager.LoadSprite(WindowType.RankWindow.ToString(),"Hook1");
                transform.FindChildByName("KillText").GetComponent<Text>().text = 25.ToString();
                transform.FindChildByName("HookText").GetComponent<Text>().text = 25.ToString();
            }else if(rankLevel == 1)
            {
                // Win tier 1: base 50 plus two bonuses of 10, all scaled, e.g. GrowthScale 1 gives
                // 70 and 170 coins.
                exeperience = (int)(50f * growthScale + 10f * growthScale + 10f * growthScale);
                rewardCoin = 170;
                transform.FindChildByName("KillImage").GetComponent<Image>().sprite = MonoSingleton<ModuleManager>.Instance.resManager.LoadSprite(WindowType.RankWindow.ToString(),"Kill2");
                transform.FindChildByName("HookImage").GetComponent<Image>().sprite = MonoSingleton<ModuleManager>.Instance.resManager.LoadSprite(WindowType.RankWindow.ToString(),"Hook2");
                transform.FindChildByName("KillText").GetComponent<Text>().text = 10.ToString();
                transform.FindChildByName("HookText").GetComponent<Text>().text = 10.ToString();

            }else if(rankLevel == 2)
            {
                exeperience = (int)(50f * growthScale + 5f * growthScale + 5f * growthScale);
                rewardCoin = 160;
                transform.FindChildByName("KillImage").GetComponent<Image>().sprite = MonoSingleton<ModuleManager>.Instance.resManager.LoadSprite(WindowType.RankWindow.ToString(),"Kill3");
                transform.FindChildByName("HookImage").GetComponent<Image>().sprite = MonoSingleton<ModuleManager>.Instance.resManager.LoadSprite(WindowType.RankWindow.ToString(),"Hook3");
                transform.FindChildByName("KillText").GetComponent<Text>().text = 5.ToString();
                transform.FindChildByName("HookText").GetComponent<Text>().text = 5.ToString();
            }
            else
            {
                // Win outside the top three: only the scaled base 50, and the kill and hook bonus
                // panels are hidden.
                exeperience = (int)(50 * growthScale);
                rewardCoin = 100;
                transform.FindChildByName("KillBG").gameObject.SetActive(false);
                transform.FindChildByName("HookBG").gameObject.SetActive(false);
            }

            // Gain per second equals the gain itself, so the bar covers the whole change in about
            // one second.
            upgradeSpeed = exeperience;
            transform.FindChildByName("Win").gameObject.SetActive(true);

        }else 
        {
            transform.FindChildByName("WinBG").gameObject.SetActive(false);

            if(rankLevel == 0)
            {
                // Loss tier 0: a fixed 150 penalty offset by two scaled bonuses, e.g. GrowthScale
                // 1 gives -150 + 25 + 25 = -100.
                exeperience = (int)(-150f + 25f * growthScale + 25f * growthScale);
                rewardCoin = 150;
                transform.FindChildByName("KillImage").GetComponent<Image>().sprite = MonoSingleton<ModuleManager>.Instance.resManager.LoadSprite(WindowType.RankWindow.ToString(),"Kill1");
                transform.FindChildByName("HookImage").GetComponent<Image>().sprite = MonoSingleton<ModuleManager>.Instance.resManager.LoadSprite(WindowType.RankWindow.ToString(),"Hook1");
                transform.FindChildByName("KillText").GetComponent<Text>().text = 25.ToString();
                transform.FindChildByName("HookText").GetComponent<Text>().text = 25.ToString();
            }else if(rankLevel == 1)
            {
                exeperience = (int)(-150f + 10f * growthScale + 10f * growthScale);
                rewardCoin = 120;
                transform.FindChildByName("KillImage").GetComponent<Image>().sprite = MonoSingleton<ModuleManager>.Instance.resManager.LoadSprite(WindowType.RankWindow.ToString(),"Kill2");
                transform.FindChildByName("HookImage").GetComponent<Image>().sprite = MonoSingleton<ModuleManager>.Instance.resManager.LoadSprite(WindowType.RankWindow.ToString(),"Hook2");
                transform.FindChildByName("KillText").GetComponent<Text>().text = 10.ToString();
                transform.FindChildByName("HookText").GetComponent<Text>().text = 10.ToString();

            }else if(rankLevel == 2)
            {
                exeperience = (int)(-150f + 5f * growthScale + 5f * growthScale);
                rewardCoin = 110;
                transform.FindChildByName("KillImage").GetComponent<Image>().sprite = MonoSingleton<ModuleManager>.Instance.resManager.LoadSprite(WindowType.RankWindow.ToString(),"Kill3");
                transform.FindChildByName("HookImage").GetComponent<Image>().sprite = MonoSingleton<ModuleManager>.Instance.resManager.LoadSprite(WindowType.RankWindow.ToString(),"Hook3");
                transform.FindChildByName("KillText").GetComponent<Text>().text = 5.ToString();
                transform.FindChildByName("HookText").GetComponent<Text>().text = 5.ToString();
            }
            else
            {
                // Loss outside the top three: a flat -150 with no GrowthScale term.
                exeperience = -150;
                rewardCoin = 100;
                transform.FindChildByName("KillBG").gameObject.SetActive(false);
                transform.FindChildByName("HookBG").gameObject.SetActive(false);
            }
            // Negative on a loss, which makes DecreaseLevelAnimation step currentExp downward.
            upgradeSpeed = exeperience;
            transform.FindChildByName("Fail").gameObject.SetActive(true);
            
            
        }

        // 清除连击记录
        DoubleKillManager.Instance.Clear();
        var playerData = MainScene.Instance.player.playerData;

        transform.FindChildByName("RankText").GetComponent<Text>().text = 50.ToString();
        ADCoinText = transform.FindChildByName("ADCoinText").GetComponent<Text>();

        MonoSingleton<ModuleManager>.Instance.audioManger.PlayWinAudio();

        var item = transform.FindChildByName("Item").gameObject;
        var itemContent = transform.FindChildByName("ItemContent");
        // One row per entry in playerBaseList, cloned from the Item template; the list order gives
        // the rank shown, i + 1.
        for (int i = 0; i < MainScene.Instance.playerBaseList.Count; i++)
        {
            GameObject go = GameObject.Instantiate(item);
            go.transform.SetParent(itemContent);
            go.SetActive(true);
            PlayerBase playerBase = MainScene.Instance.playerBaseList[i];

            Text txtRank = go.transform.FindChildByName("Rank").GetComponent<Text>();
            Text txtName = go.transform.FindChildByName("PlayerName").GetComponent<Text>();
            Text txtKillnum = go.transform.FindChildByName("KillEnemyCount").GetComponent<Text>();

            // Player id 0 is marked with PlayerFlag.
            if(playerBase.playerData.playerId == 0)
            {
                go.transform.FindChildByName("PlayerFlag").gameObject.SetActive(true);
            }

            txtRank.text = (i + 1).ToString();
            txtName.text = playerBase.playerData.playerName.ToString();
            txtKillnum.text = playerBase.playerData.killEnemyCount.ToString();

            if(MainScene.Instance.playerBaseList[i].gameObject.tag == "Friend")
            {
                // Rows for objects tagged Friend get a green-cyan rank and name, all others
                // orange.
                var friendColor = new Color(0,255/255f, 0.917f,255f/255f);
                txtRank.color = friendColor;
                txtName.color = friendColor;
            }else
            {
                var enemyColor = new Color(227/255f,131/255f,37/255f,255/255f);
                txtRank.color = enemyColor;
                txtName.color = enemyColor;
            }

        }

        transform.FindChildByName("RewardCoinText").GetComponent<Text>().text = rewardCoin.ToString();
        transform.FindChildByName("RightCoinText").GetComponent<Text>().text = rewardCoin.ToString();

        // Captured before AddLevel so the bar starts from the progress held before this match.
        currentExp = StaticConstVariable.gameData.currentLevelProgress;
        isUpGrade = MonoSingleton<ModuleManager>.Instance.playerLevelManager.AddLevel(exeperience);
        // Read after AddLevel, so this is the level the player now holds; the list is indexed from
        // zero while playerLevel starts at one.
        PlayerLevel playerLevel = StaticConstVariable.playerLevelList[StaticConstVariable.gameData.playerLevel - 1];

        var curImg = transform.FindChildByName("CurrentLevle").GetComponent<Image>();
        curImg.sprite = MonoSingleton<ModuleManager>.Instance.resManager.LoadSprite("PlayerLevel","S_" + playerLevel.LevelName);
        curImg.SetNativeSize();

        var curNumImg =  transform.FindChildByName("CurrentLevelMin").GetComponent<Image>();
        curNumImg.sprite = MonoSingleton<ModuleManager>.Instance.resManager.LoadSprite("PlayerLevel",playerLevel.LevelMinNum.ToString());
        curNumImg.SetNativeSize();
            
        transform.FindChildByName("CurrentLevelName").GetComponent<Text>().text = playerLevel.LevelName;
        LevelProgerssText = transform.FindChildByName("LevelProgerssText").GetComponent<Text>();
        LevelProgressFront = transform.FindChildByName("LevelProgressFront").GetComponent<Image>();
        LevelProgerssText.text = string.Format("{0}/{1}",(int)currentExp,playerLevel.NeedExperience);
        LevelProgressFront.fillAmount = currentExp / playerLevel.NeedExperience;

        // Index playerLevel is the entry after the current level, used for the next-level badge
        // and its reward preview.
        playerLevel = StaticConstVariable.playerLevelList[StaticConstVariable.gameData.playerLevel];

        var nextImg = transform.FindChildByName("NextLevel").GetComponent<Image>();
        nextImg.sprite = MonoSingleton<ModuleManager>.Instance.resManager.LoadSprite("PlayerLevel","S_" + playerLevel.LevelName);
        nextImg.SetNativeSize();

        var nextNumImg =  transform.FindChildByName("NextLevelMin").GetComponent<Image>();
        nextNumImg.sprite = MonoSingleton<ModuleManager>.Instance.resManager.LoadSprite("PlayerLevel",playerLevel.LevelMinNum.ToString());
        nextNumImg.SetNativeSize();
            
        transform.FindChildByName("NextLevelName").GetComponent<Text>().text = playerLevel.LevelName;
        // A zero RewardCoin means the next level's reward is shown as diamonds instead of coins.
        if(playerLevel.RewardCoin != 0)
        {
            transform.FindChildByName("RewardImage").GetComponent<Image>().sprite = MonoSingleton<ModuleManager>.Instance.resManager.LoadSprite("Common","Coin");
            transform.FindChildByName("BeGetRewardCount").GetComponent<Text>().text = playerLevel.RewardCoin.ToString();
        }else
        {
            transform.FindChildByName("RewardImage").GetComponent<Image>().sprite = MonoSingleton<ModuleManager>.Instance.resManager.LoadSprite("Common","Diamond");
            transform.FindChildByName("BeGetRewardCount").GetComponent<Text>().text = playerLevel.RewardDiamond.ToString();
        }

        gamewindow = (GameWindow)MonoSingleton<ModuleManager>.Instance.windowManager.GetWindow(WindowType.GameWindow);
        // Repeats the win test so a win fills the bar and a loss drains it; both start after the
        // 2000 delay, once the mask is hidden.
        if(gamewindow.friendScore >= gamewindow.ememySocre)
        {
            MonoSingleton<ModuleManager>.Instance.timeManager.AddSchedule(delegate{
            
                transform.FindChildByName("Mask").gameObject.SetActive(false);
                MonoSingleton<ModuleManager>.Instance.timeManager.StartCoroutine(UpgradeAnimation());
            },2000);

        }else
        {
            MonoSingleton<ModuleManager>.Instance.timeManager.AddSchedule(delegate{
                transform.FindChildByName("Mask").gameObject.SetActive(false);
                MonoSingleton<ModuleManager>.Instance.timeManager.StartCoroutine(DecreaseLevelAnimation());
            },2000);
        }


        // Runs at once, so the list scroll happens while the level animation is still waiting.
        MonoSingleton<ModuleManager>.Instance.timeManager.StartCoroutine(TurnToPage());
    }

    /// <summary>
    /// Animates a gain. After a level-up it first fills toward the previous level's NeedExperience,
    /// then resets to 0. It then rises until currentExp reaches the stored progress and dispatches
    /// playerLevelUp.
    /// </summary>
    IEnumerator UpgradeAnimation()
    {
        var playerLevel = StaticConstVariable.playerLevelList[StaticConstVariable.gameData.playerLevel - 1];
        MonoSingleton<ModuleManager>.Instance.audioManger.PlayClass_upAudio();

        while (true)
        {
            if (isUpGrade)
            {
                
                // The level the player left; index playerLevel - 2 is one below the current level.
                var lastPlayerLevel = StaticConstVariable.playerLevelList[StaticConstVariable.gameData.playerLevel - 2];
                currentExp += Time.deltaTime * upgradeSpeed;

                LevelProgressFront.fillAmount = currentExp / lastPlayerLevel.NeedExperience;
                LevelProgerssText.text = string.Format("{0}/{1}",(int)currentExp,lastPlayerLevel.NeedExperience);

                // The end test runs after the yield, so the last drawn value can pass the target
                // by up to one frame's step.
                yield return null;

                if (currentExp >= lastPlayerLevel.NeedExperience)
                {
                    currentExp = 0;
                    isUpGrade = false;
                }
                
            }
            else
            {
                
                currentExp += Time.deltaTime * upgradeSpeed;
                LevelProgressFront.fillAmount = currentExp / playerLevel.NeedExperience;
                LevelProgerssText.text = string.Format("{0}/{1}",(int)currentExp,playerLevel.NeedExperience);

                yield return null;

                // Stops at the progress AddLevel stored, i.e. the old progress plus the gain in
                // the ordinary case.
                if (currentExp >= StaticConstVariable.gameData.currentLevelProgress)
                {
                    break;
                }
            }
        }
        MonoSingleton<ModuleManager>.Instance.gameDataEvent.Dispatch(EventId.playerLevelUp);
    }

    /// <summary>
    /// Animates a loss. upgradeSpeed is negative here, so currentExp falls each frame until it
    /// reaches the stored progress, where it is snapped and redrawn. Reaching zero also ends the
    /// loop. Either way playerLevelUp is dispatched.
    /// </summary>
    IEnumerator DecreaseLevelAnimation()
    {
        var playerLevel = StaticConstVariable.playerLevelList[StaticConstVariable.gameData.playerLevel - 1];
        MonoSingleton<ModuleManager>.Instance.audioManger.PlayClass_upAudio();
        while(true)
        {
            if(currentExp <= 0)
            {
                break;
            }
            currentExp += Time.deltaTime * upgradeSpeed;
            LevelProgressFront.fillAmount = currentExp / playerLevel.NeedExperience;
            LevelProgerssText.text = string.Format("{0}/{1}",(int)currentExp,playerLevel.NeedExperience);

            yield return null;

            // Snapping to the stored progress removes the overshoot from the last frame's step.
            if(currentExp <= StaticConstVariable.gameData.currentLevelProgress)
            {
                currentExp = StaticConstVariable.gameData.currentLevelProgress;
                LevelProgerssText.text = string.Format("{0}/{1}",(int)currentExp,playerLevel.NeedExperience);

                break;
            }
        }
        MonoSingleton<ModuleManager>.Instance.gameDataEvent.Dispatch(EventId.playerLevelUp);
    }

    /// <summary>
    /// After one second, scrolls the ranking list so the player's row comes into view: y = 27.7 ×
    /// (rank + 1), e.g. rank 2 gives 83.1.
    /// </summary>
    IEnumerator TurnToPage()
    {
        yield return new WaitForSeconds(1f);
        var index = MainScene.Instance.GetRankLevel(MainScene.Instance.player) + 1;
        Print.Log("index"+"  "+index);
        Print.Log("Vector3"+"  "+new Vector3(0,27.7f * index,0));
        transform.FindChildByName("ItemContent").GetComponent<RectTransform>().anchoredPosition =new Vector3(0,27.7f * index ,0);
    }
}
