/*
 * Moves files from SearchTextExtracted through a scan step to WaitingForUpload, then notifies the
 * UploadToPermanentStorageProcess instance. TryRunJob does no work and reports success. The base
 * class retries files left in WaitingForScanRetry or WaitingForScan.
 */
using System;
using System.Collections.Generic;
using ObdeRen.WorkerThread;
using PRILEVEX.DataLayer.Schema.Types;

namespace PRILEVEX.UploadManager
{
	internal class ScannerProcess : UploadProcessBase
	{
		public override void Start()
		{
			base.StartBase(ProcessingState.WaitingForScan, ProcessingState.WaitingForUpload, ProcessingState.WaitingForScanRetry);
		}

		protected override bool TryRunJob(DataLayer.Schema.File file, ref ProcessingState optionalCustomFileState)
		{
			return true;
		}
	
		protected override List<DataLayer.Schema.File> GetAllPendingJobs(DataLayer.DataLayerProvider provider)
		{
			return provider.FileProvider.GetByProcessingState(ProcessingState.SearchTextExtracted);
		}

		protected override List<DataLayer.Schema.File> GetAllFailedJobs(DataLayer.DataLayerProvider provider)
		{
			return provider.FileProvider.GetByAnyProcessingState(
				ProcessingState.WaitingForScanRetry,
				ProcessingState.WaitingForScan
				);
		}

		protected override Type NextWorker
		{
			get { return typeof(UploadToPermanentStorageProcess); }
		}
	}
}
