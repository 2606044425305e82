// Stand-in for DOTween's UI module shortcuts on Image, Text and CanvasGroup
// (DG.Tweening.DOTweenModuleUI), part of the headless engine stand-in.
using UnityEngine;
using UnityEngine.UI;

namespace DG.Tweening
{
    /// <summary>
    /// Progress is applied linearly here, while DOTween eases by default with OutQuad, so the
    /// values midway through a tween differ.
    /// </summary>
    public static class DOTweenModuleUI
    {
        public static Tweener DOFillAmount(this Image target, float endValue, float duration)
        {
            float end = Mathf.Clamp01(endValue);
            float start = 0;
            return new Tweener(target, duration, () => start = target.fillAmount,
                p => target.fillAmount = Lerp.Of(start, end, p));
        }

        public static Tweener DOColor(this Text target, Color endValue, float duration)
        {
            Color start = endValue;
            return new Tweener(target, duration, () => start = target.color,
                p => target.color = Lerp.Of(start, endValue, p));
        }

        public static Tweener DOFade(this CanvasGroup target, float endValue, float duration)
        {
            float start = 0;
            return new Tweener(target, duration, () => start = target.alpha,
                p => target.alpha = Lerp.Of(start, endValue, p));
        }
    }
}
