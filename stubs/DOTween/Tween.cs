// Stand-in for DOTween's core types (DG.Tweening: Tween, Tweener, TweenCallback, LoopType),
// part of the headless engine stand-in. Tweens advance with the engine clock at Engine.OnTweenStep.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace DG.Tweening
{
    public delegate void TweenCallback();

    /// <summary>
    /// Only Restart and Yoyo exist in this stub; DOTween's LoopType also has Incremental.
    /// </summary>
    public enum LoopType
    {
        Restart,
        Yoyo
    }

    public abstract class Tween
    {
        private const double Epsilon = 1e-4;

        public TweenCallback onComplete;
        public object target;

        internal float duration;
        internal float delay;
        internal int loops = 1;
        internal LoopType loopType = LoopType.Restart;
        internal bool active = true;

        private readonly Action startup;
        private readonly Action<float> apply;
        private readonly float createdAt = Time.time;
        private bool started;

        internal Tween(object target, float duration, Action startup, Action<float> apply)
        {
            this.target = target;
            this.duration = duration;
            this.startup = startup;
            this.apply = apply;
            TweenRunner.Add(this);
        }

        /// <summary>
        /// Time runs from the tween's creation on the engine clock, so a tween of duration d made at
        /// time t ends at t + d.
        /// </summary>
        internal void Advance()
        {
            double elapsed = Time.time - createdAt;
            if (elapsed < delay)
            {
                return;
            }
            Begin();
            double time = elapsed - delay;
            if (duration <= 0 || (loops >= 0 && time >= (double)duration * loops - Epsilon))
            {
                Complete();
                return;
            }
            int cycle = (int)(time / duration);
            float progress = (float)(time / duration - cycle);
            if (loopType == LoopType.Yoyo && cycle % 2 == 1)
            {
                progress = 1 - progress;
            }
            apply(progress);
        }

        internal void Complete()
        {
            if (!active)
            {
                return;
            }
            Begin();
            bool backAtStart = loopType == LoopType.Yoyo && loops >= 0 && loops % 2 == 0;
            apply(backAtStart ? 0 : 1);
            active = false;
            if (onComplete != null)
            {
                onComplete();
            }
        }

        private void Begin()
        {
            if (!started)
            {
                started = true;
                startup();
            }
        }
    }

    public class Tweener : Tween
    {
        internal Tweener(object target, float duration, Action startup, Action<float> apply)
            : base(target, duration, startup, apply)
        {
        }
    }

    // Keeps the live tweens and steps them once per engine frame.
    internal static class TweenRunner
    {
        private static readonly List<Tween> tweens = new List<Tween>();
        private static bool hooked;

        internal static void Add(Tween tween)
        {
            if (!hooked)
            {
                hooked = true;
                Engine.OnTweenStep += Step;
                Engine.OnReset += Clear;
            }
            tweens.Add(tween);
        }

        internal static int Kill(object target, bool complete)
        {
            int count = 0;
            foreach (Tween tween in tweens.ToArray())
            {
                if (tween.active && ReferenceEquals(tween.target, target))
                {
                    Kill(tween, complete);
                    count++;
                }
            }
            return count;
        }

        internal static void Kill(Tween tween, bool complete)
        {
            if (complete)
            {
                tween.Complete();
            }
            tween.active = false;
            tweens.Remove(tween);
        }

        private static void Step()
        {
            foreach (Tween tween in tweens.ToArray())
            {
                if (!tween.active)
                {
                    continue;
                }
                if (tween.target is UnityEngine.Object obj && obj == null)
                {
                    tween.active = false;
                    continue;
                }
                tween.Advance();
            }
            tweens.RemoveAll(t => !t.active);
        }

        private static void Clear()
        {
            foreach (Tween tween in tweens)
            {
                tween.active = false;
            }
            tweens.Clear();
        }
    }
}
