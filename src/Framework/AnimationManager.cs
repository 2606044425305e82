using DG.Tweening;
using UnityEngine;

/// <summary>
/// The stock UI tweens of the windows.
/// </summary>
public class AnimationManager
{
    /// <summary>
    /// Pops the window's panel in from half size.
    /// </summary>
    public void OpenWindowAnimation(Transform transform)
    {
        transform.DOKill();
        transform.localScale = Vector3.one * 0.5f;
        transform.DOScale(Vector3.one, 0.2f);
    }

    /// <summary>
    /// Fades a tip out while it drifts up, over one second.
    /// </summary>
    public void TipsDisable(CanvasGroup canvasGroup, Transform transform)
    {
        canvasGroup.alpha = 1;
        canvasGroup.DOFade(0, 1f);
        transform.DOLocalMoveY(transform.localPosition.y + 100, 1f);
    }
}
