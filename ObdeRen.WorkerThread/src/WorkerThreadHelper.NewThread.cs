using System.Threading;
using ObdeRen.LoggingAndExceptions;

namespace ObdeRen.WorkerThread {
    public partial class WorkerThreadHelper<WorkerType> {

        /// <summary>
        /// A new worker per start, initialised by workerInit, runs worker.Start on its own thread.
        /// The thread is not made a background thread: IsThreadRunning compares ThreadState exactly.
        /// </summary>
        protected void CreateAndRunWorkerInNewThread() {
            worker = new WorkerType();
            if (workerInit != null) {
                workerInit(worker);
            }

            workerThread = new Thread(worker.Start) { Name = Name };
            Context.ForWorkerThread.StartingWorkerInNewThread(Name).Log();
            workerThread.Start();
        }
    }
}
