using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Threading;
using ObdeRen.WorkerThread;
using PRILEVEX.DataLayer;
using Xunit;

namespace PRILEVEX.Tests
{
    public class WorkerThreadTests
    {
        public class BlockingWorker : StartableStoppable
        {
            public volatile bool Started;
            public int StartThreadId, InitThreadId;
            volatile bool running;

            public void Start()
            {
                StartThreadId = Thread.CurrentThread.ManagedThreadId;
                running = Started = true;
                while (running) Thread.Sleep(5);
            }

            public void Stop() { running = false; }
            public bool IsStarted { get { return running; } }
        }

        public class Jobs : ChronJob<string>
        {
            public readonly List<string> Ran = new List<string>();

            public Jobs(params string[] jobs)
            {
                jobList.AddRange(jobs);
                isRunning = true;
                CheckForNewEntriesInterval = 60000;
            }

            protected override List<string> GetAllPendingJobs(DataLayerProvider provider) { return new List<string>(); }

            protected override void RunJob(string job)
            {
                Ran.Add(job);
                if (job == "fails") throw new InvalidOperationException(job);
                if (job == "stops") Stop();
            }

            public void Run() { RunJobs(); }
            public void Wait() { LastCheck = DateTime.Now; WaitForCheckInterval(); }
        }

        static void WaitFor(Func<bool> condition)
        {
            var clock = Stopwatch.StartNew();
            while (!condition() && clock.ElapsedMilliseconds < 5000) Thread.Sleep(5);
            Assert.True(condition());
        }

        [Fact]
        public void HelperRunsAnInitialisedWorkerOnItsOwnThreadAndStopsIt()
        {
            var helper = new WorkerThreadHelper<BlockingWorker>(w => w.InitThreadId = Thread.CurrentThread.ManagedThreadId);
            helper.Start();
            var worker = helper.Worker;
            WaitFor(() => worker.Started && helper.IsThreadRunning());
            Assert.Equal(Thread.CurrentThread.ManagedThreadId, worker.InitThreadId);
            Assert.NotEqual(worker.InitThreadId, worker.StartThreadId);

            helper.SendStopSignal();
            helper.StopJoin();
            Assert.False(helper.IsThreadRunning());

            helper.Restart();
            Assert.NotSame(worker, helper.Worker);
            WaitFor(() => helper.IsThreadRunning());
            helper.SendStopSignal();
            helper.StopJoin();
        }

        [Fact]
        public void ChronJobRunsEachJobOnceGoesOnPastAFailureAndHaltsOnStop()
        {
            var jobs = new Jobs("a", "fails", "b", "stops", "c");
            jobs.Run();
            Assert.Equal(new[] { "a", "fails", "b", "stops" }, jobs.Ran);
        }

        [Fact]
        public void NewJobsAreWaitingCutsTheWaitShort()
        {
            var jobs = new Jobs();
            ChronJob<string>.NewJobsAreWaiting();
            var clock = Stopwatch.StartNew();
            jobs.Wait();
            Assert.True(clock.ElapsedMilliseconds < 5000);
        }
    }
}
