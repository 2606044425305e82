/*
 * Drives the store's four tabs. Start wires each child Button by name to highlight its
 * SelectedButton, show the matching ShopScrollViewContainer page, record the tab in storeItem and
 * ask sceneMgr to rebuild the shop scene. Enabling the bar reselects the first tab after a delay.
 */
using UnityEngine;
using UnityEngine.UI;

public class SelectedButtonBar : SingletonMono<SelectedButtonBar>
{
    SelectedButton[] selectButtons;
    Button[] buttons;

    public StoreSelcetItem storeItem=StoreSelcetItem.Weapon;
    private void OnEnable()
    {
        SelectFirest();
    }
    void Start()
    {
        selectButtons = GetComponentsInChildren<SelectedButton>();
        // The handlers use fixed indices 0 to 3 into this array, not i. The child Buttons must
        // therefore be in hierarchy order Weapon, Hook, Player, Map, matching the container's page
        // order. Buttons with any other name get no handler.
        buttons = GetComponentsInChildren<Button>();
        for (int i =0;i< buttons.Length; i++)
        {
            switch (buttons[i].name)
            {
                case "Weapon":
                    buttons[i].onClick.AddListener(()=>
                    {
                        Select(buttons[0]);
                        SingletonMono<ShopScrollViewContainer>.Instance.SetGameObjectActive(0);
                        storeItem = StoreSelcetItem.Weapon;
                        ModuleManager.Instance.sceneMgr.CreateSenceInShop();
                    });
                    break;
                case "Hook":
                    buttons[i].onClick.AddListener(()=>
                    {
                        Select(buttons[1]);
                        SingletonMono<ShopScrollViewContainer>.Instance.SetGameObjectActive(1);
                        storeItem = StoreSelcetItem.Hook;
                        ModuleManager.Instance.sceneMgr.CreateSenceInShop();
                    });
                    break;
                case "Player":
                    buttons[i].onClick.AddListener(()=>
                    {
                        Select(buttons[2]);
                        SingletonMono<ShopScrollViewContainer>.Instance.SetGameObjectActive(2);
                        storeItem = StoreSelcetItem.Player;
                        ModuleManager.Instance.sceneMgr.CreateSenceInShop();
                    });
                    break;
                case "Map":
                    buttons[i].onClick.AddListener(()=>
                    {
                        Select(buttons[3]);
                        SingletonMono<ShopScrollViewContainer>.Instance.SetGameObjectActive(3);
                        storeItem = StoreSelcetItem.Map;
                        // Unlike the other three tabs, Map calls CollectAllScene instead of
                        // CreateSenceInShop.
                        ModuleManager.Instance.sceneMgr.CollectAllScene();
                    });
                    break;
            }
        }
    }

    /// <summary>
    /// Selects the SelectedButton whose button equals the argument and unselects all others. If
    /// none matches, every button ends up unselected.
    /// </summary>
    public void Select(Button button)
    {
        foreach(SelectedButton selectedButton in selectButtons)
        {
            if (selectedButton.button == button)
            {
                selectedButton.Select();
                continue;
            }
            selectedButton.UnSelcte();
        }
    }
    public void SelectFirest()
    {
        // The work is deferred through timeManager with 100 rather than run at once, because on
        // the first enable OnEnable runs before Start and buttons is still unassigned.
        ModuleManager.Instance.timeManager.AddSchedule(() => {
            Select(buttons[0]);
            SingletonMono<ShopScrollViewContainer>.Instance.SetGameObjectActive(0);
            storeItem = StoreSelcetItem.Weapon;
            ModuleManager.Instance.sceneMgr.CreateSenceInShop();
        }, 100);
    }
}
