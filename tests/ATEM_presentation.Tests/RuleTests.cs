/*
 * Checks the rules with small traced cases. TimeModel keeps a frame count within range.
 * MonitorEventsDisabler keeps a per-name count of checks to swallow. ThreadPool keeps job order,
 * carries faults on each job's task, and drops queued jobs on Dispose.
 */
using System;
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;
using ATEM_presentation.Model;
using Xunit;

namespace ATEM_presentation.Tests
{
    /// <summary>
    /// The rules the jobs rest on: the frame bounds of a transition, the counters that keep the
    /// program's own changes from echoing, and the one worker that runs the switcher jobs.
    /// </summary>
    public class RuleTests
    {
        /// <summary>
        /// Both 0 and 250 fall outside the range and are stored as 1, while 249, the top value, is
        /// kept as given; in these cases IsNull is true exactly when 1 is stored.
        /// </summary>
        [Theory]
        [InlineData(0, 1)]
        [InlineData(250, 1)]
        [InlineData(249, 249)]
        public void TimeModel_KeepsFramesFrom1To249(int frames, int stored)
        {
            var time = new TimeModel(frames);
            Assert.Equal(stored, time.m_frames);
            Assert.Equal(stored == 1, time.IsNull());
        }

        [Fact]
        public void MonitorEventsDisabler_SwallowsAsManyEventsAsDisabled_AndEnableStopsAtZero()
        {
            // Disables add up: 2 and then 1 makes 3 checks that fail, so the fourth check passes.
            MonitorEventsDisabler.DisableEvent("RuleTestsEvent", 2);
            MonitorEventsDisabler.DisableEvent("RuleTestsEvent");
            Assert.Equal(new[] { false, false, false, true }, new[] {
                MonitorEventsDisabler.CanEventPass("RuleTestsEvent"), MonitorEventsDisabler.CanEventPass("RuleTestsEvent"),
                MonitorEventsDisabler.CanEventPass("RuleTestsEvent"), MonitorEventsDisabler.CanEventPass("RuleTestsEvent") });

            MonitorEventsDisabler.DisableEvent("RuleTestsEvent");
            // Enabling by 3 with only 1 pending lowers the count to 0, not below, so the next
            // single disable swallows exactly one check: false, then true.
            MonitorEventsDisabler.EnableEvent("RuleTestsEvent", 3);
            MonitorEventsDisabler.DisableEvent("RuleTestsEvent");
            Assert.False(MonitorEventsDisabler.CanEventPass("RuleTestsEvent"));
            Assert.True(MonitorEventsDisabler.CanEventPass("RuleTestsEvent"));
            // A name that was never disabled passes at once.
            Assert.True(MonitorEventsDisabler.CanEventPass("RuleTestsNeverDisabled"));
        }

        [Fact]
        public async Task ThreadPool_RunsJobsOneAtATimeInQueueOrder_OnItsNamedWorker()
        {
            // The name given here becomes the worker thread's name, which each job records below.
            var pool = new ThreadPool<object>("Atem worker");
            var ran = new List<string>();
            // The 100 ms sleep would let the second job finish first if the jobs could overlap or
            // reorder.
            var first = pool.PrepareJob(() => { Thread.Sleep(100); ran.Add("first " + Thread.CurrentThread.Name); return 1; });
            var second = pool.PrepareJob(() => { ran.Add("second " + Thread.CurrentThread.Name); return 2; });

            // Awaiting second before first still shows first ran earlier, because a single worker
            // takes the jobs in queue order.
            Assert.Equal(2, await second);
            Assert.Equal(1, await first);
            Assert.Equal(new[] { "first Atem worker", "second Atem worker" }, ran);
            pool.Dispose();
        }

        [Fact]
        public async Task ThreadPool_FailingJobFaultsItsTask_AndTheNextJobStillRuns()
        {
            var pool = new ThreadPool<object>("Atem worker");
            var failing = pool.PrepareJob(() => throw new InvalidOperationException("switcher gone"));
            var next = pool.PrepareJob(() => "ran");

            // The job's exception travels in its task instead of ending the worker, which is why
            // the next job still runs.
            Assert.Equal("switcher gone", (await Assert.ThrowsAsync<InvalidOperationException>(() => failing)).Message);
            Assert.Equal("ran", await next);
            pool.Dispose();
        }

        [Fact]
        public async Task ThreadPool_RunsNoQueuedJobAfterDispose()
        {
            var pool = new ThreadPool<object>("Atem worker");
            var gate = new ManualResetEventSlim();
            var running = pool.PrepareJob(() => { gate.Wait(); return null; });
            bool queuedRan = false;
            _ = pool.PrepareJob(() => queuedRan = true);

            // Dispose runs on another thread because its Join blocks until the job held at the
            // gate returns.
            var disposing = Task.Run(() => pool.Dispose());
            // Dispose stops the worker before it refuses new jobs, so once a job is refused the
            // queued ones are dropped.
            while (true)
            {
                // Each job added before the refusal joins the queue behind the cancelled worker.
                try { _ = pool.PrepareJob(() => queuedRan = true); }
                catch (InvalidOperationException) { break; }
            }
            // Releasing the gate lets the running job return, the worker sees the cancelled token
            // and exits, and Join in Dispose returns.
            gate.Set();
            await disposing;
            // The running job completed despite Dispose, while no queued job, including those
            // added in the loop, ran.
            Assert.True(running.IsCompleted);
            Assert.False(queuedRan);
        }
    }
}
