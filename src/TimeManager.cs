/*
 * Keeps a client-side server clock as whole seconds since the Unix epoch, together with a matching
 * DateTime shifted forward by TIME_ZONE hours. SetTime sets the clock from a server value, and a
 * one-second System.Timers timer advances both values between calls. Both paths take timeLock
 * because the timer callback runs on a thread-pool thread. Both also check whether the change
 * crossed the daily refresh moment and call FubenManager.ClearCache if it did. Setup must run
 * first to fix the epoch base and start the timer.
 */
using System;
using System.Timers;

/// <summary>
/// 服务器时间管理
/// 包括客户端与服务器的时间转换功能
/// </summary>
public class TimeManager
{
    /// <summary>
    /// 时区 传到服务端需要的是中区的时区，大部分都是8区
    /// </summary>
    private const int TIME_ZONE = 8;

    /// <summary>
    /// 当前服务器时间
    /// </summary>
    private static uint serverTime;

    /// <summary>
    /// 起始时间
    /// </summary>
    private static DateTime startDate;

    /// <summary>
    /// 当前服务器时间
    /// </summary>
    private static DateTime serverDate;

    /// <summary>
    /// 刷新时间
    /// </summary>
    private static DateTime refreshDate;

    private static Timer tickTimer;

    private static readonly object timeLock = new object();

    public TimeManager() { }

    /// <summary>
    /// 客户端时区
    /// </summary>
    static public uint TimeZone
    {
        get
        {
            return TIME_ZONE;
        }
    }

    /// <summary>
    /// 服务器当前时间 秒
    /// </summary>
    static public uint Time
    {
        get
        {
            return serverTime;
        }
    }

    static public DateTime Date
    {
        get
        {
            return serverDate;
        }
    }

    /// <summary>
    /// 初始化监听
    /// </summary>
	static public void Setup()
    {
        serverTime = 0;

        DateTime _start = new DateTime(1970, 1, 1, 0, 0, 0, DateTimeKind.Utc);
        // The epoch is moved forward by TIME_ZONE hours, so serverDate reads as UTC+8 wall time
        // while its Kind stays Utc; for example, time 0 gives 1970-01-01 08:00.
        startDate = _start.AddHours(TIME_ZONE);
        serverDate = startDate.AddSeconds(serverTime);

        // The timer is created only once; a later Setup resets the clock to zero but keeps the
        // running timer.
        if (null == tickTimer)
        {
            tickTimer = new Timer(1000);
            tickTimer.Elapsed += OnTimer;
            tickTimer.Start();
        }
    }

    /// <summary>
    /// 设置服务器时间
    /// </summary>
    /// <param name="time"></param>
    static public void SetTime(uint time)
    {
        lock (timeLock)
        {
            var oldDate = serverDate;

            serverTime = time;

            serverDate = startDate.AddSeconds(serverTime);

            // The refresh moment is 05:05 on serverDate's day. It is recomputed only here, so
            // OnTimer ticks keep comparing against the day last set by SetTime.
            refreshDate = new DateTime(serverDate.Year, serverDate.Month, serverDate.Day, 5, 5, 0, DateTimeKind.Utc);

            ClearCache(oldDate, serverDate);
        }
    }

    static private void OnTimer(object obj, ElapsedEventArgs evt)
    {
        lock (timeLock)
        {
            var oldDate = serverDate;

            ++serverTime;
            serverDate = serverDate.AddSeconds(1);

            ClearCache(oldDate, serverDate);
        }
    }

    /// <summary>
    /// 时间跨过刷新时间
    /// </summary>
    /// <param name="oldDate"></param>
    /// <param name="nowDate"></param>
    static private void ClearCache(DateTime oldDate, DateTime nowDate)
    {
        // Only the step that crosses the moment qualifies: old 05:04:59 with new 05:05:00 fires,
        // and the following tick does not.
        if (oldDate < refreshDate && nowDate >= refreshDate)
        {
            FubenManager.ClearCache();
        }
    }
}
