/*
 * Pooled multi-kill banner. OnEnable plays the open animation and schedules a return to the pool
 * after 3.9 s, and OnDisable cancels that timer. DoubleKillManager calls Init on each spawn. Init
 * picks the team flag from the killer's tag and loads both avatars and names. It also sets the
 * streak sprite and rebuilds the assist icons from a hidden template, then starts the flag flash.
 */
using Helper;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class ItemDoubleKillCtrl : MonoBehaviour
{
    private void OnEnable()
    {
        ModuleManager.Instance.animationManager.OpenWindowAnimation(TransformHelper.FindChildByName(transform, "BG"));
        // Just under DoubleKillManager's 4 s interval, so a banner closes before the next timed
        // one appears.
        Invoke("CloseMySelf", 3.9f);
    }
    private void OnDisable()
    {
        // A banner taken back early by the manager must not run a leftover CloseMySelf after it is
        // reused.
        CancelInvoke();
    }
    void CloseMySelf()
    {
        ModuleManager.Instance.poolManager.CollectObject(gameObject, transform.parent);
    }
    /// <summary>
    /// Assist icons cloned by earlier Init calls; pooled reuse destroys them before new ones are
    /// made.
    /// </summary>
    List<GameObject> gos = new List<GameObject>();
    public void Init(PlayerBase left, PlayerBase right, List<PlayerBase> helps, int doubleKillCount)
    {
        // Friendly killers get the Blue sprite, and every other tag gets Red.
        if (left.gameObject.tag == "Friend")
        {
            TransformHelper.FindChildByName(transform, "Flg").GetComponent<Image>().sprite = TransformHelper.FindChildByName(transform, "Blue").GetComponent<Image>().sprite;
        }
        else
        {
            TransformHelper.FindChildByName(transform, "Flg").GetComponent<Image>().sprite = TransformHelper.FindChildByName(transform, "Red").GetComponent<Image>().sprite;
        }
        TransformHelper.FindChildByName(transform, "KillImage").GetComponent<Image>().sprite = ModuleManager.Instance.resManager.LoadSprite("Avatar", (left.playerData.picId).ToString());
        TransformHelper.FindChildByName(transform, "KillNameText").GetComponent<Text>().text = left.playerData.playerName;
        TransformHelper.FindChildByName(transform, "BeKillImage").GetComponent<Image>().sprite = ModuleManager.Instance.resManager.LoadSprite("Avatar", (right.playerData.picId).ToString());
        TransformHelper.FindChildByName(transform, "BeKillNameText").GetComponent<Text>().text = right.playerData.playerName;
        // Streak counts above 5 share the sprite "6"; a count of 8 loads "6".
        TransformHelper.FindChildByName(transform, "NumKill").GetComponent<Image>().sprite = ModuleManager.Instance.resManager.LoadSprite(WindowType.DoubleKillWindow.ToString(), (doubleKillCount > 5 ? 6 : doubleKillCount).ToString());
        var go = TransformHelper.FindChildByName(transform, "Item").gameObject;
        var parentTran = TransformHelper.FindChildByName(transform, "HelpContainer");
        for (int i = 0; i < gos.Count; i++)
        {
            Destroy(gos[i]);
        }
        // One icon per assisting player, cloned from the inactive "Item" template into
        // HelpContainer.
        for (int i = 0; i < helps.Count; i++)
        {
            var t = helps[i];
            var g = GameObject.Instantiate(go);
            g.transform.SetParent(parentTran, false);
            g.gameObject.SetActive(true);
            TransformHelper.FindChildByName(g.transform, "HelpImage").GetComponent<Image>().sprite = ModuleManager.Instance.resManager.LoadSprite("Avatar", (t.playerData.picId).ToString());
            gos.Add(g);

        }
        // Unity stops the coroutine when the banner is deactivated, and each Init starts a fresh
        // one.
        StartCoroutine(Flash());
    }
    IEnumerator Flash()
    {
        Image Flg = TransformHelper.FindChildByName(transform, "Flg").GetComponent<Image>();
        Color oldColr = Flg.color;
        // The target starts at the current colour with alpha 0.5.
        Color targetColor = new Color(oldColr.r, oldColr.g, oldColr.b, 0.5f);
        Color fadedColor = targetColor;
        while (true)
        {
            // The step is tiny: at 60 fps each frame closes about 0.016% of the remaining gap.
            Flg.color = Color.Lerp(Flg.color, targetColor, Time.deltaTime * 0.01f);
            // Fades toward half alpha while nearly opaque, and back to the original colour once
            // faded.
            if (Flg.color.a > 0.9f)
            {
                targetColor = fadedColor;
            }
            else if (Flg.color.a < 0.6f)
            {
                targetColor = oldColr;
            }
            yield return null;
        }
    }
}
