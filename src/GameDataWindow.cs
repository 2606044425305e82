/*
 * Resident coin and diamond counter on the Tips layer. RegisterUIEvent finds the two texts and
 * their ScaleEffect pulses, subscribes to the gameData event and dispatches it at once. That call
 * makes UpdateGameData copy the stored totals from StaticConstVariable.gameData. AddCoin and
 * AddDiamond raise only local float copies and pulse the icon, without touching the stored totals.
 * The next gameData dispatch overwrites those copies. The AddCoinBtn click plays a reward video.
 * On success it opens RewardWindow with the configured coin reward, counts and saves the watch,
 * and uploads an analytics event.
 */
using Framework;
using Game.View;
using Helper;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class GameDataWindow : BaseWindow
{
    private ScaleEffect coinEffect;
    private ScaleEffect daimondEffect;
    private Text CoinText;
    /// <summary>
    /// Local running total; the display drops the fraction, and UpdateGameData resets it.
    /// </summary>
    private float gameDataCoin;
    private Text DiamondText;
    private float gameDataDiamond;
    public GameDataWindow()
    {
        selfType = WindowType.GameDataWindow;
        scenesType = ScenesType.Tips;
        // Unlike the other windows here, this one is marked resident.
        resident = true;
        resName = "GameDataWindow/GameDataWindow";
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
        CoinText = GetControl<Text>("CoinText");
        DiamondText = GetControl<Text>("DiamondText");
        coinEffect = TransformHelper.FindChildByName(transform, "Coin").GetComponent<ScaleEffect>();
        daimondEffect = TransformHelper.FindChildByName(transform, "Diamond").GetComponent<ScaleEffect>();
        ModuleManager.Instance.gameDataEvent.AddEventListener(EventId.gameData, (string value) =>
        {
            UpdateGameData();
        });
        // Dispatching right after subscribing fills both texts now instead of waiting for the next
        // data change.
        ModuleManager.Instance.gameDataEvent.Dispatch(EventId.gameData);
    }

    protected override void OnClick(string btnName)
    {
        base.OnClick(btnName);
        if (btnName == "AddCoinBtn")
        {
            ModuleManager.Instance.advManager.ShowVideo();
            // Listeners for RewardSucccess are removed before this one is added, so earlier clicks
            // do not leave a second reward handler registered.
            ModuleManager.Instance.adEvent.RemoveEventListener(AdEventId.RewardSucccess);
            ModuleManager.Instance.adEvent.AddEventListener(AdEventId.RewardSucccess, (string value) =>
            {
                var em = (RewardWindow)ModuleManager.Instance.windowManager.OpenWindow(WindowType.RewardWindow);
                var t = new SignReward
                {
                    Coin = StaticConstVariable.gameInit.watchAdRewardCoin
                };
                em.Init(t, false);
                // The watch count rises before the save and the upload. The first watch of the day
                // turns 0 into 1 and sends times "1".
                StaticConstVariable.todaySign.wathchRewardVideo++;
                ModuleManager.Instance.signRewardManager.Write();
                Dictionary<string, string> dic = new Dictionary<string, string>();
                dic.Add("scene", "直接获得金币");
                dic.Add("adid", "YOUR_AD_PLACEMENT_ID");
                dic.Add("times", StaticConstVariable.todaySign.wathchRewardVideo.ToString());
                ModuleManager.Instance.uploadEventManager.UploadEvent("show.ad.reward", dic);
            });

        }
    }
    public void AddCoin(float coin)
    {
        // Example: with 10.0 shown, AddCoin(2.7) makes 12.7 and the text reads "12", since the
        // cast truncates.
        gameDataCoin += coin;
        coinEffect.PlayAni();
        CoinText.text = ((int)gameDataCoin).ToString();
    }
    public void AddDiamond(float diamond)
    {
        gameDataDiamond += diamond;
        daimondEffect.PlayAni();
        DiamondText.text = ((int)gameDataDiamond).ToString();
    }
    public Transform Coin
    {
        get
        {
            // Looked up again on each access rather than cached.
            return TransformHelper.FindChildByName(transform, "Coin");
        }
    }
    public Transform Diamond
    {
        get
        {
            return TransformHelper.FindChildByName(transform, "Diamond");
        }
    }
    /// <summary>
    /// Pulls the stored totals and drops any local amounts added since the last dispatch.
    /// </summary>
    private void UpdateGameData()
    {
        Print.Log("StaticConstVariable.gameData.coin  " + StaticConstVariable.gameData.coin);
        Print.Log("StaticConstVariable.gameData.diamond  " + StaticConstVariable.gameData.diamond);
        gameDataCoin = StaticConstVariable.gameData.coin;
        gameDataDiamond = StaticConstVariable.gameData.diamond;
        CoinText.text = StaticConstVariable.gameData.coin.ToString();
        DiamondText.text = StaticConstVariable.gameData.diamond.ToString();
    }
}
