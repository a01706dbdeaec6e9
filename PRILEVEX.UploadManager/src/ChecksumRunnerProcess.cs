/*
 * Moves files from WaitingForInitialSynchronization through the checksum step of the upload
 * pipeline. StartBase sets each picked file to WaitingForChecksum and calls TryRunJob. On success
 * the file goes to WaitingForSearchText and the UploadFromAgentProcess instance is notified. On
 * failure it goes to WaitingForChecksumRetry and is retried through GetAllFailedJobs.
 */
using System;
using System.Collections.Generic;
using ObdeRen.FileSystem;
using ObdeRen.Util;
using PRILEVEX.DataLayer.Schema.Types;
using PRILEVEX.FileServer.Client;
using PRILEVEX.FileServer.Server;
using PRILEVEX.Search;

namespace PRILEVEX.UploadManager
{
	/// <summary>
	/// Calculates checksum for a file
	/// </summary>
	public class ChecksumRunnerProcess : UploadProcessBase
	{
		public override void Start()
		{
			base.StartBase(ProcessingState.WaitingForChecksum, ProcessingState.WaitingForSearchText, ProcessingState.WaitingForChecksumRetry);
		}

		protected override bool TryRunJob(DataLayer.Schema.File file, ref ProcessingState optionalCustomFailFileState)
		{
			// The job step only marks the file and its transfer as BeingProcessed and reports
			// success.
			this.ChangeAvailabilityToBeingProcessed(file);
			return true;
		}

		private string GetChecksumViaFileServer(DataLayer.Schema.File file)
		{
			var client = (FileServerContractClient)UploadManager.CreateFileServerClient(file.FilesTransfer.SourceAgent);
			
			try
			{
				return null;
			}
			finally
			{
				client.Close();
			}
		}

		private void CalculateChecksumWithDirectAccess(DataLayer.Schema.File file)
		{
			string path = file.GetFullSourcePath();
			file.EncHash = Checksum.CalculateFileChecksum(path);
			file.Update();
		}

		private void ChangeAvailabilityToBeingProcessed(DataLayer.Schema.File file)
		{
			// Only the LocalServer state is switched, so files or transfers in any other state are
			// left as they are and not saved again.
			if (file.AvailabilityState == AvailabilityState.LocalServer)
			{
				file.AvailabilityState = AvailabilityState.BeingProcessed;
				file.Update();
			}

			var transfer = file.FilesTransfer;
			if (transfer.AvailabilityState == AvailabilityState.LocalServer)
			{
				transfer.AvailabilityState = AvailabilityState.BeingProcessed;
				transfer.Update();
			}
		}

		protected override List<DataLayer.Schema.File> GetAllPendingJobs(DataLayer.DataLayerProvider provider)
		{
			return provider.FileProvider.GetByProcessingState(ProcessingState.WaitingForInitialSynchronization);
		}

		protected override List<DataLayer.Schema.File> GetAllFailedJobs(DataLayer.DataLayerProvider provider)
		{
			// WaitingForChecksum is included so files left in the start state by a stopped run are
			// picked up again, subject to the base class attempt limit and retry interval.
			return provider.FileProvider.GetByAnyProcessingState(
				ProcessingState.WaitingForChecksumRetry,
				ProcessingState.WaitingForChecksum
				);
		}

		protected override Type NextWorker
		{
			get { return typeof(UploadFromAgentProcess); }
		}
	}
}
