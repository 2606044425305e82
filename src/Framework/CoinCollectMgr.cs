using System;
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

public enum CoinOrDiamond
{
    Coin,
    Diamond
}

/// <summary>
/// The collect animation: coin or diamond icons fly one after another from a button to a counter.
/// </summary>
public class CoinCollectMgr : SingletonMono<CoinCollectMgr>
{
    private const float interval = 0.02f;
    private const float flyTime = 0.5f;
    private GameObject iconPrefab;

    protected override void Awake()
    {
        base.Awake();
        iconPrefab = new GameObject("CollectIcon");
        iconPrefab.SetActive(false);
        iconPrefab.transform.SetParent(transform, false);
        iconPrefab.AddComponent<Image>();
    }

    /// <summary>
    /// Launches count icons, interval seconds apart, each flying flyTime seconds; onEach runs as
    /// each one arrives, count times in all.
    /// </summary>
    public void PlayAnimation(Transform from, Transform to, Action onEach, int count, CoinOrDiamond type)
    {
        ModuleManager manager = MonoSingleton<ModuleManager>.Instance;
        Sprite sprite = manager.resManager.LoadSprite("Common", type.ToString());
        Vector3 start = from.position;
        for (int i = 0; i < count; i++)
        {
            GameObject icon = manager.poolManager.CreateObject(iconPrefab.name, iconPrefab, to.root);
            icon.GetComponent<Image>().sprite = sprite;
            icon.transform.position = start;
            icon.transform.DOMove(to.position, flyTime).SetDelay(i * interval).OnComplete(() =>
            {
                manager.poolManager.CollectObject(icon, transform);
                onEach();
            });
        }
    }
}
