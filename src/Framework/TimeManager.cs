using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Runs actions after a delay in milliseconds on the engine clock. Also hosts coroutines that must
/// outlive a window or a scene.
/// </summary>
public class TimeManager : MonoBehaviour
{
    public class TaskEvent
    {
        public int id;
        public float time;
        public Action action;

        public TaskEvent(Action action)
        {
            this.action = action;
        }
    }

    private List<TaskEvent> tasks = new List<TaskEvent>();
    private int nextId;

    public int AddSchedule(Action action, long ms)
    {
        return AddSchedule(new TaskEvent(action), ms);
    }

    public int AddSchedule(TaskEvent taskEvent, long ms)
    {
        taskEvent.id = ++nextId;
        taskEvent.time = Time.time + ms / 1000f;
        tasks.Add(taskEvent);
        return taskEvent.id;
    }

    public void Remove(int id)
    {
        tasks.RemoveAll(t => t.id == id);
    }

    /// <summary>
    /// Drops every pending schedule.
    /// </summary>
    public void RemoveEvent()
    {
        tasks.Clear();
    }

    private void Update()
    {
        // A task added or removed by a firing one waits for its own time or is skipped.
        foreach (TaskEvent task in tasks.ToArray())
        {
            if (Time.time >= task.time && tasks.Remove(task))
            {
                task.action();
            }
        }
    }
}
