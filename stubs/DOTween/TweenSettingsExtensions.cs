// Stand-in for DOTween's tween settings and control extensions (DG.Tweening.TweenSettingsExtensions,
// TweenExtensions), part of the headless engine stand-in.
namespace DG.Tweening
{
    public static class TweenSettingsExtensions
    {
        // loops -1 repeats forever; 0 counts as 1.
        public static T SetLoops<T>(this T t, int loops) where T : Tween
        {
            t.loops = loops < 0 ? -1 : (loops == 0 ? 1 : loops);
            return t;
        }

        public static T SetLoops<T>(this T t, int loops, LoopType loopType) where T : Tween
        {
            t.loopType = loopType;
            return t.SetLoops(loops);
        }

        public static T SetDelay<T>(this T t, float delay) where T : Tween
        {
            t.delay = delay;
            return t;
        }

        public static T OnComplete<T>(this T t, TweenCallback action) where T : Tween
        {
            t.onComplete = action;
            return t;
        }
    }

    public static class TweenExtensions
    {
        // complete: jump to the end value and fire onComplete before killing.
        public static void Kill(this Tween t, bool complete = false)
        {
            if (t != null && t.active)
            {
                TweenRunner.Kill(t, complete);
            }
        }
    }
}
