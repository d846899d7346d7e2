/*
 * Exercises PeriodicalTask through a subclass whose Process only counts calls. Start with an
 * Interval in milliseconds keeps Process running on a timer until Stop. Start is ignored while
 * Enabled is false, and NextProcessTime is LastProcessTime plus Interval.
 */
using System;
using System.Threading;
using Xunit;

namespace UFIDA.Retail.Utility.Tests
{
    public class PeriodicalTaskTests
    {
        private class CountingTask : PeriodicalTask
        {
            public int Count;

            protected override void Process()
            {
                // Interlocked keeps the increment atomic, since the timer may call Process on
                // another thread while the test reads Count.
                Interlocked.Increment(ref Count);
            }
        }

        [Fact]
        public void TimerRunsProcessAfterStartAndNoMoreAfterStop()
        {
            CountingTask task = new CountingTask();
            task.Interval = 20;
            task.Start();
            Assert.True(task.IsRunning);
            DateTime limit = DateTime.Now.AddSeconds(10);
            // Polls for at least two ticks, with a ten-second cap, so a slow machine still passes
            // and a dead timer cannot hang the test.
            while (task.Count < 2 && DateTime.Now < limit) {
                Thread.Sleep(10);
            }
            task.Stop();
            Assert.False(task.IsRunning);
            Assert.True(task.Count >= 2);
            // The first pause lets any tick already under way finish before the count is sampled;
            // the second proves no further ticks arrive.
            Thread.Sleep(100);
            int stopped = task.Count;
            Thread.Sleep(200);
            Assert.Equal(stopped, task.Count);
        }

        [Fact]
        public void StartDoesNothingWhileDisabled()
        {
            CountingTask task = new CountingTask();
            task.Interval = 20;
            task.Enabled = false;
            task.Start();
            Assert.False(task.IsRunning);
            Assert.Null(task.Timer);
        }

        [Fact]
        public void NextProcessTimeIsLastProcessTimePlusInterval()
        {
            CountingTask task = new CountingTask();
            task.Interval = 60000;
            task.LastProcessTime = new DateTime(2008, 6, 26, 10, 0, 0);
            // Worked example: 60000 ms added to 10:00:00 gives 10:01:00.
            Assert.Equal(new DateTime(2008, 6, 26, 10, 1, 0), task.NextProcessTime);
        }
    }
}
