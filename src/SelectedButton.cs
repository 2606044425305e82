/*
 * Swaps its own Image between the sprites of its "Selected" and "UnSelected" children.
 * SelectedButtonBar identifies each tab by comparing its Button.
 */
using UnityEngine;
using UnityEngine.UI;

public class SelectedButton : MonoBehaviour
{
    private Sprite select;
    private Sprite unSelect;

    private Image image;

    public Button button;
    private void Awake()
    {
        select = Helper.TransformHelper.FindChildByName(this.transform, "Selected").GetComponent<Image>().sprite;
        unSelect= Helper.TransformHelper.FindChildByName(this.transform, "UnSelected").GetComponent<Image>().sprite;

        image = GetComponent<Image>();

        // Set here so the bar can match a clicked Button against it.
        button = GetComponent<Button>();
    }

    public void Select()
    {
        image.sprite = select;
    }
    public void UnSelcte()
    {
        image.sprite = unSelect;

    }
}
