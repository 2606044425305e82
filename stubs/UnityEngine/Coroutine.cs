// Stand-in for UnityEngine.Coroutine, YieldInstruction, WaitForSeconds and AsyncOperation, part of
// the headless engine stand-in. A coroutine may yield null, WaitForSeconds (simulated clock), a
// nested IEnumerator or another Coroutine.
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
    public class YieldInstruction
    {
    }

    public sealed class WaitForSeconds : YieldInstruction
    {
        internal readonly float seconds;

        public WaitForSeconds(float seconds)
        {
            this.seconds = seconds;
        }
    }

    // Everything here completes at once.
    public class AsyncOperation : YieldInstruction
    {
    }

    public sealed class Coroutine : YieldInstruction
    {
        internal readonly MonoBehaviour owner;
        internal bool done;
        private readonly Stack<IEnumerator> stack = new Stack<IEnumerator>();
        private int yieldFrame = int.MinValue;
        private double resumeAt;
        private Coroutine waitFor;
        private List<Coroutine> waiters;

        internal Coroutine(MonoBehaviour owner, IEnumerator routine)
        {
            this.owner = owner;
            stack.Push(routine);
        }

        internal void Stop()
        {
            done = true;
            owner.coroutines.Remove(this);
        }

        // Never resumes in the frame it yielded in.
        internal bool Ready
        {
            get
            {
                return Time.frameCount > yieldFrame
                    && (waitFor == null || waitFor.done)
                    && Engine.now + Engine.TimeEpsilon >= resumeAt;
            }
        }

        // A coroutine that yielded this one goes on in the same frame, as in Unity.
        private void ResumeWaiters()
        {
            if (waiters == null)
            {
                return;
            }
            foreach (Coroutine c in waiters)
            {
                if (!c.done && ReferenceEquals(c.waitFor, this) && !c.owner.destroyed)
                {
                    c.Advance();
                }
            }
            waiters = null;
        }

        internal void Advance()
        {
            waitFor = null;
            resumeAt = 0;
            while (!done)
            {
                IEnumerator top = stack.Peek();
                bool moved;
                try
                {
                    moved = top.MoveNext();
                }
                catch (Exception e)
                {
                    Debug.ReportException(e);
                    Stop();
                    return;
                }
                if (done)
                {
                    return;
                }
                if (!moved)
                {
                    stack.Pop();
                    if (stack.Count == 0)
                    {
                        Stop();
                        ResumeWaiters();
                        return;
                    }
                    continue;
                }
                object current = top.Current;
                if (current is IEnumerator nested)
                {
                    stack.Push(nested);
                    continue;
                }
                yieldFrame = Time.frameCount;
                if (current is WaitForSeconds wait)
                {
                    resumeAt = Engine.now + wait.seconds;
                }
                else if (current is Coroutine other)
                {
                    waitFor = other;
                    if (!other.done)
                    {
                        other.waiters = other.waiters ?? new List<Coroutine>();
                        other.waiters.Add(this);
                    }
                }
                return;
            }
        }
    }
}
