/*
 * Builds the character-skin store list and previews the chosen character under the shared
 * StoreScene ModelPos. Start clones the "Item" template for each entry in
 * StaticConstVariable.playerSkins, wires preview, buy and use buttons, and registers one
 * purchase-event listener per row. Each listener sets that row's PurchaseItem state from
 * PlayerSkinMgr and the coin balance. Any dispatch of the purchase event, from OnEnable, the use
 * button or elsewhere, re-evaluates every row.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class PlayerScrollViewCtrl : SingletonMono<PlayerScrollViewCtrl>
{
    private Transform ModelPos;
    private PlayerSkinMgr playerSkinMgr;

    /// <summary>
    /// Turns ModelPos 180 degrees on Y and shows the equipped skin each time the view is enabled.
    /// Rows built by an earlier Start are refreshed by the dispatch; on the very first enable Start
    /// handles this instead.
    /// </summary>
    private void OnEnable()
    {
        ModelPos = SingletonMono<StoreScene>.Instance.ModelPos;
        playerSkinMgr = ModuleManager.Instance.playerSkinMgr;
        ModelPos.localEulerAngles = new Vector3(0, 180, 0);
        ChangeModel(playerSkinMgr.GetUsingSkin());

        ModuleManager.Instance.gameDataEvent.Dispatch(EventId.purchase);
    }
    void Start()
    {
        List<StoreItem> playerSkins = StaticConstVariable.playerSkins;

        GameObject clone = Helper.TransformHelper.FindChildByName(this.transform, "Item").gameObject;

        Transform content = Helper.TransformHelper.FindChildByName(this.transform,"Content");

        Print.Log(playerSkins.Count);
        for (int i = 0; i < playerSkins.Count; i++)
        {
            // The per-iteration copy makes each closure keep its own skin rather than the last one
            // in the loop.
            StoreItem playerSkin = playerSkins[i];
            GameObject item = GameObject.Instantiate(clone);

            // false keeps the template's local layout values when the clone is placed under
            // Content.
            item.transform.SetParent(content,false);

            item.gameObject.SetActive(true);

            // Icons come from the "PlayerSkins" group, named by the id's text, so id 2 loads "2".
            Helper.TransformHelper.FindChildByName(item.transform, "ContentImage").GetComponent<Image>().sprite = ModuleManager.Instance.resManager.LoadSprite("PlayerSkins",playerSkin.Id.ToString());
            Helper.TransformHelper.FindChildByName(item.transform, "CoinText").GetComponent<Text>().text = playerSkin.Price.ToString();


            item.GetComponent<Button>().onClick.AddListener(()=> {
                ChangeModel(playerSkin.Id);

            });

            // Affordable skins open a PurchaseWindow tagged PurchaseType.Player; otherwise a tips
            // window opens. Ownership is not changed here, and the preview updates in both cases.
            Helper.TransformHelper.FindChildByName(item.transform, "Bottom").GetComponent<Button>().onClick.AddListener(() => {
                if (StaticConstVariable.gameData.coin >= playerSkin.Price)
                {
                    PurchaseWindow purchaseWindow = ModuleManager.Instance.windowManager.OpenWindow(WindowType.PurchaseWindow) as PurchaseWindow;
                    purchaseWindow.Init(playerSkin.Price, ModuleManager.Instance.resManager.LoadSprite("PlayerSkins", playerSkin.Id.ToString()), PurchaseType.Player, playerSkin.Id);
                }
                else
                {
                    TipsWindow tipsWindow = ModuleManager.Instance.windowManager.OpenWindow(WindowType.TipsWindow) as TipsWindow;
                    tipsWindow.Init("金币不足");
                }
                ChangeModel(playerSkin.Id);
            });

            // The save and the dispatch come before the preview so the row states already show the
            // new equipped skin.
            Helper.TransformHelper.FindChildByName(item.transform, "ClickToUse").GetComponent<Button>().onClick.AddListener(() => {
                playerSkinMgr.ClickToUse(playerSkin.Id);
                playerSkinMgr.Write();
                ModuleManager.Instance.gameDataEvent.Dispatch(EventId.purchase);
                ChangeModel(playerSkin.Id);
            });

            PurchaseItem purchaseItem = item.GetComponent<PurchaseItem>();

            // Owned skins show Using or ClickToUse depending on whether they are equipped. Unowned
            // skins compare coin with price: 500 coins against price 500 gives CanPurchase, while
            // 499 gives CannotPurchase.
            ModuleManager.Instance.gameDataEvent.AddEventListener<string>(EventId.purchase, (value) => {
                if (playerSkinMgr.IsPurchase(playerSkin.Id))
                {
                    if (playerSkinMgr.GetUsingSkin() == playerSkin.Id)
                    {
                        purchaseItem.UpdateState(PurchaseState.Using);
                    }
                    else
                    {
                        purchaseItem.UpdateState(PurchaseState.ClickToUse);
                    }
                }
                else
                {
                    if (StaticConstVariable.gameData.coin >= playerSkin.Price)
                    {
                        purchaseItem.UpdateState(PurchaseState.CanPurchase);
                    }
                    else
                    {
                        purchaseItem.UpdateState(PurchaseState.CannotPurchase);
                    }
                }

            });
        }
        // Sets the initial state of every row once all listeners are registered.
        ModuleManager.Instance.gameDataEvent.Dispatch(EventId.purchase);
    }

    /// <summary>
    /// The old model is only marked for destruction, so ModelPos needs an existing child and
    /// briefly holds both models. The new prefab "Skin" plus id, for example "Skin2", is placed at
    /// an identity local transform.
    /// </summary>
    private void ChangeModel(int id)
    {
        Destroy(ModelPos.transform.GetChild(0).gameObject);

        GameObject clone = GameObject.Instantiate(ModuleManager.Instance.resManager.LoadPlayer($"Skin{id}"));

        clone.transform.SetParent(ModelPos);
        clone.transform.localEulerAngles = new Vector3(0,0,0);
        clone.transform.localPosition = new Vector3(0,0,0);
        clone.transform.localScale = Vector3.one;

        // Moves the root and all descendants to the "Model" layer.
        Transform[] childs = clone.transform.GetComponentsInChildren<Transform>();
        foreach(Transform t in childs)
        {
            t.gameObject.layer = LayerMask.NameToLayer("Model");
        }

        // Places ModelPos for character previews and shows the "Other" sibling, which the scene
        // preview hides.
        ModelPos.transform.localPosition = new Vector3(0, -4.8f, 2.45f);
        Helper.TransformHelper.FindChildByName(ModelPos.parent.transform, "Other").gameObject.SetActive(true);
    }
}
