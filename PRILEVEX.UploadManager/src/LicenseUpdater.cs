/*
 * Recomputes licences from their serials and then refreshes the license config entries while
 * listing pending jobs, returning an empty list so RunJob has nothing to process.
 */
using System.Collections.Generic;
using ObdeRen.WorkerThread;
using PRILEVEX.DataLayer;
using PRILEVEX.DataLayer.Schema;

namespace PRILEVEX.UploadManager
{
	internal class LicenseUpdater : ChronJob<object>
	{
		public LicenseUpdater()
		{
			this.CheckForNewEntriesInterval = 60000;
		}

		protected override List<object> GetAllPendingJobs(DataLayerProvider provider)
		{
			License.RecomputeLicencesBasedOnTheirSerials(provider.UnderlyingDataAccessProvider);
			License.UpdateConfigLicenses(provider.UnderlyingDataAccessProvider);
			return new List<object>();
		}

		protected override void RunJob(object job)
		{
		}
	}
}
