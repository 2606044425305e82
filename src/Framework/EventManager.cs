using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Queues actions, such as SDK callbacks, and runs them on the next frame in the game loop.
/// </summary>
public class EventManager : MonoBehaviour
{
    private List<Action> events = new List<Action>();

    public void AddEvent(Action action)
    {
        lock (events)
        {
            events.Add(action);
        }
    }

    private void Update()
    {
        Action[] queued;
        lock (events)
        {
            queued = events.ToArray();
            events.Clear();
        }
        foreach (Action action in queued)
        {
            action();
        }
    }
}
