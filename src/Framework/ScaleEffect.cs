using DG.Tweening;
using UnityEngine;

/// <summary>
/// A short punch of this object's scale, e.g. on a counter that just went up.
/// </summary>
public class ScaleEffect : MonoBehaviour
{
    private Vector3 scale = Vector3.one;

    private void Awake()
    {
        scale = transform.localScale;
    }

    public void PlayAni()
    {
        transform.DOKill();
        transform.localScale = scale;
        transform.DOScale(scale * 1.2f, 0.1f).SetLoops(2, LoopType.Yoyo);
    }
}
