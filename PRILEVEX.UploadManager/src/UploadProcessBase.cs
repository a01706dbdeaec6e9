using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using ObdeRen.LoggingAndExceptions;
using ObdeRen.WorkerThread;
using PRILEVEX.DataLayer;
using PRILEVEX.DataLayer.Schema;
using PRILEVEX.DataLayer.Schema.Configs;
using PRILEVEX.DataLayer.Schema.Types;
using PRILEVEX.Logging;
using PRILEVEX.UploadManager.Config;

namespace PRILEVEX.UploadManager
{
	/// <summary>
	///     Base class of job processes
	/// </summary>
	public abstract class UploadProcessBase : StartableStoppable
	{
		/// <summary>
		/// Keyed by worker type so a stage can wake its NextWorker; a worker appears here only
		/// after its Start runs.
		/// </summary>
		public static Dictionary<Type, UploadProcessBase> Instances = new Dictionary<Type, UploadProcessBase>();
		protected bool isRunning = true;
		protected DateTime lastCheck = DateTime.MinValue;
		/// <summary>
		/// Set to now when the worker is created.
		/// </summary>
		protected DateTime lastRetry = DateTime.Now;
		protected string _name;
		protected bool newJobsAreWaiting;

		private readonly List<File> jobList = new List<File>();

		protected abstract Type NextWorker { get; }

		/// <summary>
		///     Gets name of job type
		/// </summary>
		protected string Name
		{
			get
			{
				if (this._name == null)
				{
					this._name = this.GetType().ToString();
					if (this._name.Contains("."))
					{
						this._name = this._name.Substring(this._name.LastIndexOf('.') + 1);
					}
				}

				return this._name;
			}
		}

		/// <summary>
		///     Called by last upload manager process so that the current job waits no longer for the next check interval tick
		/// </summary>
		public void NewJobsAreWaiting()
		{
			// Makes WaitForCheckInterval end early so the next stage skips its idle wait.
			MftContext.ForUploadManager.GenericContext(this.GetType() + " notified for new job").Log();
			this.newJobsAreWaiting = true;
		}

		/// <summary>
		///     List or pending and failed jobs
		/// </summary>
		protected void StartBase(ProcessingState startState, ProcessingState successState, ProcessingState defaultFailState)
		{
			MftContext.ForUploadManager.WorkerStarted(this.Name).Log();
			this.isRunning = true;
			try
			{
				// Registered before any work so earlier stages can reach this instance.
				Instances[this.GetType()] = this;
				// Failed jobs are retried once at startup before the polling loop.
				SafeAction(() => RunFailedJobs(startState, successState, defaultFailState));
				// isRunning is rechecked after each long step so Stop takes effect between steps.
				if (!isRunning)
				{
					return;
				}

				SafeAction(() => RunJobProcessor(startState, successState, defaultFailState));
			}
			catch (Exception ex)
			{
				MftContext.ForUploadManager.ExceptionInWorker(this.Name, ex).Log();
			}

			MftContext.ForUploadManager.WorkerStopped(this.Name).Log();
		}

		/// <summary>
		///     Periodically check for new jobs to run, and run them
		/// </summary>
		private void RunJobProcessor(ProcessingState startState, ProcessingState successState, ProcessingState defaultFailState)
		{
			MftContext.ForUploadManager.StartingToListenForNewJobs(this.Name).Log();
			while (isRunning)
			{
				this.WaitForCheckInterval();

				if (!isRunning)
				{
					break;
				}

				SafeAction(() => RunFailedJobs(startState, successState, defaultFailState));

				if (!isRunning)
				{
					break;
				}

				// Cleared each round so jobs that failed to run are not carried over; they are
				// picked up again by the state queries.
				jobList.Clear();

				SafeAction(
					() =>
						{
							// Pending jobs are gathered from every company provider into one list.
							CodataProvider.GetProvidersForAllCompanies().ForEach(
								companyProvider => jobList.AddRange(GetAllPendingJobs(companyProvider)));
						});

				if (this.jobList.Count > 0)
				{
					MftContext.ForUploadManager.NewJobsFound(this.Name, this.jobList.Count).Log();
				}

				if (!isRunning)
				{
					break;
				}

				SafeAction(() => RunJobs(startState, successState, defaultFailState));
			}
		}

