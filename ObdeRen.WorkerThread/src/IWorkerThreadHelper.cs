/*
 * Contracts for a helper that runs a worker on its own thread, and for the start, stop and query
 * surface each such worker offers.
 */
using ObdeRen.LoggingAndExceptions;

namespace ObdeRen.WorkerThread {
    public interface IWorkerThreadHelper {
        int JoinTimeout { get; set; }
        void Start();
        void StartSync();
        void StopJoin();
        void Restart();
        bool IsThreadRunning();
        void SendStopSignal();
        string Name { get; }
    }


    public interface StartableStoppable {
        void Start();
        void Stop();
        bool IsStarted { get; }

    }
}
