/*
 * Answers each server heartbeat (_514) with command 0x302 carrying the current time, and restarts
 * a countdown from maxHeartBeatGap. A repeating interval subtracts the TimeManager time elapsed
 * since its last tick, clamped at zero. When the count reaches zero while the game is not paused,
 * it stops the interval and closes a connected socket.
 */
using System;

public class CmdListener_514
    {
        /// <summary>
        /// Countdown start value, in TimeManager.Time units.
        /// </summary>
        const int maxHeartBeatGap = 8;
        static int lastServerTime;
        static int leftContinueTime;

        public CmdListener_514 ()
        {
        }

        static CmdListener_514 ()
        {
        }

        public static void Setup ()
        {
            SocketManager.AddCmdListener (SocketCmdEnum._514, onData);
        }

        static void onData (BaseEvent evt)
        {
            SocketManager.Send (0x302, TimeManager.Time);
            CountDownHeartBeatTime ();
        }

        static void CountDownHeartBeatTime ()
        {
            SetInterval.Start (CountDownContinueTimeInterval, 1f, true);
            leftContinueTime = maxHeartBeatGap;
            lastServerTime = (int)TimeManager.Time;
        }

        static void CountDownContinueTimeInterval ()
        {
            var lastDeltaTime = (int)TimeManager.Time - lastServerTime;
            lastServerTime = (int)TimeManager.Time;
            // Example: 8 left with 3 elapsed gives 5; 10 elapsed gives 0 rather than -2.
            leftContinueTime = ((leftContinueTime - lastDeltaTime) >= 0 ? (leftContinueTime - lastDeltaTime) : 0);
            if ((leftContinueTime <= 0) && (!Main.Instance.isGamePaused)) {
                SetInterval.Clear (new System.Action (CountDownContinueTimeInterval));
                if (SocketManager.Instance.IsConnected) {
                    //心跳超时，断开
                    SocketManager.Close (true);
                }
            }
        }
}
