/*
 * Builds the map-skin store list and previews the chosen map as a small rotating model. It follows
 * the same flow as the other store lists: Start clones one "Item" row per entry in
 * StaticConstVariable.sceneSkins and wires its buttons. Each row's purchase-event listener sets
 * its PurchaseItem state from SceneSkinMgr and the coin balance, and OnEnable and the use button
 * dispatch the event to refresh all rows. ChangeModel replaces the model under the shared ModelPos
 * and repositions it for maps.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class SceneScrollViewCtrl : SingletonMono<SceneScrollViewCtrl>
{
    private Transform ModelPos;
    private SceneSkinMgr sceneSkinMgr;

    /// <summary>
    /// Unlike the hook and character views, ModelPos is reset to zero rotation here. The dispatch
    /// refreshes rows built by an earlier Start.
    /// </summary>
    private void OnEnable()
    {
        ModelPos = SingletonMono<StoreScene>.Instance.ModelPos;
        sceneSkinMgr = ModuleManager.Instance.sceneSkinMgr;
        ModelPos.transform.localEulerAngles = new Vector3(0, 0, 0);
        ChangeModel(sceneSkinMgr.GetUsingSkin());

        ModuleManager.Instance.gameDataEvent.Dispatch(EventId.purchase);
    }
    void Start()
    {
        List<StoreItem> sceneSkins = StaticConstVariable.sceneSkins;

        GameObject clone = Helper.TransformHelper.FindChildByName(this.transform, "Item").gameObject;

        Transform content = Helper.TransformHelper.FindChildByName(this.transform, "Content");



        Print.Log(sceneSkins.Count);
        for (int i = 0; i < sceneSkins.Count; i++)
        {
            // Each closure captures this copy, so clicks act on the row's own id and price.
            StoreItem sceneSkin = sceneSkins[i];
            GameObject item = GameObject.Instantiate(clone);

            // false keeps the clone's local layout under Content.
            item.transform.SetParent(content, false);

            item.gameObject.SetActive(true);

            // Sprites come from the "SceneSkins" group, named by the id, so id 1 loads "1".
            Helper.TransformHelper.FindChildByName(item.transform, "ContentImage").GetComponent<Image>().sprite = ModuleManager.Instance.resManager.LoadSprite("SceneSkins", sceneSkin.Id.ToString());
            Helper.TransformHelper.FindChildByName(item.transform, "CoinText").GetComponent<Text>().text = sceneSkin.Price.ToString();

            item.GetComponent<Button>().onClick.AddListener(() =>
            {
                ChangeModel(sceneSkin.Id);

            });

            // An affordable map opens a PurchaseWindow with PurchaseType.Map; otherwise a tips
            // window opens. The preview switches in both cases, and ownership is not changed here.
            Helper.TransformHelper.FindChildByName(item.transform, "Bottom").GetComponent<Button>().onClick.AddListener(() =>
            {
                if (StaticConstVariable.gameData.coin >= sceneSkin.Price)
                {
                    PurchaseWindow purchaseWindow = ModuleManager.Instance.windowManager.OpenWindow(WindowType.PurchaseWindow) as PurchaseWindow;
                    purchaseWindow.Init(sceneSkin.Price, ModuleManager.Instance.resManager.LoadSprite("SceneSkins", sceneSkin.Id.ToString()), PurchaseType.Map, sceneSkin.Id);
                }
                else
                {
                    TipsWindow tipsWindow = ModuleManager.Instance.windowManager.OpenWindow(WindowType.TipsWindow) as TipsWindow;
                    tipsWindow.Init("金币不足");
                }
                ChangeModel(sceneSkin.Id);
            });

            // Saving and dispatching before the preview means the rows already reflect the newly
            // equipped map.
            Helper.TransformHelper.FindChildByName(item.transform, "ClickToUse").GetComponent<Button>().onClick.AddListener(() =>
            {
                sceneSkinMgr.ClickToUse(sceneSkin.Id);
                sceneSkinMgr.Write();
                ModuleManager.Instance.gameDataEvent.Dispatch(EventId.purchase);
                ChangeModel(sceneSkin.Id);

            });


            PurchaseItem purchaseItem = item.GetComponent<PurchaseItem>();

            // Rows become Using, ClickToUse, CanPurchase or CannotPurchase. Ownership is checked
            // first, then whether the row is equipped, and for unowned maps whether coin >= price.
            // For example, 1000 coins against price 1200 gives CannotPurchase.
            ModuleManager.Instance.gameDataEvent.AddEventListener<string>(EventId.purchase, (value) =>
            {
                if (sceneSkinMgr.IsPurchase(sceneSkin.Id))
                {
                    if (sceneSkinMgr.GetUsingSkin() == sceneSkin.Id)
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
                    if (StaticConstVariable.gameData.coin >= sceneSkin.Price)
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
        // Fires once at the end of Start so all rows get their initial state.
        ModuleManager.Instance.gameDataEvent.Dispatch(EventId.purchase);
    }

    /// <summary>
    /// ModelPos must already hold a child. The prefab "Scene" plus id, for example "Scene3", is
    /// scaled to 0.07. A child named "VFX" must exist, since it is looked up and hidden. A
    /// RotateCtrl is added to spin the preview.
    /// </summary>
    private void ChangeModel(int id)
    {
        Destroy(ModelPos.transform.GetChild(0).gameObject);

        GameObject clone = GameObject.Instantiate(ModuleManager.Instance.resManager.LoadScene($"Scene{id}"));

        clone.transform.SetParent(ModelPos);
        clone.transform.localEulerAngles = new Vector3(0, 0, 0);

        clone.transform.localPosition = new Vector3(0, 0, 0);
        clone.transform.localScale = Vector3.one * 0.07f;

        Helper.TransformHelper.FindChildByName(clone.transform, "VFX").gameObject.SetActive(false);
        clone.AddComponent<RotateCtrl>();
        // The root and all descendants go to the "Model" layer.
        Transform[] childs = clone.transform.GetComponentsInChildren<Transform>();
        foreach (Transform t in childs)
        {
            t.gameObject.layer = LayerMask.NameToLayer("Model");
        }

        // Maps use their own ModelPos position and hide the "Other" sibling, which the hook and
        // character previews show again.
        ModelPos.transform.localPosition = new Vector3(-0.87f, -4.8f, 5.48f);
        Helper.TransformHelper.FindChildByName(ModelPos.parent.transform, "Other").gameObject.SetActive(false);
    }
}
