/*
 * Builds the hook-skin store list and shows the chosen hook as a 3D preview. Start clones an
 * "Item" template once per entry in StaticConstVariable.hookSkins and wires a preview button, a
 * buy button and a use button on each row. It also registers one purchase-event listener per row,
 * which turns HookSkinMgr ownership, the equipped id and the coin balance into a PurchaseItem
 * state. OnEnable and the use button dispatch that event so all rows refresh together. ChangeModel
 * swaps the single preview model under the shared StoreScene ModelPos.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class HookScrollViewCtrl : SingletonMono<PlayerScrollViewCtrl>
{
    private Transform ModelPos;
    private HookSkinMgr hookSkinMgr;

    /// <summary>
    /// Runs on every enable: it turns ModelPos 180 degrees on Y and previews the equipped hook. On
    /// the first enable no rows exist yet, so this dispatch reaches no row listeners; the dispatch
    /// at the end of Start covers that case.
    /// </summary>
    private void OnEnable()
    {
        ModelPos = SingletonMono<StoreScene>.Instance.ModelPos;

        ModelPos.transform.localEulerAngles = new Vector3(0,180,0);
        hookSkinMgr = ModuleManager.Instance.hookSkinMgr;
        ChangeModel(hookSkinMgr.GetUsingSkin());

        ModuleManager.Instance.gameDataEvent.Dispatch(EventId.purchase);
    }
    void Start()
    {
        List<StoreItem> hookSkins = StaticConstVariable.hookSkins;

        // Each clone is activated explicitly below, so the template itself may stay inactive in
        // the hierarchy.
        GameObject clone = Helper.TransformHelper.FindChildByName(this.transform, "Item").gameObject;

        Transform content = Helper.TransformHelper.FindChildByName(this.transform, "Content");

        Print.Log(hookSkins.Count);
        for (int i = 0; i < hookSkins.Count; i++)
        {
            // Copying the entry to a loop-local variable gives each lambda below its own skin, so
            // a click acts on that row's id and price.
            StoreItem hookSkin = hookSkins[i];
            GameObject item = GameObject.Instantiate(clone);

            // Passing false keeps the clone's local layout values instead of its world position,
            // which is what a UI child under a layout parent needs.
            item.transform.SetParent(content, false);

            item.gameObject.SetActive(true);

            // The sprite name is the skin id as text, so id 4 loads "4" from the "HookSkins"
            // group.
            Helper.TransformHelper.FindChildByName(item.transform, "ContentImage").GetComponent<Image>().sprite = ModuleManager.Instance.resManager.LoadSprite("HookSkins", hookSkin.Id.ToString());
            Helper.TransformHelper.FindChildByName(item.transform, "CoinText").GetComponent<Text>().text = hookSkin.Price.ToString();

            item.GetComponent<Button>().onClick.AddListener(() =>
            {
                ChangeModel(hookSkin.Id);

            });

            // The buy button changes no ownership itself; it only opens a PurchaseWindow with the
            // price, icon, PurchaseType.Hook and id. If coins fall short, a tips window opens
            // instead. Either way the preview switches to this skin.
            Helper.TransformHelper.FindChildByName(item.transform, "Bottom").GetComponent<Button>().onClick.AddListener(() =>
            {
                if (StaticConstVariable.gameData.coin >= hookSkin.Price)
                {
                    PurchaseWindow purchaseWindow = ModuleManager.Instance.windowManager.OpenWindow(WindowType.PurchaseWindow) as PurchaseWindow;
                    purchaseWindow.Init(hookSkin.Price, ModuleManager.Instance.resManager.LoadSprite("HookSkins", hookSkin.Id.ToString()), PurchaseType.Hook, hookSkin.Id);
                }
                else
                {
                    TipsWindow tipsWindow = ModuleManager.Instance.windowManager.OpenWindow(WindowType.TipsWindow) as TipsWindow;
                    tipsWindow.Init("金币不足");
                }
                ChangeModel(hookSkin.Id);
            });

            // Equips the skin, saves at once, then dispatches the event so the previously equipped
            // row falls back to ClickToUse and this row becomes Using.
            Helper.TransformHelper.FindChildByName(item.transform, "ClickToUse").GetComponent<Button>().onClick.AddListener(() =>
            {
                hookSkinMgr.ClickToUse(hookSkin.Id);
                hookSkinMgr.Write();
                ModuleManager.Instance.gameDataEvent.Dispatch(EventId.purchase);
                ChangeModel(hookSkin.Id);
            });

            PurchaseItem purchaseItem = item.GetComponent<PurchaseItem>();

            // Row state rule: owned and equipped gives Using, owned only gives ClickToUse, not
            // owned with coin >= price gives CanPurchase, otherwise CannotPurchase. For example,
            // price 300 with 250 coins gives CannotPurchase.
            ModuleManager.Instance.gameDataEvent.AddEventListener<string>(EventId.purchase, (value) =>
            {
                if (hookSkinMgr.IsPurchase(hookSkin.Id))
                {
                    if (hookSkinMgr.GetUsingSkin() == hookSkin.Id)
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
                    if (StaticConstVariable.gameData.coin >= hookSkin.Price)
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
        // Fires once after every row's listener exists, so each row gets its first state.
        ModuleManager.Instance.gameDataEvent.Dispatch(EventId.purchase);

    }
    /// <summary>
    /// ModelPos must already have at least one child, or GetChild(0) throws. Destroy is deferred to
    /// the end of the frame, so the old model still exists while the new one is parented.
    /// </summary>
    private void ChangeModel(int id)
    {
        Destroy(ModelPos.transform.GetChild(0).gameObject);

        // The prefab name is "Hook" plus the id, so id 4 loads "Hook4".
        GameObject clone = GameObject.Instantiate(ModuleManager.Instance.resManager.LoadHook($"Hook{id}"));

        clone.transform.SetParent(ModelPos);
        clone.transform.localEulerAngles = new Vector3(-90, 0, 0);
        clone.transform.localPosition = new Vector3(0, -1.8f, 4);
        clone.transform.localScale = Vector3.one * 0.6f;

        // GetComponentsInChildren includes the root, so every object in the new model, root
        // included, is put on the "Model" layer.
        Transform[] childs = clone.transform.GetComponentsInChildren<Transform>();
        foreach (Transform t in childs)
        {
            t.gameObject.layer = LayerMask.NameToLayer("Model");
        }

        // The clone's local offset of (0, -1.8, 4) is relative to ModelPos, so moving ModelPos
        // here shifts the model with it.
        ModelPos.transform.localPosition = new Vector3(0, -4.8f, 2.45f);
        Helper.TransformHelper.FindChildByName(ModelPos.parent.transform, "Other").gameObject.SetActive(true);

        // Only ids 4 and 5 enable an Animator and set RotateCtrl speed to 60. Those prefabs must
        // have both components somewhere in their hierarchy, or these calls fail.
        if(id==4 || id == 5)
        {
            clone.GetComponentInChildren<Animator>().enabled = true;
            clone.GetComponentInChildren<RotateCtrl>().speed = 60;
        }
    }
}
