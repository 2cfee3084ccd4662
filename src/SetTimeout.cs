using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Calls an action once, the given number of seconds of game time (Time.time, so it stops while
/// Time.timeScale is 0) after Start. Timers are run by Main's update list (Main.RunInUpdate), at
/// most one call per timer per frame. A timer is known by its action: Start of an action that
/// is already waiting replaces the waiting one, and Clear removes it.
/// </summary>
public class SetTimeout
{
    internal class Timer
    {
        public Action action;
        public float due;
        public float interval;
        public bool removed;
    }

    private static List<Timer> timers = new List<Timer>();

    /// <summary>
    /// replace: every caller passes true (or nothing): a waiting timer of the same action is
    /// dropped first, so restarting a timer never stacks a second call.
    /// </summary>
    public static void Start(Action action, float seconds, bool replace = true)
    {
        Add(timers, action, seconds, false, replace);
    }

    public static void Clear(Action action)
    {
        Remove(timers, action);
    }

    internal static void Add(List<Timer> list, Action action, float seconds, bool repeat, bool replace)
    {
        if (action == null)
        {
            return;
        }
        if (replace)
        {
            Remove(list, action);
        }
        Timer timer = new Timer();
        timer.action = action;
        timer.due = Time.time + seconds;
        timer.interval = repeat ? seconds : -1f;
        list.Add(timer);
        // Main.CancelAll drops the update list, so the tick is registered again on every Start
        // (removed first so it runs once a frame).
        Main.CancelRunInUpdate(Tick);
        Main.RunInUpdate(Tick);
    }

    internal static void Remove(List<Timer> list, Action action)
    {
        for (int i = list.Count - 1; i >= 0; i--)
        {
            if (list[i].action.Equals(action))
            {
                list[i].removed = true;
                list.RemoveAt(i);
            }
        }
    }

    internal static void Run(List<Timer> list)
    {
        if (list.Count == 0)
        {
            return;
        }
        float now = Time.time;
        Timer[] current = list.ToArray();
        for (int i = 0; i < current.Length; i++)
        {
            Timer timer = current[i];
            if (timer.removed || now < timer.due)
            {
                continue;
            }
            if (timer.interval < 0f)
            {
                timer.removed = true;
                list.Remove(timer);
            }
            else
            {
                // Keeps to the schedule (no drift); a timer behind it fires once a frame.
                timer.due += timer.interval;
                if (timer.due < now)
                {
                    timer.due = now;
                }
            }
            try
            {
                timer.action();
            }
            catch (Exception e)
            {
                Debug.LogError(e.ToString());
            }
        }
    }

    private static void Tick()
    {
        Run(timers);
        SetInterval.Tick();
    }
}
