using DG.Tweening;
using UnityEngine;

/// <summary>
/// A looping pulse that draws the eye to a button.
/// </summary>
public class UIScale : MonoBehaviour
{
    private Vector3 scale = Vector3.one;
    private Tween tween;

    private void Awake()
    {
        scale = transform.localScale;
    }

    public void StartAnimate()
    {
        StopAnimate();
        tween = transform.DOScale(scale * 1.1f, 0.5f).SetLoops(-1, LoopType.Yoyo);
    }

    public void StopAnimate()
    {
        if (tween != null)
        {
            tween.Kill();
            tween = null;
        }
        transform.localScale = scale;
    }
}
