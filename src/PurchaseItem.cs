/*
 * Switches a store row's child objects between four purchase states. Awake caches the "Select",
 * "ClickToUse", "Using", "Bottom" and "CoinText" children by name and then applies the serialized
 * starting state. After that, the scroll-view controllers call UpdateState whenever the purchase
 * event fires.
 */
using UnityEngine;
using UnityEngine.UI;

public class PurchaseItem : MonoBehaviour
{
    /// <summary>
    /// Applied in Awake; UpdateState keeps it in step with the visible children.
    /// </summary>
    [SerializeField] public PurchaseState state = PurchaseState.CannotPurchase;

    private GameObject Select;
    private GameObject ClickToUse;
    private GameObject Using;
    private GameObject Bottom;

    private Text CoinText;

    private void Awake()
    {
        // Every named child must exist under the row, or the .gameObject and GetComponent calls
        // here throw.
        Select = Helper.TransformHelper.FindChildByName(this.transform, "Select").gameObject;
        ClickToUse = Helper.TransformHelper.FindChildByName(this.transform, "ClickToUse").gameObject;
        Using = Helper.TransformHelper.FindChildByName(this.transform, "Using").gameObject;
        Bottom = Helper.TransformHelper.FindChildByName(this.transform, "Bottom").gameObject;
        CoinText = Helper.TransformHelper.FindChildByName(this.transform, "CoinText").GetComponent<Text>();

        UpdateState(state);
    }

    /// <summary>
    /// Select appears only together with Using, and the Bottom buy area appears only in the two
    /// purchase states. CoinText color is set only in those two states, white when affordable and
    /// red when not; Using and ClickToUse leave the color as it was.
    /// </summary>
    public void UpdateState(PurchaseState state)
    {
        this.state = state;

        switch (state)
        {
            case PurchaseState.Using:
                Using.gameObject.SetActive(true);
                Select.gameObject.SetActive(true);
                ClickToUse.gameObject.SetActive(false);
                Bottom.gameObject.SetActive(false);
                break;
            case PurchaseState.ClickToUse:
                Using.gameObject.SetActive(false);
                Select.gameObject.SetActive(false);
                ClickToUse.gameObject.SetActive(true);
                Bottom.gameObject.SetActive(false);
                break;
            case PurchaseState.CanPurchase:
                Using.gameObject.SetActive(false);
                Select.gameObject.SetActive(false);
                ClickToUse.gameObject.SetActive(false);
                Bottom.gameObject.SetActive(true);
                CoinText.color = Color.white;
                break;
            case PurchaseState.CannotPurchase:
                Using.gameObject.SetActive(false);
                Select.gameObject.SetActive(false);
                ClickToUse.gameObject.SetActive(false);
                Bottom.gameObject.SetActive(true);
                CoinText.color = Color.red;
                break;
        }
    }
}
