using System;
using System.Collections.Generic;

/// <summary>
/// Calls an action every given number of seconds of game time until Clear, the first call one
/// interval after Start. Runs with SetTimeout's timers from Main's update list; a timer is known
/// by its action, and Start of an action already running replaces it.
/// </summary>
public class SetInterval
{
    private static List<SetTimeout.Timer> timers = new List<SetTimeout.Timer>();

    /// <summary>
    /// replace: as SetTimeout.Start's, a running interval of the same action is dropped first.
    /// </summary>
    public static void Start(Action action, float seconds, bool replace = true)
    {
        SetTimeout.Add(timers, action, seconds, true, replace);
    }

    public static void Clear(Action action)
    {
        SetTimeout.Remove(timers, action);
    }

    internal static void Tick()
    {
        SetTimeout.Run(timers);
    }
}
