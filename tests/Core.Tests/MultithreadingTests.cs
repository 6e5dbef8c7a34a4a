/*
 * Tests the threading helpers: a thread manager that runs threads under an exception policy and,
 * on shutdown, signals, waits and aborts; and blocking queues that hand items between threads and
 * can be abandoned. It also covers a scheduler that runs commands after a delay or at a time, a
 * first-in first-out re-entrant mutex, and background executors for jobs and triggers.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Threading;
using Core.Multithreading;
using Xunit;

namespace Core.Tests
{
    public class MultithreadingTests
    {
        /// <summary>
        /// Records the exception it is given and returns true for each one, so the failing thread's
        /// exception can be read from Handled afterwards.
        /// </summary>
        private class HandleAllPolicy : IUnhandledThreadExceptionPolicy
        {
            public Exception Handled;

            public bool Handle(Exception e)
            {
                Handled = e;
                return true;
            }
        }

        // StopAllThreads ends the process-wide ThreadManager for good, so it runs in its own AppDomain.
        private static void StopScenario()
        {
            var manager = ThreadManager.Instance;
            var events = new List<string>();
            manager.ShutdownEvent += () => events.Add("shutdown");
            manager.OnThreadAboutToAbortEvent += (name, thread) => events.Add("abort");
            var policy = new HandleAllPolicy();
            // Passing the policy here routes the InvalidOperationException thrown in this thread
            // to policy.Handle.
            var failing = manager.CreateAndStartThread(() => { throw new InvalidOperationException("boom"); }, policy);
            var polite = manager.CreateAndStartThread(() => { while (manager.IsRunning) Thread.Sleep(5); });
            // This thread never checks IsRunning, so StopAllThreads cannot end it by request; the
            // expected "abort" event comes from it.
            var stubborn = manager.CreateAndStartThread(() => { while (true) Thread.Sleep(5); }, null, "stubborn", 100);
            // Waiting for the failing thread first makes sure its exception has reached the policy
            // before shutdown starts.
            failing.Join(2000);

            manager.StopAllThreads(2000);

            // The results go back as one string through the domain's data slot, because the test
            // reads them from the other AppDomain. The expected value is shutdown then abort,
            // polite stopped, stubborn joined, the message boom, and the closing handle set.
            AppDomain.CurrentDomain.SetData("result", string.Join(",", events) + "|" + polite.IsAlive + stubborn.Join(2000)
                + "|" + policy.Handled?.Message + "|" + manager.ApplicationClosingWaitHandle.WaitOne(0));
        }

        [Fact]
        public void StopAllThreadsJoinsAbortsAndSignalsShutdown()
        {
            // Reusing the current setup information lets the new domain load the same assemblies.
            // Unload in finally discards the domain together with its stopped manager.
            var domain = AppDomain.CreateDomain("stop", null, AppDomain.CurrentDomain.SetupInformation);
            try
            {
                domain.DoCallBack(StopScenario);
                Assert.Equal("shutdown,abort|FalseTrue|boom|True", domain.GetData("result"));
            }
            finally
            {
                AppDomain.Unload(domain);
            }
        }

        [Fact]
        public void BlockingQueueHandsItemsOverAndThrowsWhenAbandoned()
        {
            var queue = new BlockingQueue<int>();
            new Thread(() => { Thread.Sleep(50); queue.Put(7); }).Start();
            Assert.Equal(7, queue.Get());
            // The queue is empty now, so TryGet gives up after its 20 ms timeout and returns
            // false.
            Assert.False(queue.TryGet(out _, 20));

            queue.Put(8);
            queue.Abandon();
            Assert.Equal(8, queue.Get()); // queued items still come out
            // Once the queue is abandoned and empty, Get throws rather than waiting.
            Assert.Throws<AbandonedBlockingQueueException>(() => queue.Get());

            var priority = new BlockingPriorityQueue<string>();
            priority.Push("b");
            priority.Push("a");
            Assert.Equal("a", priority.Pop());
        }

        [Fact]
        public void SchedulerRunsCommandsInTimeOrder()
        {
            var order = new List<string>();
            var done = new ManualResetEvent(false);
            var watch = Stopwatch.StartNew();
            // A delay is given in milliseconds from now, or as an absolute DateTime as in the
            // third call. "soon", at about 50 ms, must run before "late" at 200 ms even though it
            // was added after it.
            CommandsScheduler.Instance.AddItem(() => { throw new InvalidOperationException("boom"); }, 0); // the later ones still run
            CommandsScheduler.Instance.AddItem(() => { lock (order) order.Add("late"); done.Set(); }, 200);
            CommandsScheduler.Instance.AddItem(() => { lock (order) order.Add("soon"); }, DateTime.Now.AddMilliseconds(50));

            Assert.True(done.WaitOne(5000));
            // "late" was scheduled 200 ms after the watch started; the check allows 10 ms of
            // slack.
            Assert.True(watch.ElapsedMilliseconds >= 190);
            Assert.Equal(new[] { "soon", "late" }, order);
        }

        [Fact]
        public void FifoMutexAndExecutorsServeInArrivalOrder()
        {
            var mutex = new FifoMutex();
            var order = new List<int>();
            mutex.EnterCriticalSection();
            // The mutex counts nested entries, so after the first Leave below, order is still
            // empty; only the second Leave lets the waiters in.
            mutex.EnterCriticalSection(); // re-entrant
            var threads = new List<Thread>();
            for (var i = 0; i < 3; i++)
            {
                var n = i;
                // order needs no lock because the mutex admits one thread at a time.
                var t = new Thread(() => { mutex.EnterCriticalSection(); order.Add(n); mutex.LeaveCriticalSection(); });
                t.Start();
                threads.Add(t);
                // Spacing the starts lets each thread queue before the next one arrives, fixing
                // the arrival order 0, 1, 2 that the mutex must keep.
                Thread.Sleep(50); // each waits before the next arrives
            }
            mutex.LeaveCriticalSection();
            Assert.Empty(order);
            mutex.LeaveCriticalSection();
            threads.ForEach(t => t.Join(2000));
            Assert.Equal(new[] { 0, 1, 2 }, order);

            // A waiter that is interrupted gives up its place: the mutex stays usable.
            mutex.EnterCriticalSection();
            var quitter = new Thread(() => { try { mutex.EnterCriticalSection(); } catch (ThreadInterruptedException) { } });
            quitter.Start();
            Thread.Sleep(50);
            quitter.Interrupt();
            Assert.True(quitter.Join(2000));
            mutex.LeaveCriticalSection();
            // Making the thread a background thread means one that never gets the mutex cannot
            // keep the process alive. Join returning true shows the interrupted waiter left no
            // stale place in the queue.
            var next = new Thread(() => { mutex.EnterCriticalSection(); mutex.LeaveCriticalSection(); }) { IsBackground = true };
            next.Start();
            Assert.True(next.Join(2000));

            var jobs = new List<int>();
            // Four signals are expected: one each from jobs 1, 3 and 4, and one from the trigger;
            // job 2 throws before signalling. So the wait also shows that the job executor goes on
            // after a failing job.
            var executed = new CountdownEvent(4);
            var jobExecutor = new SimpleAsyncJobExecutor<int>(j => { if (j == 2) throw new Exception(); lock (jobs) jobs.Add(j); executed.Signal(); }, "jobs");
            var executor = new SimpleAsyncExecutor(() => executed.Signal(), "trigger");
            foreach (var j in new[] { 1, 2, 3, 4 }) jobExecutor.EnqueueAsyncJob(j);
            executor.TriggerExecution();
            Assert.True(executed.Wait(5000));
            Assert.Equal(new[] { 1, 3, 4 }, jobs);
        }
    }
}
