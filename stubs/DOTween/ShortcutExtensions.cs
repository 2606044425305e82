// Stand-in for DOTween's shortcut extensions on Transform, Camera and Component
// (DG.Tweening.ShortcutExtensions), part of the headless engine stand-in.
using UnityEngine;

namespace DG.Tweening
{
    public static class ShortcutExtensions
    {
        // Shakes the camera's localPosition along its own X and Y axes, ending where it started.
        public static Tweener DOShakePosition(this Camera target, float duration, float strength = 3, int vibrato = 10, float randomness = 90, bool fadeOut = true)
        {
            Transform transform = target.transform;
            Vector3 start = Vector3.zero;
            int shakes = Mathf.Max(2, Mathf.RoundToInt(vibrato * duration));
            int lastShake = -1;
            float angle = Random.Range(0f, 360f);
            Vector3 offset = Vector3.zero;
            return new Tweener(target, duration, () => start = transform.localPosition, p =>
            {
                if (p >= 1)
                {
                    transform.localPosition = start;
                    return;
                }
                int shake = Mathf.Min((int)(p * shakes), shakes - 1);
                if (shake != lastShake)
                {
                    lastShake = shake;
                    angle += 180 + Random.Range(-randomness, randomness);
                    float size = fadeOut ? strength * (shakes - shake) / shakes : strength;
                    float radians = angle * Mathf.Deg2Rad;
                    offset = new Vector3(Mathf.Cos(radians) * size, Mathf.Sin(radians) * size, 0);
                }
                transform.localPosition = start + transform.localRotation * offset;
            });
        }

        public static Tweener DOMove(this Transform target, Vector3 endValue, float duration)
        {
            Vector3 start = Vector3.zero;
            return new Tweener(target, duration, () => start = target.position,
                p => target.position = Lerp.Of(start, endValue, p));
        }

        public static Tweener DOLocalMoveX(this Transform target, float endValue, float duration)
        {
            float start = 0;
            return new Tweener(target, duration, () => start = target.localPosition.x, p =>
            {
                Vector3 position = target.localPosition;
                target.localPosition = new Vector3(Lerp.Of(start, endValue, p), position.y, position.z);
            });
        }

        public static Tweener DOLocalMoveY(this Transform target, float endValue, float duration)
        {
            float start = 0;
            return new Tweener(target, duration, () => start = target.localPosition.y, p =>
            {
                Vector3 position = target.localPosition;
                target.localPosition = new Vector3(position.x, Lerp.Of(start, endValue, p), position.z);
            });
        }

        public static Tweener DOScale(this Transform target, Vector3 endValue, float duration)
        {
            Vector3 start = Vector3.zero;
            return new Tweener(target, duration, () => start = target.localScale,
                p => target.localScale = Lerp.Of(start, endValue, p));
        }

        // Kills the tweens whose target is this component; returns how many.
        public static int DOKill(this Component target, bool complete = false)
        {
            return TweenRunner.Kill(target, complete);
        }
    }

    /// <summary>
    /// Interpolation is always linear here, with no ease. At p = 0.5, a move from 0 to 10 gives 5,
    /// whereas DOTween's default OutQuad ease gives 7.5 at the same point.
    /// </summary>
    internal static class Lerp
    {
        internal static float Of(float a, float b, float p)
        {
            return a + (b - a) * p;
        }

        internal static Vector3 Of(Vector3 a, Vector3 b, float p)
        {
            return new Vector3(Of(a.x, b.x, p), Of(a.y, b.y, p), Of(a.z, b.z, p));
        }

        internal static Color Of(Color a, Color b, float p)
        {
            return new Color(Of(a.r, b.r, p), Of(a.g, b.g, p), Of(a.b, b.b, p), Of(a.a, b.a, p));
        }
    }
}
