/*
 * Tests the game-time timers, event dispatch and time formatting that the rest of the suite
 * depends on. Each timer test starts SetTimeout or SetInterval with a handler that counts into an
 * instance field. It then advances simulated frames through Engine.Run and checks the count at
 * chosen points. The dispatch test records listener calls in a list, and the formatting tests
 * compare fixed seconds against expected text.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
    /// <summary>
    /// The framework's rules that the jobs rest on: timers on game time run by Main's update list,
    /// event dispatch while listeners change, and the clock and date text screens show.
    /// </summary>
    public class FrameworkTests
    {
        /// <summary>
        /// xUnit builds a new instance for each test, so both counters start at zero in every test.
        /// </summary>
        private int timeoutCalls;
        private int intervalCalls;
        private void OnTimeout() { timeoutCalls++; }
        private void OnInterval() { intervalCalls++; }

        [Fact]
        public void TimeoutFiresOnceAfterItsDelayOfGameTime()
        {
            try
            {
                SetTimeout.Start(OnTimeout, 1f);
                Engine.Run(0.8f);
                // With the scale at zero, the next 2 seconds add no game time, so the timer stays
                // at 0.8 of its 1 second.
                Time.timeScale = 0f;
                Engine.Run(2f);
                Assert.Equal(0, timeoutCalls);
                Time.timeScale = 1f;
                // 0.8 plus 0.4 passes the 1 second delay, so the handler runs once; the later run
                // shows it does not repeat.
                Engine.Run(0.4f);
                Assert.Equal(1, timeoutCalls);
                Engine.Run(2f);
                Assert.Equal(1, timeoutCalls);
            }
            finally
            {
                // Time.timeScale is static, so it is restored here even when an assertion fails.
                Time.timeScale = 1f;
            }
        }

        [Fact]
        public void SecondStartReplacesTheFirstAndClearStops()
        {
            SetTimeout.Start(OnTimeout, 0.5f);
            Engine.Run(0.3f);
            // Restarting at 0.3 resets the count: 0.4 after the restart is short of 0.5, and 0.2
            // more reaches 0.6.
            SetTimeout.Start(OnTimeout, 0.5f);
            Engine.Run(0.4f);
            Assert.Equal(0, timeoutCalls);
            Engine.Run(0.2f);
            Assert.Equal(1, timeoutCalls);

            SetTimeout.Start(OnTimeout, 0.5f);
            SetTimeout.Clear(OnTimeout);
            Engine.Run(1f);
            Assert.Equal(1, timeoutCalls);
        }

        [Fact]
        public void IntervalRepeatsUntilCleared()
        {
            SetInterval.Start(OnInterval, 1f, true);
            // The timer fires at 1, 2 and 3 seconds, and the extra 0.05 covers the third firing.
            Engine.Run(3.05f);
            Assert.Equal(3, intervalCalls);
            SetInterval.Clear(OnInterval);
            Engine.Run(3f);
            Assert.Equal(3, intervalCalls);
        }

        [Fact]
        public void DispatchReachesEveryListenerWhenOneRemovesItself()
        {
            EventDispatcher dispatcher = new EventDispatcher();
            List<string> calls = new List<string>();
            Action<BaseEvent> first = null;
            first = e =>
            {
                calls.Add("first");
                // The listener removes itself mid-dispatch, yet the remaining listeners still run;
                // the second dispatch then skips it.
                dispatcher.RemoveEventListener("go", first);
            };
            dispatcher.AddEventListener("go", first);
            dispatcher.AddEventListener("go", e => calls.Add("second"));
            dispatcher.AddEventListener("go", e => calls.Add("third:" + e.eventObj));

            dispatcher.DispatchEvent(new BaseEvent("go", 7));
            Assert.Equal(new[] { "first", "second", "third:7" }, calls);

            calls.Clear();
            dispatcher.DispatchEvent(new BaseEvent("go", 8));
            Assert.Equal(new[] { "second", "third:8" }, calls);
        }

        [Fact]
        public void ClockAndDateTextsFollowTheServerRules()
        {
            Assert.Equal("01:01:01", StringUtil.WatchFormat(3661, true));
            Assert.Equal("61:01", StringUtil.WatchFormat(3661, false));
            // Server times are shown in the server's zone (UTC+8).
            Assert.Equal("1970-01-01 08:00", TimeUtil.ParseToDateString(0));
            // 4 hours 30 minutes is 16200 seconds, and adding the eight-hour offset of 28800 gives
            // 45000.
            Assert.Equal(45000, TimeUtil.GetSecondsTime(4 * 3600 + 30 * 60));
        }
    }
}