		/// <summary>
		///     Run pending jobs
		/// </summary>
		protected void RunJobs(ProcessingState startState, ProcessingState successState, ProcessingState defaultFailState)
		{
			while (isRunning && jobList.Count > 0)
			{
				File job = jobList[0];
				// Removed before running so a throwing job cannot be picked again in the same
				// round.
				this.jobList.Remove(job);
				this.RunJobWithStateUpdate(job, startState, successState, defaultFailState);
			}
		}

		/// <summary>
		///     Run a single pending job record
		/// </summary>
		private void RunJobWithStateUpdate(File job, ProcessingState startState, ProcessingState successState, ProcessingState defaultFailState)
		{
			// The start state is saved first, so a job interrupted by Stop stays in startState and
			// is found again through GetAllFailedJobs.
			this.PrepareJobForProcessing(job, startState);

			ProcessingState optionalCustomFailFileState = defaultFailState;
			bool result;
			try
			{
				result = this.TryRunJob(job, ref optionalCustomFailFileState);

				// Returning on Stop skips ConcludeJobRunAttempt, so neither the state nor the
				// attempt count is changed.
				if (!isRunning)
				{
					return;
				}
			}
			catch (Exception ex)
			{
				MftContext.ForUploadManager.JobProcessingFailed(this.Name, job.Id, ex.Message, ex).Log();
				// An exception counts as a failed attempt, like returning false.
				result = false;
			}

			this.ConcludeJobRunAttempt(job, optionalCustomFailFileState, result, successState);
		}

		/// <summary>
		///     Prepare and conclude run attempt, triggers next worker
		/// </summary>
		private void ConcludeJobRunAttempt(File job, ProcessingState customFailState, bool runResult, ProcessingState successState)
		{
			if (runResult)
			{
				job.ProcessingState = successState;
				// Success resets the failure counter.
				job.FailedAttempts = 0;
				job.Update();
				MftContext.ForUploadManager.JobProcessingStateChanged(Name, job.Id, job.ProcessingState.ToString()).Log();
				if (NextWorker != null)
				{
					try
					{
						// Throws when the next worker has not started yet; this is logged and the
						// job still counts as succeeded.
						UploadProcessBase.Instances[this.NextWorker].NewJobsAreWaiting();
					}
					catch (Exception ex)
					{
						MftContext.ForUploadManager.GenericContext("Cannot contact next worker (" + NextWorker + ")", ex).Log(Severity.Error);
					}
				}
			}
			else
			{
				job.ProcessingState = customFailState;
				job.FailedAttempts++;
				job.Update();
				MftContext.ForUploadManager.JobProcessingStateChanged(Name, job.Id, job.ProcessingState.ToString()).Log();

				// The notice is sent on every failure once the limit is reached; RunFailedJobs
				// stops retrying from then on.
				if (job.FailedAttempts >= Config.Config.ProcessAttemptsBeforeJobIsAborted)
				{
					MftEmailSender.SendUploadFailureNotice(job, job.Provider.ConfigProvider.GetSmtpConfig());
				}
			}
		}

		/// <summary>
		///     Run a single pending job record
		/// </summary>
		private void RunUnfinishedJobWithStateUpdate(File job, ProcessingState startState, ProcessingState successState, ProcessingState defaultFailState)
		{
			this.PrepareJobForProcessing(job, startState);

			ProcessingState optionalCustomFailFileState = defaultFailState;
			bool result;
			try
			{
				result = this.TryRunFailedJob(job, ref optionalCustomFailFileState);

				if (!isRunning)
				{
					return;
				}
			}
			catch (Exception ex)
			{
				MftContext.ForUploadManager.JobProcessingFailed(this.Name, job.Id, ex.Message, ex).Log();
				result = false;
			}

			this.ConcludeJobRunAttempt(job, optionalCustomFailFileState, result, successState);
		}

