/*
 * Runs one worker of type WorkerType on a dedicated thread and controls its lifetime. Start first
 * tears down any live previous thread through CleanupOldThread, then hands off to
 * CreateAndRunWorkerInNewThread. StartSync instead builds and starts the worker on the caller's
 * thread. The worker and thread fields are shared by every method here.
 */
using System;
using System.Linq;
using System.Threading;
using ObdeRen.LoggingAndExceptions;

namespace ObdeRen.WorkerThread {
    public partial class WorkerThreadHelper<WorkerType>: IWorkerThreadHelper where WorkerType: class, StartableStoppable, new() {

        protected Thread workerThread;
        protected WorkerType worker = null;
        protected Action<WorkerType> workerInit;
        protected string _name;


        /// <summary>
        /// JoinTimeout defaults to 5000 ms, which CleanupOldThread splits into two waits of up to
        /// 2500 ms each.
        /// </summary>
        public WorkerThreadHelper(Action<WorkerType> init = null) {
            this.workerInit = init;
            this.JoinTimeout = 5000;
            Context.ForWorkerThread.CreatingWorkerThreadFor(Name).Log();
        }

        public WorkerThreadHelper(int joinTimeout, Action<WorkerType> init = null) {
            this.workerInit = init;
            Context.ForWorkerThread.CreatingWorkerThreadFor(Name).Log();
            this.JoinTimeout = joinTimeout;
        }

        [System.ComponentModel.DefaultValue(5000)]
        public int JoinTimeout {get; set;}

        public WorkerType Worker {
            get { return worker; }
        }


        public string Name {
            get {
                if (_name == null) {
                    // For a WorkerType of ObdeRen.WorkerThread.Foo this keeps only Foo, and the
                    // result is cached after the first call.
                    _name = typeof(WorkerType).ToString();
                    if (_name.Contains(".")) {
                        _name = _name.Substring(_name.LastIndexOf('.') + 1);
                    }
                }

                return _name;
            }
        }
        

        /// <summary>
        /// Start already stops any live thread first, so a restart needs no extra step.
        /// </summary>
        public void Restart() {
            Start();
        }


        /// <summary>
        /// Executes the scheduler synchronously, in the current thread. Used in testing.
        /// </summary>
        public void StartSync() {
            // The worker is kept in the field, so Worker, SendStopSignal and IsThreadRunning see
            // it.
            worker = new WorkerType();
            if (workerInit != null) workerInit(worker);
            // This blocks for as long as the worker's Start runs; ChronJob.Start, for example,
            // loops until its Stop is called.
            worker.Start();
        }

        public void Start() {
            Context.ForWorkerThread.StartingWorker(Name).Log();
            
            // Stop the current thread
            CleanupOldThread();

            this.CreateAndRunWorkerInNewThread();
        }

        public void SendStopSignal() {
            // Only signals the worker and does not wait for the thread, unlike StopJoin. Before
            // any start, worker is null and nothing happens.
            if (worker != null) {
                Context.ForWorkerThread.StoppingWorker(Name).Log();
                worker.Stop();
            }
        }

        public void StopJoin() {
            Context.ForWorkerThread.AttemptingToStopWorker(Name).Log();
            CleanupOldThread();
        }

        private ThreadState threadState;
        /// <summary>
        /// True for a state of exactly Running, or exactly WaitSleepJoin while the worker still
        /// reports IsStarted, as when it sleeps between polls.
        /// </summary>
        public bool IsThreadRunning() {
            if (workerThread != null) {
                threadState = workerThread.ThreadState;
                bool status = (threadState == ThreadState.Running ||
                    (threadState == ThreadState.WaitSleepJoin && worker.IsStarted));
                return status;
            }
            return false;
        }

        #region Private Methods

        /// <summary>
        /// Asks the worker to stop and waits up to half of JoinTimeout.
        /// If the thread is still busy, it is aborted and waited for again.
        /// </summary>
        protected void CleanupOldThread() {
            if (IsWorkerThreadStillDoingSomething()) {
                // Order the thread to stop what it's doing
                if (worker != null) {
                    worker.Stop();
                    // With JoinTimeout 5000, this waits up to 2500 ms for the worker's loop to
                    // notice Stop and return.
                    workerThread.Join(JoinTimeout / 2);
                }

                if (IsWorkerThreadStillDoingSomething()) {
                    // Worker might be in a tight loop, forcibly abort it.
                    Context.ForWorkerThread.AbortingWorker(Name).Log();
                    // Reached only if the cooperative stop did not end the thread in time.
                    workerThread.Abort();
                    workerThread.Join(JoinTimeout / 2);
                }
                
                // If the thread survives both waits, its state is logged and it is left as is;
                // Start still goes on to create a new thread.
                if (IsWorkerThreadStillDoingSomething()) {
                    // It's dead, Jim
                    Context.ForWorkerThread.AbortingWorkerFailed(Name, workerThread.ThreadState).Log();
                }
            }
        }

        /// <summary>
        /// An unstarted, stopped or aborted thread, or none at all, counts as idle, so cleanup
        /// skips it.
        /// </summary>
        private bool IsWorkerThreadStillDoingSomething() {
            return (workerThread != null && 
                    workerThread.ThreadState != ThreadState.Unstarted && 
                    workerThread.ThreadState != ThreadState.Stopped && 
                    workerThread.ThreadState != ThreadState.Aborted);
        }
        #endregion
    }
}
