using UnityEngine;
using Xunit;

namespace Game.Tests
{
    public class EngineTests
    {
        [Fact]
        public void TimerCountsDownOnInGameTimerFramesAndCallsBackOnce()
        {
            using (var run = new GameRun())
            {
                run.Run(0.2f); // into the battle scene, whose InGameTimer ticks the timers
                var timer = new Timer(7, 2f);
                int calls = 0, id = -1;
                timer.OnTimeIsUp += i => { calls++; id = i; };
                timer.StartTimer();
                run.Run(1.8f);
                Assert.Equal(0, calls);
                Assert.InRange(timer.RemainTime, 0.1f, 0.3f);
                run.Run(0.5f);
                Assert.Equal(1, calls);
                Assert.Equal(7, id);
                Assert.False(timer.IsCounting);
            }
        }
    }
}
