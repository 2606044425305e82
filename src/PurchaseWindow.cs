/*
 * Confirms buying one skin with coins. Init must be called first: it stores the price, skin id and
 * purchase type, and it shows the price and image. RegisterUIEvent wires the back button to close
 * the window. It wires the purchase button to a handler that, for the stored type, buys and equips
 * the skin through the matching skin manager and saves it. The handler then subtracts the price
 * from the player's coins, saves game data, dispatches events, uploads an analytics event and
 * closes the window.
 */
using Game.View;
using Helper;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
public class PurchaseWindow : BaseWindow
{
    /// <summary>
    /// Set by Init and read when the purchase button is clicked; it selects which skin manager
    /// handles the purchase.
    /// </summary>
    PurchaseType purchaseType;
    /// <summary>
    /// Skin id passed to the manager and price subtracted from coins, both stored by Init.
    /// </summary>
    int id, coinCount;
    public PurchaseWindow()
    {
        selfType = WindowType.PurchaseWindow;
        scenesType = ScenesType.None;
        resident = false;
        resName = "PurchaseWindow/PurchaseWindow";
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
        // Buttons are matched by GameObject name; any button not named BackBtn or PurchaseBtn gets
        // no listener.
        for (int i = 0; i < buttonList.Length; i++)
        {
            switch (buttonList[i].name)
            {
                case "BackBtn":
                    buttonList[i].onClick.AddListener(() =>
                    {
                        CloseMyself();
                    });
                    break;
                case "PurchaseBtn":
                    buttonList[i].onClick.AddListener(() =>
                    {
                        // Each case runs the same sequence with a different manager.
                        // PurchaseSkinById buys the skin, ClickToUse makes it the one in use and
                        // Write saves the skin state. The handler then subtracts coinCount and
                        // saves game data with Write(true). The stored price is subtracted as it
                        // is, with no comparison against the current coin balance here.
                        switch (purchaseType)
                        {
                            case PurchaseType.Weapon:
                                ModuleManager.Instance.weaponSkinMgr.PurchaseSkinById(id);
                                ModuleManager.Instance.weaponSkinMgr.ClickToUse(id);
                                ModuleManager.Instance.weaponSkinMgr.Write();
                                StaticConstVariable.gameData.coin -= coinCount;
                                ModuleManager.Instance.gameDataMgr.Write(true);
                                // The purchase event is dispatched only after both the skin state
                                // and the game data have been written.
                                ModuleManager.Instance.gameDataEvent.Dispatch(EventId.purchase);
                                Dictionary<string, string> argu = new Dictionary<string, string>();
                                // skin_name joins type and id, e.g. Weapon with id 3 gives
                                // "Weapon_3"; get_way is always Coin from this window.
                                argu.Add("skin_name", purchaseType + "_" + id);
                                argu.Add("skin_type", purchaseType.ToString());
                                argu.Add("get_way", "Coin");
                                ModuleManager.Instance.uploadEventManager.UploadEvent("get.shop.skin", argu);
                                break;
                            case PurchaseType.Hook:
                                // Same steps as the weapon case, using hookSkinMgr.
                                ModuleManager.Instance.hookSkinMgr.PurchaseSkinById(id);
                                ModuleManager.Instance.hookSkinMgr.ClickToUse(id);
                                ModuleManager.Instance.hookSkinMgr.Write();
                                StaticConstVariable.gameData.coin -= coinCount;
                                ModuleManager.Instance.gameDataMgr.Write(true);
                                ModuleManager.Instance.gameDataEvent.Dispatch(EventId.purchase);
                                Dictionary<string, string> argu1 = new Dictionary<string, string>();
                                argu1.Add("skin_name", purchaseType + "_" + id);
                                argu1.Add("skin_type", purchaseType.ToString());
                                argu1.Add("get_way", "Coin");
                                ModuleManager.Instance.uploadEventManager.UploadEvent("get.shop.skin", argu1);
                                break;
                            case PurchaseType.Player:
                                // Same steps again, using playerSkinMgr.
                                ModuleManager.Instance.playerSkinMgr.PurchaseSkinById(id);
                                ModuleManager.Instance.playerSkinMgr.ClickToUse(id);
                                ModuleManager.Instance.playerSkinMgr.Write();
                                StaticConstVariable.gameData.coin -= coinCount;
                                ModuleManager.Instance.gameDataMgr.Write(true);
                                ModuleManager.Instance.gameDataEvent.Dispatch(EventId.purchase);
                                Dictionary<string, string> argu2 = new Dictionary<string, string>();
                                argu2.Add("skin_name", purchaseType + "_" + id);
                                argu2.Add("skin_type", purchaseType.ToString());
                                argu2.Add("get_way", "Coin");
                                ModuleManager.Instance.uploadEventManager.UploadEvent("get.shop.skin", argu2);
                                break;
                            case PurchaseType.Map:
                                // Same steps again, using sceneSkinMgr.
                                ModuleManager.Instance.sceneSkinMgr.PurchaseSkinById(id);
                                ModuleManager.Instance.sceneSkinMgr.ClickToUse(id);
                                ModuleManager.Instance.sceneSkinMgr.Write();
                                StaticConstVariable.gameData.coin -= coinCount;
                                ModuleManager.Instance.gameDataMgr.Write(true);
                                ModuleManager.Instance.gameDataEvent.Dispatch(EventId.purchase);
                                Dictionary<string, string> argu3 = new Dictionary<string, string>();
                                argu3.Add("skin_name", purchaseType + "_" + id);
                                argu3.Add("skin_type", purchaseType.ToString());
                                argu3.Add("get_way", "Coin");
                                ModuleManager.Instance.uploadEventManager.UploadEvent("get.shop.skin", argu3);
                                break;
                        }
                        // This runs for every stored type. For a type with no case above, nothing
                        // is bought, but the gameData event still fires and the window still
                        // closes.
                        ModuleManager.Instance.gameDataEvent.Dispatch(EventId.gameData);
                        CloseMyself();
                    });
                    break;
            }
        }
    }

    /// <summary>
    /// Must run before the purchase button is used, since the click handler reads the fields set
    /// here. The price text gets a leading minus, e.g. 50 becomes "-50".
    /// </summary>
    public void Init(int coinCount, Sprite sprite, PurchaseType purchaseType, int id)
    {
        this.purchaseType = purchaseType;
        this.id = id;
        this.coinCount = coinCount;
        transform.FindChildByName("NeedCoinText").GetComponent<Text>().text = "-" + coinCount.ToString();
        transform.FindChildByName("ContentImage").GetComponent<Image>().sprite = sprite;
    }
}
