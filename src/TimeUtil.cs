using System;

/// <summary>
/// Server times (seconds since 1970-01-01 UTC) shown in the server's zone, UTC+TimeManager.TimeZone.
/// </summary>
public class TimeUtil
{
    private static DateTime ToServerDate(uint time)
    {
        return new DateTime(1970, 1, 1, 0, 0, 0, DateTimeKind.Utc).AddHours(TimeManager.TimeZone).AddSeconds(time);
    }

    /// <summary>
    /// Date and time to the minute: 0 gives "1970-01-01 08:00".
    /// </summary>
    public static string ParseToDateString(uint time)
    {
        return ToServerDate(time).ToString("yyyy-MM-dd HH:mm");
    }

    /// <summary>
    /// Date only: 0 gives "1970-01-01".
    /// </summary>
    public static string ParseToDateString1(uint time)
    {
        return ToServerDate(time).ToString("yyyy-MM-dd");
    }

    /// <summary>
    /// Seconds since midnight of the server's day, as the activity tables' open and end times
    /// count them ("12:30" is 45000).
    /// </summary>
    public static int GetSecondsTime(uint time)
    {
        return (int)ToServerDate(time).TimeOfDay.TotalSeconds;
    }
}
