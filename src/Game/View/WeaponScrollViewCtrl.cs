/*
 * Weapon-skin tab of the store. It builds one card per configured weapon skin, previews the chosen
 * skin as a 3D model and keeps each card's purchase state in step with WeaponSkinMgr. OnEnable
 * resets the preview anchor and shows the skin in use, and Start clones the hidden Item template
 * for each skin and subscribes each card to the purchase event. Changes to ownership, coins or
 * selection are announced by dispatching purchase, and every card's listener then recomputes its
 * own state.
 */
using Game.View;
using Helper;
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using static UnityEngine.Application;
namespace Game.View
{
    public class WeaponScrollViewCtrl:SingletonMono<WeaponScrollViewCtrl>
    {
        private Transform ModelPos;

        private WeaponSkinMgr weaponSkinMgr;
        private void OnEnable()
        {
            ModelPos = SingletonMono<StoreScene>.Instance.ModelPos;
            // Each enable turns the preview anchor back to 180 degrees about Y, discarding any
            // earlier rotation.
            ModelPos.transform.localEulerAngles=new Vector3(0,180,0);
            weaponSkinMgr = MonoSingleton<ModuleManager>.Instance.weaponSkinMgr;
            ChangeModel(weaponSkinMgr.GetUsingSkin());
            // On the first enable, this dispatch comes before Start has registered the card
            // listeners, so Start dispatches again at its end.
            MonoSingleton<ModuleManager>.Instance.gameDataEvent.Dispatch(EventId.purchase);
        }

        private void Start()
        {
            List<StoreItem> items = StaticConstVariable.weaponSkins;
            // The Item child is a template: each clone is activated and placed under Content.
            GameObject Prefab = TransformHelper.FindChildByName(this.transform, "Item").gameObject;
            Transform contentTransform = TransformHelper.FindChildByName(this.transform, "Content");
            Print.Log(items.Count);
            for (int i = 0; i < items.Count; i++)
            {
                StoreItem item = items[i];
                GameObject go = GameObject.Instantiate(Prefab);
                go.transform.SetParent(contentTransform, false);
                go.gameObject.SetActive(true);
                TransformHelper.FindChildByName(go.transform, "ContentImage").GetComponent<Image>().sprite = MonoSingleton<ModuleManager>.Instance.resManager.LoadSprite("WeaponSKins", item.Id.ToString());
                TransformHelper.FindChildByName(go.transform, "CoinText").GetComponent<Text>().text = item.Price.ToString();

                go.GetComponent<Button>().onClick.AddListener(() =>
                {
                    ChangeModel(item.Id);
                });

                // Buying checks coins first. With 100 coins, a 150-coin skin shows the
                // not-enough-coins tip instead of the purchase window, and the skin is previewed
                // either way.
                TransformHelper.FindChildByName(go.transform, "Bottom").GetComponent<Button>().onClick.AddListener(() =>
                {
                    if (StaticConstVariable.gameData.coin >= item.Price)
                    {
                        PurchaseWindow window = (PurchaseWindow)MonoSingleton<ModuleManager>.Instance.windowManager.OpenWindow(WindowType.PurchaseWindow);
                        window.Init(item.Price, MonoSingleton<ModuleManager>.Instance.resManager.LoadSprite("WeaponSKins", item.Id.ToString()), PurchaseType.Weapon, item.Id);
                    }
                    else
                        ((TipsWindow)MonoSingleton<ModuleManager>.Instance.windowManager.OpenWindow(WindowType.TipsWindow)).Init("金币不足");
                    ChangeModel(item.Id);
                });

                TransformHelper.FindChildByName(go.transform, "ClickToUse").GetComponent<Button>().onClick.AddListener(()=> {
                    // ClickToUse only changes memory, so Write saves it and the dispatch moves the
                    // Using state to this card.
                    weaponSkinMgr.ClickToUse(item.Id);
                    weaponSkinMgr.Write();
                    MonoSingleton<ModuleManager>.Instance.gameDataEvent.Dispatch(EventId.purchase);
                    ChangeModel(item.Id);
                });


                PurchaseItem purchaseItem = go.GetComponent<PurchaseItem>();
                // Each card maps ownership and coins to a state. Owned and in use is Using, owned
                // otherwise is ClickToUse, and unowned is CanPurchase when coin ≥ Price, otherwise
                // CannotPurchase.
                MonoSingleton<ModuleManager>.Instance.gameDataEvent.AddEventListener(EventId.purchase, (value) =>
                {
                    if (weaponSkinMgr.IsPurchase(item.Id))
                    {
                        if (weaponSkinMgr.GetUsingSkin() == item.Id)
                            purchaseItem.UpdateState(PurchaseState.Using);
                        else
                            purchaseItem.UpdateState(PurchaseState.ClickToUse);
                    }//购买
                    else
                    {
                        if (StaticConstVariable.gameData.coin >= item.Price)
                            purchaseItem.UpdateState(PurchaseState.CanPurchase);
                        else
                            purchaseItem.UpdateState(PurchaseState.CannotPurchase);
                    }

                });
            }
            MonoSingleton<ModuleManager>.Instance.gameDataEvent.Dispatch(EventId.purchase);
        }

        /// <summary>
        /// 改变模型
        /// </summary>
        void ChangeModel(int id)
        {
            //清空上一模型
            GameObject.Destroy(ModelPos.transform.GetChild(0).gameObject);

            //换上新模型
            GameObject WeaponModel = GameObject.Instantiate(MonoSingleton<ModuleManager>.Instance.resManager.LoadWeapon("Weapon" + id));
            // The old child 0 is only destroyed at the end of the frame, so the new model sits
            // beside it until then and becomes child 0 afterwards. ModelPos must already hold a
            // model for GetChild(0) to succeed.
            WeaponModel.transform.SetParent(ModelPos);
            WeaponModel.transform.localEulerAngles = Vector3.zero;
            WeaponModel.transform.localPosition = new Vector3(0, 1.5f, 0);
            WeaponModel.transform.localScale = Vector3.one;

            // The clone spins through its own RotateCtrl at speed 60, and every transform in it,
            // including the root, moves to the Model layer.
            WeaponModel.AddComponent<RotateCtrl>().speed = 60;
            Transform[] arrayTransform = WeaponModel.transform.GetComponentsInChildren<Transform>();
            foreach (Transform t in arrayTransform)
            {
                t.gameObject.layer = LayerMask.NameToLayer("Model");
            }
            // On every preview, the anchor moves to a fixed local position and the sibling named
            // Other under its parent is hidden.
            ModelPos.transform.localPosition = new Vector3(0, -4.8f, 2.45f);
            TransformHelper.FindChildByName(ModelPos.parent.transform, "Other").gameObject.SetActive(false);
        }
    }
}
