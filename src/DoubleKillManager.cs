/*
 * Queues multi-kill announcements and shows them one at a time, with matching audio. Enqueue sorts
 * each DoubleKillModel into one of two lists by whether the local player is the killer or the
 * victim. It then pops index 0 of that list right away. Update pops one more entry every four
 * seconds and checks the player list before the AI list. Dequeue plays first-blood audio once for
 * a count of 1. For higher counts it returns the previous banner to the pool, spawns a new one
 * from the "Item" template and plays the audio for that streak. Clear empties both lists, re-arms
 * first blood and recycles any banner on screen.
 */
using Helper;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// One kill event: ItemDoubleKillCtrl shows left as the killer and right as the victim, helps as
/// assist avatars, and doubleKill as the streak count, where 1 counts as first blood.
/// </summary>
[System.Serializable]
public class DoubleKillModel
{
    public PlayerBase left;
    public PlayerBase right;
    public List<PlayerBase> helps;
    public int doubleKill;
}
/// <summary>
/// 双杀管理器
/// </summary>
public class DoubleKillManager : SingletonMono<DoubleKillManager>
{
    public const string doubleKill = "doubleKill";
    [SerializeField]
    List<DoubleKillModel> AILIst = new List<DoubleKillModel>();
    [SerializeField]
    List<DoubleKillModel> playerList = new List<DoubleKillModel>();
    /// <summary>
    /// Seconds gathered toward the next timed pop; a pop from Enqueue does not reset it.
    /// </summary>
    private float time = 0;
    /// <summary>
    /// Timed pop interval in seconds. Banners close themselves after 3.9 s, just inside this gap.
    /// </summary>
    private float timeCD = 4;
    GameObject itemPre;
    Transform parentTran;
    /// <summary>
    /// Set by the first count-1 entry so the first-blood sound plays once; only Clear resets it.
    /// </summary>
    bool isFirstBlood;
    private void Start()
    {
        // Inactive template under this object; pooled banners are spawned from it and parented
        // here.
        itemPre = TransformHelper.FindChildByName(transform, "Item").gameObject;
        parentTran = transform;
    }
    private void Update()
    {
        time += Time.deltaTime;
        if (time >= timeCD)
        {
            time = 0;
            if (playerList.Count > 0)
            {
                // The player's own kills are always shown before queued AI kills.
                Dequeue(playerList, 0);
            }
            else if (AILIst.Count > 0)
            {
                Dequeue(AILIst, 0);
            }
        }
    }
    public void Clear()
    {
        playerList.Clear();
        isFirstBlood = false;
        AILIst.Clear();
        ModuleManager.Instance.poolManager.CollectObjectByKey(doubleKill, parentTran);
    }
    public void Enqueue(DoubleKillModel doubleKillModel)
    {
        // The killer is the local player: append and show the oldest pending player entry.
        if (doubleKillModel.left == SingletonMono<MainScene>.Instance.player)
        {
            playerList.Add(doubleKillModel);
            Dequeue(playerList, 0);
        }
        else if (doubleKillModel.right == SingletonMono<MainScene>.Instance.player && doubleKillModel.doubleKill >= 2)
        {
            // The local player was killed on a streak of two or more: pending AI entries are
            // dropped so this one shows at once.
            AILIst.Clear();
            AILIst.Add(doubleKillModel);
            Dequeue(AILIst, 0);
        }
        else
        {
            // Any other kill joins the AI list, and the oldest AI entry is shown. With older
            // entries waiting, this is not the one just added.
            AILIst.Add(doubleKillModel);
            Dequeue(AILIst, 0);
        }
    }
    void Dequeue(List<DoubleKillModel> list, int index)
    {
        // The list must hold an entry at index. Enqueue adds one before calling, and Update checks
        // Count first.
        var t = list[index];
        list.RemoveAt(index);
        if (t.doubleKill == 1)
        {
            if (!isFirstBlood)
            {
                isFirstBlood = true;
                ModuleManager.Instance.audioManger.PlayfirstbloodAudio();
            }
            return;
        }
        // Takes back every banner under the doubleKill key first, so only the newest streak is on
        // screen.
        ModuleManager.Instance.poolManager.CollectObjectByKey(doubleKill, parentTran);
        var go = ModuleManager.Instance.poolManager.CreateObject(doubleKill, itemPre, parentTran);
        go.GetComponent<ItemDoubleKillCtrl>().Init(t.left, t.right, t.helps, t.doubleKill);
        // Streaks of 2 to 5 each have their own clip, and every count of 6 or more shares the
        // godlike clip.
        if (t.doubleKill == 2)
        {
            ModuleManager.Instance.audioManger.PlaydoublekillAudio();
        }
        else if(t.doubleKill == 3)
        {
            ModuleManager.Instance.audioManger.PlaytriplekillAudio();
        }
        else if(t.doubleKill == 4)
        {
            ModuleManager.Instance.audioManger.Playmegakill_sishaAudio();
        }
        else if(t.doubleKill == 5)
        {
            ModuleManager.Instance.audioManger.Playwhickesick_wushaAudio();
        }
        else if(t.doubleKill >= 6)
        {
            ModuleManager.Instance.audioManger.PlaygodlikeAudio();
        }
    }
}
