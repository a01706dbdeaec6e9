/*
 * Removes file transfers that widget agents created but never made ready within a day, deleting
 * their files from disk and then their records. A single static worker thread runs the job:
 * StartAsync starts it, and SendStopSignal or StopJoin stop it. GetAllPendingJobs gathers the
 * expired transfers, and RunJob deletes one transfer at a time.
 */
namespace PRILEVEX.WebUI
{
    using System;
    using System.Collections.Generic;
    using System.Linq;

    using ObdeRen.LoggingAndExceptions;
    using ObdeRen.FileSystem;
    using PRILEVEX.DataLayer.Schema;
    using Types = PRILEVEX.DataLayer.Schema.Types;
    using PRILEVEX.DataLayer;

    using ObdeRen.WorkerThread;

    public class WidgetTransferCleaner : ChronJob<FilesTransfer>
    {
        private const float DaysAfterUnsentWidgetTransfersExpire = 1.0f;

        private static readonly WorkerThreadHelper<WidgetTransferCleaner> cleanerWorker = new WorkerThreadHelper<WidgetTransferCleaner>((Action<WidgetTransferCleaner>)null);

        public static void StartAsync()
        {
            // Any exception from starting is swallowed, so a failed start leaves no cleaner
            // running and reports nothing.
            try
            {
                cleanerWorker.Start();
            }
            catch (Exception)
            {
            }
        }

        public static void StopJoin()
        {
            cleanerWorker.StopJoin();
        }

        public static void SendStopSignal()
        {
            cleanerWorker.SendStopSignal();
        }

        protected override List<FilesTransfer> GetAllPendingJobs(DataLayerProvider provider)
        {
            var allJobs = new List<FilesTransfer>();

            try
            {
                var widgetsAgents = provider.AgentProvider.GetByType(Types.AgentType.Widget);
                foreach (var widgetAgent in widgetsAgents)
                {
                    var widgetFilesTransfers =
                        provider.FilesTransferProvider.GetBySourceAgentIdAndAvailabilityState(widgetAgent.Id, Types.AvailabilityState.NotReady);

                    // Keeps only transfers older than the cutoff: with 1.0 day, one created 25
                    // hours ago is selected and one created 23 hours ago is kept.
                    var unsentFilesTransfers = widgetFilesTransfers.Where(transfer => transfer.CreationDate < DateTime.Now.AddDays(-DaysAfterUnsentWidgetTransfersExpire));

                    allJobs.AddRange(unsentFilesTransfers);
                }
            }
            catch (Exception e)
            {
                Context.ForChronJob.FailedToGetJobs(Name, e).Log();
                // Drops transfers already gathered from earlier agents, so one failed lookup
                // yields an empty list rather than a partial one.
                allJobs.Clear();
            }                

            return allJobs;
        } 
 
        protected override void RunJob(FilesTransfer filesTransfer)
        {
            // The files are reached through the transfer, so they are deleted before the transfer
            // record is removed.
            DeleteAssociatedFiles(filesTransfer);
            filesTransfer.Delete();
        }

        private void DeleteAssociatedFiles(FilesTransfer filesTransfer)
        {
            var storage = filesTransfer.SourceAgent.GetFirstStorage();
            foreach (var file in filesTransfer.GetAllFiles())
            {
                // Only the source agent's first storage is used to resolve each file's relative
                // path.
                string fullPath = System.IO.Path.Combine(storage.BasePath, file.RelativePath);
                FileIO.TryDelete(fullPath);
                file.Delete();
            }
        } 
    }
}
