/*
 * Purges stored files whose retention period has run out, at most once in the configured hour of
 * the day. GetAllPendingJobs asks ShouldApplyRetentionPolicy and, when a run is allowed, stamps
 * LastExecuted and returns each file not yet physically deleted. RunJob checks each file against
 * its tenant's policy. An expired file is flagged and deleted from disk, or renamed for a later
 * sweep when deletion fails.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using ObdeRen.LoggingAndExceptions;
using ObdeRen.WorkerThread;
using PRILEVEX.Business;
using PRILEVEX.DataLayer;
using PRILEVEX.DataLayer.Schema;
using PRILEVEX.DataLayer.Schema.Configs;
using PRILEVEX.DataLayer.Schema.Types;
using File = PRILEVEX.DataLayer.Schema.File;

namespace PRILEVEX.UploadManager
{
	/// <summary>
	/// Deletes all files that hasn't been downloaded within the specified amount of time from storage server(s)
	/// </summary>
	public class ApplyRetentionPolicy : ChronJob<File>
	{
		protected override List<File> GetAllPendingJobs(DataLayerProvider provider)
		{
			RetentionPolicy retentionPolicy = provider.ConfigProvider.GetRetentionPolicyConfig().Properties;

			// A future LastExecuted, as after the clock moves back, is reset to now; otherwise the
			// elapsed time below stays negative and no run happens until that time passes.
			if (retentionPolicy.LastExecuted > DateTime.Now)
			{
				retentionPolicy.LastExecuted = DateTime.Now;
				retentionPolicy.Update();
			}

			if (!ShouldApplyRetentionPolicy(retentionPolicy, DateTime.Now))
			{
				return new List<File>();
			}
			
			List<File> getAll = provider.FileProvider.GetAll();
			var files = getAll.Where(f => f.IsPhysicallyDeleted == YesNoByte.No).ToList();
			// LastExecuted is saved before any file is processed, so later polls in the same hour
			// get an empty list.
			retentionPolicy.LastExecuted = DateTime.Now;
			retentionPolicy.Update();
			return files;
		}

		public static bool ShouldApplyRetentionPolicy(RetentionPolicy retentionPolicy, DateTime now)
		{
			if (!retentionPolicy.IsActive)
			{
				Logger.D("Retention: is not active");
				return false;
			}
			
			if (now.Hour != retentionPolicy.DesiredHourOfExecution)
			{
				Logger.D("Retention: " + now.Hour + " is not the right hour");
				return false;
			}

			// Example: desired hour 3, now 03:10, last run a day earlier at 03:02 gives 1448
			// minutes and a run. A second poll at 03:40 sees 30 minutes and returns false.
			TimeSpan sinceLastExecution = now - retentionPolicy.LastExecuted;
			if (sinceLastExecution.TotalMinutes < 60)
			{
				Logger.D("Retention: " + sinceLastExecution.TotalMinutes +
				         " minutes have past since last execution." +
				         "An hour HAS to pass since last execution");
				return false;
			}

			Logger.Log("Retention: ShouldApply=True");
			return true;
		}

		protected override void RunJob(File file)
		{
			try
			{
				Logger.D("Check to see if file " + file.FileName + " needs to be purged.");

				FilesTransfer transfer = file.FilesTransfer;
				// Files of transfers that were never sent (drafts) are not judged.
				if (transfer.AvailabilityState <= AvailabilityState.Normal)
				{
					return;
				}
				DownloadAuthenticationMode downloadMode = transfer.DownloadAuthenticationMode;
				// Each file is judged by the retention policy of its own tenant.
				RetentionPolicy retentionPolicy = file.Provider.ConfigProvider.GetRetentionPolicyConfig().Properties;
				// Example: Years 0, Months 1, Days 15 gives a cutoff one month and fifteen days
				// before now.
				DateTime expirationTime = DateTime.Now
									   .AddYears(-retentionPolicy.Years)
									   .AddMonths(-retentionPolicy.Months)
									   .AddDays(-retentionPolicy.Days);
				
				bool shouldBePurged = FileExpiration.IsExpired(file, downloadMode, expirationTime);
				Logger.D("Retention: should file be purged = " + shouldBePurged);
				if (shouldBePurged)
				{
					Logger.Log("Purging file " + file.FileName);
					// The record is flagged and saved before the disk delete, so it stays marked
					// even if removal from disk fails.
					file.IsPhysicallyDeleted = YesNoByte.Yes;
					file.Update();

					string path = Path.Combine(file.DestinationStorage.BasePath, file.RelativePath);

					DeleteFiles(path);
				}
			}
			catch (Exception exception)
			{
				Logger.Log(string.Format("Could not run ApplyRetentionPolicy Job because: {0}", exception));
				throw;
			}
		}

		private static void DeleteFiles(string path)
		{
			TryToDeleteFile(path);

			string directory = Path.GetDirectoryName(path);
			string[] allfiles = Directory.GetFiles(directory);
			if (allfiles.Length > 0)
			{
				// Also retries leftovers that earlier failed deletions in the same folder renamed
				// with the ToDelete_ prefix.
				List<string> filesToDelete = allfiles.Where(fileName => Path.GetFileName(fileName).StartsWith("ToDelete_")).ToList();
				filesToDelete.ForEach(TryToDeleteFile);
			}
		}

		private static void TryToDeleteFile(string path)
		{
			try
			{
				System.IO.File.Delete(path);
			}
			catch (Exception deleteEx)
			{
				Logger.Log("Could not delete file because: " + deleteEx);
				try
				{
					string directory = Path.GetDirectoryName(path);
					string newFileName = "ToDelete_" + Guid.NewGuid().ToString("N");
					string newFilePath = Path.Combine(directory, newFileName);
					System.IO.File.Move(path, newFilePath);
				}
				catch (Exception renameEx)
				{
					Logger.Log("Could not rename file because: " + renameEx);
				}
			}
		}
	}
}
