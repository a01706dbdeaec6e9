using System;
using System.Collections.Generic;
using System.Linq;
using PRILEVEX.Logging;
using System.Threading;
using PRILEVEX.DataLayer;
using ObdeRen.LoggingAndExceptions;

namespace ObdeRen.WorkerThread {
    /// <summary>
    /// Every x minutes, this class checks the database for non-completed jobs, executes
    /// them one at a time, and sleeps.
    /// </summary>
    public abstract class ChronJob<Job>: StartableStoppable {

        protected int CheckForNewEntriesInterval = 10000; // every 10 seconds (60000 = every minute)
        protected int ThreadCheckInterval = 10; // every 10 mS

        protected string _name;
        protected bool isRunning;
        /// <summary>
        /// Static, so each closed ChronJob type shares one flag, and every running instance of that
        /// type wakes together and the first to check clears it.
        /// </summary>
        protected static bool newJobsAreWaiting;
        private DateTime lastCheck = DateTime.MinValue;

        protected List<Job> jobList = new List<Job>();


        protected abstract List<Job> GetAllPendingJobs(DataLayerProvider provider);

        protected abstract void RunJob(Job job);

        public ChronJob() {
        }

        protected DateTime LastCheck {
            get {
                // A clock moved backwards would leave lastCheck in the future and stall the wait
                // loop, so it is pulled back to now.
                if (lastCheck > DateTime.Now) {
                    lastCheck = DateTime.Now;
                }
                return lastCheck;
            }
            set { lastCheck = value; }
        }


        public string Name {
            get {
                if (_name == null) {
                    // Keeps only the text after the last dot, e.g. a type named A.B.MyJob gives
                    // MyJob.
                    _name = GetType().ToString();
                    if (_name.Contains(".")) {
                        _name = _name.Substring(_name.LastIndexOf('.') + 1);
                    }
                }

                return _name;
            }
        }


        #region implement ThreadJob

        /// <summary>
        /// Blocks the calling thread until Stop is called or an unhandled error occurs.
        /// </summary>
        public void Start() {
            isRunning = true;
            RunChron();
        }

        public void Stop() {
            isRunning = false;
        }


        public bool IsStarted {
            get { return isRunning; }
        }

        #endregion


        public void RunChron() {
            try {
                Context.ForChronJob.StartingToListenForNewJobs(Name).Log();

                while (this.isRunning) {
                    WaitForCheckInterval();

                    if (isRunning) {
                        if (jobList != null) {
                            // The list is rebuilt on every pass, so jobs left over from a stopped
                            // pass are dropped and fetched again.
                            jobList.Clear();
                        }
                        
                        // An exception from any company's query is logged and this pass goes on
                        // with the jobs already fetched; the next pass queries again.
                        try {
                            var companies = CodataProvider.GetProvidersForAllCompanies();
                            companies.ForEach(delegate(DataLayerProvider companyProvider) {
                                jobList.AddRange(GetAllPendingJobs(companyProvider));
                            });
                        } catch (Exception ex) {
                            MftContext.UnexpectedErrorIn("WorkerThread.ChronJob<>", ex).Log(Severity.Error);
                        }

                        if (jobList != null && jobList.Count > 0) {
                            Context.ForChronJob.NewJobsFound(Name, jobList.Count).Log();
                        }
                    }

                    if (isRunning) {
                        Logger.D("Running jobs for " + Name);
                        // run any new entries
                        this.RunJobs();
                    }
                }
            }
            catch (Exception ex) {
                MftContext.UnexpectedErrorIn("WorkerThread.ChronJob<>", ex).Log(Severity.Fatal);
            }
        }

        protected void RunJobs() {
            // Checks isRunning before each job so Stop takes effect between jobs; the job already
            // running is not interrupted.
            while(this.isRunning && jobList != null && jobList.Count > 0) {
                Job job = jobList[0];
                // Removed before running so a job that throws is not retried within this pass.
                jobList.Remove(job);
                
                try {
                    Logger.D("I'm ready to run the job ... " + job);
                    this.RunJob(job);
                    Logger.D("Done.");
                } catch (Exception ex) {
                    Logger.Log("Could not execute job because: " + ex, null, false, Severity.Error);
                    Context.ForChronJob.FailedToRunJob(ex).Log();
                }
            }
        }

        protected virtual void WaitForCheckInterval() {
            // Wakes when CheckForNewEntriesInterval ms have passed since LastCheck, when Stop
            // clears isRunning, or when NewJobsAreWaiting is called; with the defaults it polls
            // every 10 ms for up to 10 s.
            while(this.isRunning && LastCheck.AddMilliseconds(CheckForNewEntriesInterval) > DateTime.Now && !newJobsAreWaiting) {
                Thread.Sleep(ThreadCheckInterval);
            }
            LastCheck = DateTime.Now;
            // Cleared after waking so a single signal triggers only one early check.
            newJobsAreWaiting = false;
        }
        
        /// <summary>
        /// This method will cause the chron job checker thread to skip the 
        /// sleeping intervall and search immediately again.
        /// </summary>
        public static void NewJobsAreWaiting() {
            newJobsAreWaiting = true;
        }
    }


    /// <summary>
    /// This is intended to be the method to extend to use the ChronJob base above.
    /// It will check the hour of the day rather than the interval, so the extended
    /// class should implement GetHourInTheDayToRunAt based upon appsettings or something.
    /// </summary>
    public abstract class DailyJob<Job>: ChronJob<Job> {

        protected abstract int GetHourInTheDayToRunAt(DataLayerProvider provider);

        protected override void WaitForCheckInterval() {
            // The hour is read from the first company's provider only; First throws if no company
            // providers exist.
            int hour = GetHourInTheDayToRunAt(CodataProvider.GetProvidersForAllCompanies().First());
            // Runs once per calendar day, in the first poll that falls inside the configured hour;
            // LastCheck starting at MinValue lets the first run happen on the first matching hour.
            while(this.isRunning && !newJobsAreWaiting && (LastCheck.Date == DateTime.Now.Date || hour != DateTime.Now.Hour)) {
                Thread.Sleep(ThreadCheckInterval);
            }
            LastCheck = DateTime.Now;
            newJobsAreWaiting = false;
        }
    }
}
