using System;
using System.Collections.Generic;

namespace Event
{
    /// <summary>
    /// Listeners by event id; Dispatch calls each listener of the id with the value given (null by default).
    /// </summary>
    public class EventDispatcher<T>
    {
        private Dictionary<T, List<Delegate>> listeners = new Dictionary<T, List<Delegate>>();

        public void AddEventListener(T id, Action<string> handler)
        {
            AddEventListener<string>(id, handler);
        }

        public void AddEventListener<V>(T id, Action<V> handler)
        {
            if (!listeners.ContainsKey(id))
            {
                listeners[id] = new List<Delegate>();
            }
            listeners[id].Add(handler);
        }

        public void RemoveEventListener(T id)
        {
            listeners.Remove(id);
        }

        public void RemoveEventListener(T id, Action<string> handler)
        {
            if (listeners.ContainsKey(id))
            {
                listeners[id].Remove(handler);
            }
        }

        public void Dispatch(T id, string value = null)
        {
            if (!listeners.ContainsKey(id))
            {
                return;
            }
            // A copy, so listeners added or removed while dispatching do not break the loop.
            foreach (Delegate handler in listeners[id].ToArray())
            {
                ((Action<string>)handler)(value);
            }
        }
    }
}
