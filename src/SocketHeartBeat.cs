/*
 * Watches server heartbeats and closes the socket when they stop. Each command 514 is answered
 * with command 770 carrying TimeManager.Time and restarts a countdown from maxHeartBeatGap. A
 * repeating timer subtracts the elapsed time on each tick. When the countdown reaches zero and the
 * game is not paused, the timer stops, and the socket closes if it is connected with reconnect
 * enabled.
 */
using UnityEngine;

public class SocketHeartBeat
{
	private const int maxHeartBeatGap = 8;

    static private int lastServerTime = 0;
    /// <summary>
    /// Remaining allowance, reset to maxHeartBeatGap on every heartbeat and by Clear.
    /// </summary>
    static private int leftContinueTime = 0;

    public static void Setup()
    {
        SocketManager.AddCmdListener(514u, onData);
    }

    /// <summary>
    ///  注销掉心跳定时器
    /// </summary>
    public static void Clear()
    {
        SetInterval.Clear(CountDownContinueTimeInterval);
        leftContinueTime = maxHeartBeatGap;
    }

    static void onData(BaseEvent evt)
    {
        SocketManager.Send(770u, TimeManager.Time);
        CountDownHeartBeatTime();
    }

    static void CountDownHeartBeatTime()
    {
        SetInterval.Start(CountDownContinueTimeInterval, 1.0f, true);
        leftContinueTime = maxHeartBeatGap;
        // Marks this heartbeat so the next tick measures elapsed time from it.
        lastServerTime = (int)TimeManager.Time;
    }

    static void CountDownContinueTimeInterval()
    {         
        int gap = (int)TimeManager.Time - lastServerTime;
        lastServerTime = (int)TimeManager.Time;
        // Subtracts the elapsed whole time and clamps at 0. Example: with a heartbeat at 100,
        // ticks at 101 through 108 leave 7, 6 and so on down to 0. A single late tick at 110 drops
        // it straight from 8 to 0.
        leftContinueTime = leftContinueTime - gap >= 0 ? leftContinueTime - gap : 0;
		
		if(leftContinueTime <= 0)
		{
            // While paused, the timer keeps running with the countdown at 0, so the first tick
            // after unpausing goes on to the close check.
            if (Main.Instance.isGamePaused == false)
            {
                SetInterval.Clear(CountDownContinueTimeInterval);
                if (SocketManager.Instance.IsConnected && SocketManager.IsReconnect)
                {// 未及时收到服务器的心跳包，视为连接已经断开
                    SocketManager.Close(true);
                }
            }
		}
    }

}
