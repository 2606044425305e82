// Stand-in for UnityEngine.MonoBehaviour, part of the headless engine stand-in.
// Lifecycle messages, Invoke and coroutines run on the simulated clock driven by Engine.Step.
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
    public class MonoBehaviour : Behaviour
    {
        internal bool awoken;
        internal bool started;
        // OnEnable has run and OnDisable has not since: the behaviour is live, active and enabled.
        internal bool enableCalled;
        internal readonly List<Coroutine> coroutines = new List<Coroutine>();

        internal override void EnabledChanged()
        {
            if (gameObjectField == null || !gameObjectField.live || destroyed || !awoken)
            {
                return;
            }
            if (m_Enabled && !enableCalled && gameObjectField.activeInHierarchy)
            {
                enableCalled = true;
                Engine.Send(this, Messages.OnEnable);
            }
            else if (!m_Enabled && enableCalled)
            {
                enableCalled = false;
                Engine.Send(this, Messages.OnDisable);
            }
        }

        public void Invoke(string methodName, float time)
        {
            Engine.AddInvoke(this, methodName, time, -1f);
        }

        public void InvokeRepeating(string methodName, float time, float repeatRate)
        {
            Engine.AddInvoke(this, methodName, time, repeatRate);
        }

        public void CancelInvoke()
        {
            Engine.CancelInvoke(this, null);
        }

        public void CancelInvoke(string methodName)
        {
            Engine.CancelInvoke(this, methodName);
        }

        // Runs at once until the first yield; the rest follows the frames.
        public Coroutine StartCoroutine(IEnumerator routine)
        {
            if (routine == null)
            {
                throw new NullReferenceException("routine is null");
            }
            if (gameObjectField == null || !gameObjectField.live || destroyed || !gameObjectField.activeInHierarchy)
            {
                Debug.LogError("Coroutine couldn't be started because the the game object '" + name + "' is inactive!");
                return null;
            }
            Coroutine c = new Coroutine(this, routine);
            coroutines.Add(c);
            Engine.AddCoroutine(c);
            c.Advance();
            return c;
        }

        /// <summary>
        /// Only the Coroutine overload exists here; Unity also stops a coroutine by IEnumerator or
        /// by method name.
        /// </summary>
        public void StopCoroutine(Coroutine routine)
        {
            if (routine != null && routine.owner == this)
            {
                routine.Stop();
            }
        }

        public void StopAllCoroutines()
        {
            foreach (Coroutine c in coroutines.ToArray())
            {
                c.Stop();
            }
            coroutines.Clear();
        }
    }
}
