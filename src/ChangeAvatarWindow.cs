/*
 * Lets the player pick an avatar from a list and save it. RegisterUIEvent clones a template item
 * under Content once per entry in the player-name manager, loads each clone's sprite by the
 * entry's id, and marks the saved avatar. Clicking an item moves one shared selection flag onto
 * it, copies its sprite into the large preview and stores its id in avatarId. Nothing is saved
 * until ChangeBtn writes avatarId to the game data, persists it, dispatches the change event and
 * shows a tips window. QuitBtn only closes the window.
 */
using Game.View;
using DG.Tweening;
using UnityEngine.UI;
using UnityEngine;
using Helper;

public class ChangeAvatarWindow : BaseWindow
{
    /// <summary>
    /// The avatar marked in the list: the saved one on open, then the one clicked.
    /// </summary>
    int avatarId;

    /// <summary>
    /// Fills the fields inherited from BaseWindow with this window's type, scene layer, resident
    /// flag and prefab resource path.
    /// </summary>
    public ChangeAvatarWindow() : base()
    {
        selfType = WindowType.ChangeAvatarWindow;
        scenesType = ScenesType.Tips;
        resident = true;
        resName = "ChangeAvatarWindow/ChangeAvatarWindow";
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
        // Runs on every enable, so the open animation on the child named BG plays each time the
        // window is shown, not just the first time.
        MonoSingleton<ModuleManager>.Instance.animationManager.OpenWindowAnimation(transform.FindChildByName("BG"));
    }

    protected override void OnRemoveListener()
    {
        base.OnRemoveListener();
    }

    protected override void RegisterUIEvent()
    {
        base.RegisterUIEvent();
        var names = MonoSingleton<ModuleManager>.Instance.playerNameMgr.playerNames;
        var item = transform.FindChildByName("Item").gameObject;
        var content = transform.FindChildByName("Content");
        Transform SelectedFlag = transform.FindChildByName("SelectedFlag");
        Image CurrentAvatar = transform.FindChildByName("CurrentAvatar").GetComponent<Image>();
        // If the name list is empty, no item is made and avatarId keeps its current value, which
        // ChangeBtn would still save.
        for (int i = 0; i < names.Count; i++)
        {
            var name = names[i];
            var g = Object.Instantiate(item);
            // Passing false keeps the clone's local values, so Content's layout decides where it
            // sits; the clone is then made active explicitly.
            g.transform.SetParent(content, false);
            g.transform.localPosition = Vector3.zero;
            g.transform.GetComponent<Image>().sprite = MonoSingleton<ModuleManager>.Instance.resManager.LoadSprite("Avatar", name.Id.ToString());
            g.gameObject.SetActive(true);

            // The closure captures this loop's own g and name, so each button reports its own
            // entry. The flag is one object that gets reparented, so only one item shows it at a
            // time.
            g.GetComponent<Button>().onClick.AddListener(() => 
            {
                SelectedFlag.SetParent(g.transform, false);
                SelectedFlag.transform.localPosition = Vector3.zero;
                CurrentAvatar.sprite = g.transform.GetComponent<Image>().sprite;
                avatarId = name.Id;
            });

            // Marks the saved avatar on open.
            if (name.Id == StaticConstVariable.gameData.avatarId)
            {
                // If no entry matches the saved id, the flag is not moved and avatarId is
                // unchanged.
                avatarId = name.Id;
                SelectedFlag.SetParent(g.transform, false);
                SelectedFlag.transform.localPosition = Vector3.zero;
                CurrentAvatar.sprite = g.transform.GetComponent<Image>().sprite;
            }
        }
    }

    protected override void OnClick(string btnName)
    {
        base.OnClick(btnName);
        switch (btnName)
        {
            case "QuitBtn":
                CloseMyself();
                break;
            case "ChangeBtn":
                // The id is stored before Write and Dispatch, so both the saved file and the event
                // listeners see the new avatar.
                StaticConstVariable.gameData.avatarId = avatarId;
                MonoSingleton<ModuleManager>.Instance.gameDataMgr.Write();
                MonoSingleton<ModuleManager>.Instance.gameDataEvent.Dispatch(EventId.ChangeAvatar);
                (MonoSingleton<ModuleManager>.Instance.windowManager.OpenWindow(WindowType.TipsWindow) as TipsWindow).Init("更换头像成功");
                break;
        }
    }
}