		private void PrepareJobForProcessing(File job, ProcessingState startState)
		{
			job.ProcessingState = startState;
			job.Update();
			MftContext.ForUploadManager.JobProcessingStateChanged(Name, job.Id, job.ProcessingState.ToString()).Log();
		}

		/// <summary>
		///     List and run jobs marked as failed
		/// </summary>
		private void RunFailedJobs(ProcessingState startState, ProcessingState successState, ProcessingState defaultFailState)
		{
			var unfinishedJobsList = new List<File>();
			CodataProvider.GetProvidersForAllCompanies().ForEach(
				companyProvider => unfinishedJobsList.AddRange(
					GetAllFailedJobs(companyProvider)
						.Where(
							file =>
							file.FailedAttempts < Config.Config.ProcessAttemptsBeforeJobIsAborted &&
							file.LastAttemptTime.AddSeconds(Config.Config.RetryInterval) < DateTime.Now)));

			while (isRunning && unfinishedJobsList.Count > 0)
			{
				MftContext.ForUploadManager.RunningCleanupOnJobs(Name, unfinishedJobsList.Count).Log();
				File job = unfinishedJobsList[0];
				unfinishedJobsList.Remove(job);
				this.RunUnfinishedJobWithStateUpdate(job, startState, successState, defaultFailState);
			}
		}

		protected virtual bool TryRunFailedJob(File file, ref ProcessingState optionalCustomFailFileState)
		{
			return TryRunJob(file, ref optionalCustomFailFileState);
		}

		/// <summary>
		///     Wait until NextIntervalCheck passes
		/// </summary>
		protected void WaitForCheckInterval()
		{
			// Waits until CheckForNewEntriesInterval ms have passed since the last check, or until
			// woken or stopped, polling every ThreadCheckInterval ms.
			while (this.isRunning && (this.lastCheck.AddMilliseconds(Config.Config.CheckForNewEntriesInterval) > DateTime.Now && !this.newJobsAreWaiting))
			{
				try
				{
					Thread.Sleep(Config.Config.ThreadCheckInterval);
				}
				catch (Exception e)
				{
					Logger.LogError(e.ToString(), e);
					throw e;
				}
			}

			// lastCheck starts at MinValue, so the first wait returns at once.
			this.lastCheck = DateTime.Now;
			this.newJobsAreWaiting = false;
		}

		/// <summary>
		///     Call this for all actions in run method
		/// </summary>
		/// <param name="action">
		///     </param>
		protected void SafeAction(Action action)
		{
			try
			{
				action.Invoke();
			}
			catch (Exception ex)
			{
				// Errors are logged and swallowed so the worker loop keeps running.
				MftContext.ForUploadManager.GenericContext("Unexpected error in UploadManager", ex).Log(Severity.Error);
			}
		}

		/// <summary>
		///     Gets job logic: defines pending and failed jobs
		/// </summary>
		protected abstract List<File> GetAllPendingJobs(DataLayerProvider provider);

		protected abstract List<File> GetAllFailedJobs(DataLayerProvider provider);

		/// <summary>
		///     Runs given job
		/// </summary>
		/// <param name="file">
		///     </param>
		/// Will set final state of the file in case of failed processing.
		/// <returns>
		/// true iff execution was finished successufuly
		/// </returns>
		protected abstract bool TryRunJob(File file, ref ProcessingState optionalCustomFailFileState);

		/// <summary>
		///     Default starting method for a single job process
		/// </summary>
		public abstract void Start();

		/// <summary>
		///     Stops job execution
		/// </summary>
		public void Stop()
		{
			// Only sets the flag; loops finish their current step before exiting.
			this.isRunning = false;
		}

		/// <summary>
		///     Gets value indicating if job has been started
		/// </summary>
		public bool IsStarted
		{
			get
			{
				return this.isRunning;
			}
		}
	}
}
