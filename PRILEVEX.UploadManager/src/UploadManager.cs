/*
 * Runs the upload manager as a long-lived process. Main starts a WCF endpoint at the configured
 * socket, then Start launches a fixed set of worker threads plus one Sync worker per company, fed
 * with that company's AD settings. Start keeps restarting any worker whose thread has died until
 * Stop clears IsRunning. Two of the workers are stages of a file pipeline built on
 * UploadProcessBase: UploadFromAgentProcess pulls a file from its source agent into file-server
 * storage, and UploadToPermanentStorageProcess moves it from there into archive storage. Each
 * stage copies the file, compares the result with the stored EncHash, and deletes the source only
 * after that check passes.
 */
using System;
using System.Collections.Generic;
using System.Configuration;
using System.Linq;
using ObdeRen.LoggingAndExceptions;
using ObdeRen.WorkerThread;
using PRILEVEX.AdSync;
using PRILEVEX.AgentClient;
using PRILEVEX.DataLayer;
using PRILEVEX.DataLayer.Schema;
using PRILEVEX.DataLayer.Schema.Types;
using PRILEVEX.FileServer.Client;
using PRILEVEX.FileServer.Server;
using PRILEVEX.Logging;
using PRILEVEX.UploadManager.Config;
using PRILEVEX.UploadManager.Search;
using PRILEVEX.UploadManager.WCF;
using Exception = System.Exception;
using File = PRILEVEX.DataLayer.Schema.File;
using System.ServiceModel;
using ObdeRen.Util;

namespace PRILEVEX.UploadManager
{
    using Agent = PRILEVEX.DataLayer.Schema.Agent;

    public class UploadManager
    {
        /// <summary>
        /// An optional first argument replaces the default in fileServerIpAddress. Main then reads
        /// the serviceSocket app setting, starts the WCF host and runs Start. Start does not return
        /// until Stop is called, so the lines after it run only at shutdown. Any exception thrown
        /// while starting up is logged, and Main then returns.
        /// </summary>
        public static void Main(string[] args)
        {
            try
            {
                MftContext.ForUploadManager.PrepairingToStartUploadManager().Log();

                if (args.Length > 0)
                {
                    fileServerIpAddress = args[0];
                }

                string serviceSocket = ConfigurationManager.AppSettings.Get("serviceSocket");

                MftContext.ForUploadManager.UsingIpForEndPoint(serviceSocket).Log();

                // The WCF host must be started before Start is called, because Start loops until
                // IsRunning is cleared and nothing placed after it would run while the manager is
                // up.
                WcfManager.StartWcfService(serviceSocket);

                new UploadManager().Start();

                // this part is only invoked when manually stoping the windows service
                MftContext.ForUploadManager.ClosedUploadManager().Log();

            }
            catch (Exception exception)
            {
                MftContext.ForUploadManager.GenericContext("Error starting app", exception).Log();
            }
        }

        /// <summary>
        /// forces everyone else to dependen on agent
        /// </summary>
        public static Object CreateFileServerClient(Agent sourceAgent)
        {
            // Every agent type except the one tested here is reached through the file-server
            // contract. The host is the part the pattern captures after "://", up to the next
            // colon or slash. It is put into a fixed http endpoint on port 8001, so any port in
            // the base URL is dropped.
            if (sourceAgent.Type != AgentType.MailArchiva)
            {
                var fileServerClient = new FileServerContractClient("BasicHttpBinding_FileServerContract");
                var baseFileUrl = sourceAgent.Provider.ConfigProvider.GetBaseFileUrl();
                var hostName = RegexHelper.MatchFirst(@"://([^/:]+)", baseFileUrl);
                fileServerClient.Endpoint.Address =
                    new EndpointAddress("http://" + hostName + ":8001/FileServerService/ep1");
                // The result is typed object, so every caller repeats this same agent-type test to
                // cast it back to the right client class.
                return fileServerClient;
            }

            return new AgentServerContractClient(sourceAgent);
        }

        public bool IsRunning { get; set; }

        /// <summary>
        /// Sets IsRunning, registers the crash logger, builds and starts every worker helper, then
        /// supervises them on this thread until Stop clears the flag.
        /// </summary>
        public void Start()
        {
            try
            {
                IsRunning = true;

                // Registered before any worker starts, so an exception left unhandled on any
                // thread, including a worker thread, is logged as fatal.
                AppDomain.CurrentDomain.UnhandledException += UnhandledException;

                workerThreadHelpers = new List<IWorkerThreadHelper> {
                    new WorkerThreadHelper<ChecksumRunnerProcess>(),
                    new WorkerThreadHelper<UploadFromAgentProcess>(),
                    new WorkerThreadHelper<ScannerProcess>(),
                    new WorkerThreadHelper<UploadToPermanentStorageProcess>(),
                    new WorkerThreadHelper<TransferMetaFromExchangeAgent>(),
                    new WorkerThreadHelper<AgentSync>(),
                    new WorkerThreadHelper<CreateLuceneIndexFromDb>(),
                    new WorkerThreadHelper<LicenseUpdater>(),
                    new WorkerThreadHelper<ApplyRetentionPolicy>(),
                };

                // Each company provider gets its own Sync helper, added after the fixed list so it
                // is started and supervised like the others. The lambda parameter gives each
                // closure its own provider, so each Sync works on the data access and AD config of
                // its own company.
                CodataProvider
                    .GetProvidersForAllCompanies()
                    .ForEach(provider => {
                        workerThreadHelpers.Add(new WorkerThreadHelper<Sync>(adSync => {
                            adSync.UnderlyingDataAccessProvider = provider.UnderlyingDataAccessProvider;
                            adSync.Init(provider.ConfigProvider.GetAdConfig().Properties, new ActiveDirectory());
                        }));
                    });

                workerThreadHelpers.ForEach(worker => worker.Start());

                // Polls all helpers once per interval and restarts any whose thread is no longer
                // running. Because this thread stays inside the loop, only a call to Stop from
                // another thread can end it.
                while (IsRunning)
                {
                    workerThreadHelpers.ForEach(worker =>
                    {
                        if (!worker.IsThreadRunning())
                        {
                            MftContext.ForUploadManager.WorkerThreadDiedAttemptingWorkerRestart(worker.Name).Log();
                            worker.Restart();
                        }
                    });

                    System.Threading.Thread.Sleep(Config.Config.ThreadCheckInterval);
                }

                MftContext.ForUploadManager.StoppingAllWorkerThreads().Log();

                // Every worker is signalled first and joined afterwards, so all of them wind down
                // at the same time instead of one after another.
                workerThreadHelpers.ForEach(worker => worker.SendStopSignal());
                workerThreadHelpers.ForEach(worker => worker.StopJoin());
            }
            catch (Exception exception)
            {
                // An exception anywhere in Start, including one thrown by a restart, ends
                // supervision. Start then returns to Main, which logs the close.
                MftContext.ForUploadManager.UnableToRecoverFromFatalErrorAndClosing(exception.Message, exception).Log();
            }
        }

        /// <summary>
        /// The cast of ExceptionObject throws when the object is not an Exception. In that case the
        /// catch logs the same fatal message without an exception attached.
        /// </summary>
        private static void UnhandledException(object sender, UnhandledExceptionEventArgs e)
        {
            try
            {
                MftContext.ForUploadManager.GenericContext("Unhandled exception of type" + e.GetType() + " sender=" + sender +
                    " exceptionObject=" + e.ExceptionObject + " isTerminating=" + e.IsTerminating, (Exception)e.ExceptionObject)
                    .Log(Severity.Fatal);
            }
            catch
            {
                // race condition can happen before logger is initialized
                MftContext.ForUploadManager.GenericContext("Unhandled exception of type" + e.GetType() + " sender=" + sender +
                    " exceptionObject=" + e.ExceptionObject + " isTerminating=" + e.IsTerminating, null)
                    .Log(Severity.Fatal);
            }
        }

        /// <summary>
        /// Only clears the flag. Start notices it after its current sleep, so shutdown can wait up
        /// to one ThreadCheckInterval before the workers are signalled.
        /// </summary>
        public void Stop()
        {
            IsRunning = false;
        }

        private static string fileServerIpAddress = "localhost";
        private List<IWorkerThreadHelper> workerThreadHelpers;
    }

    /// <summary>
    /// First pipeline stage. It passes its in-progress, completed and failed states to StartBase
    /// and names ScannerProcess as the next worker.
    /// </summary>
    class UploadFromAgentProcess : UploadProcessBase
    {
        public override void Start()
        {
            StartBase(ProcessingState.UploadFromAgent, ProcessingState.UploadFromAgentCompleted, ProcessingState.UploadFromAgentFailed);
        }

        /// <summary>
        /// Returns true when the file has been moved into file-server storage and deleted on the
        /// agent, or when the UNC shortcut skips the transfer. It returns false when the file is
        /// missing, the copy is incomplete or interrupted, the checksum differs, the delete is
        /// refused, or anything throws.
        /// </summary>
        protected override bool TryRunJob(File file, ref ProcessingState optionalCustomFileState)
        {
            Agent sourceAgent = null;
            object fileServerClient = null;

            try
            {
                // If there is no FileServer agent, FirstOrDefault yields null and the call that
                // follows throws. The catch below turns that into false.
                var firstStorage = file.GetDataProvider().AgentProvider.GetByType(AgentType.FileServer).FirstOrDefault().GetFirstStorage();
            
                // When the file-server storage is reached by UNC and the source is not the
                // agent-server type, nothing is copied and the job counts as done.
                if (firstStorage.AccessMode == StorageAccessMode.UNC
                && file.FilesTransfer.SourceAgent.Type != AgentType.MailArchiva)
                    return true;
             
                sourceAgent = file.FilesTransfer.SourceAgent;
                fileServerClient = UploadManager.CreateFileServerClient(sourceAgent);

                var storage = file.GetDataProvider().AgentProvider.GetByType(AgentType.FileServer)[0].GetAllStorages()[0];
                var destinationDirectoryPath = storage.BasePath;
                // Received beside its place and moved there once the source is deleted: in Web UI access mode on one
                // machine the storage is the web UI's, the folder the file server reads from.
                var copyPath = destinationDirectoryPath + file.RelativePath + ".part";

                // Checked before opening any stream, so a missing source is logged and reported
                // without creating a .part file.
                bool fileExists = GetFileAvailable(file, sourceAgent, fileServerClient);

                if (!fileExists)
                {
                    MftContext.ForUploadManager.GenericContext("File (guid=" + file.Guid + ") appears to be missing on the agent").Log(Severity.Error);
                    return false;
                }else{
                    // Reads the remote file in blocks through the stream from GetSourceStream and
                    // writes it to the .part path, expecting file.Size bytes.
                    ObdeRen.FileSystem.DirectFileCopy fileCopy =
                        new ObdeRen.FileSystem.DirectFileCopy(
                            GetSourceStream(file, sourceAgent, fileServerClient),
                            copyPath,
                            file.Size);

                    // If the streams cannot be opened, control skips to the final return false.
                    if (fileCopy.TryOpenStreams())
                    {
                        // safety, continue to copy untill shutting down the process
                        while (isRunning && fileCopy.ContinueCopying())
                        { }

                        // Leaving the loop because isRunning went false also counts as a failure,
                        // even if most of the file was copied.
                        if (!fileCopy.IsCopyComplete || !isRunning)
                        {
                            // something went wrong copy could not complete
                            CloseClientConnection(sourceAgent, fileServerClient);
                            return false;
                        }

                        // if checksum from agent stored in db is not the same as new checksum, then it has been corruption somewhere in the transfer chain
                        if (ObdeRen.FileSystem.Checksum.CalculateFileChecksum(copyPath) != file.EncHash)
                        {
                            // something went wrong copy did complete but checksum does not match
                            CloseClientConnection(sourceAgent, fileServerClient);
                            return false;
                        }

                        // After the two early returns, the copy-complete and running tests are
                        // already true here, so TryDeleteFile alone decides. If the agent refuses
                        // the delete, control falls through to return false and the data stays
                        // under the .part name.
                        if(fileCopy.IsCopyComplete && isRunning && TryDeleteFile(file, sourceAgent, fileServerClient))
                        {
                            // File.Move throws an IOException when the target already exists. The
                            // catch below then turns this into false.
                            System.IO.File.Move(copyPath, destinationDirectoryPath + file.RelativePath);
                            CloseClientConnection(sourceAgent, fileServerClient);
                            return true;
                        }
                    }
                }
            }
            catch (Exception e)
            {
                MftContext.ForUploadManager.ErrorUploadingFromAgent(e).Log();
            }
            finally
            {
                try
                {
                    // Errors from this second close are swallowed so they cannot replace the
                    // result already being returned.
                    CloseClientConnection(sourceAgent, fileServerClient);
                }
                catch
                {}
            }
            return false;
        }

        /// <summary>
        /// A null contract means creating the client failed or was never reached, so there is
        /// nothing to close.
        /// </summary>
        private void CloseClientConnection(Agent sourceAgent, object contract)
        {
            if (contract != null)
            {
                if (sourceAgent.Type != AgentType.MailArchiva)
                    ((FileServerContractClient)contract).Close();
                else
                    ((AgentServerContractClient)contract).Close();
            }
        }

        /// <summary>
        /// File-server clients authenticate with GetAuthKey (company alias and FileServer agent
        /// Guid). Agent-server clients use GetAgentAuthKey (shared secret and the agent's Guid).
        /// </summary>
        private bool TryDeleteFile(File file, Agent sourceAgent, object fileServerClient)
        {
            if (sourceAgent.Type != AgentType.MailArchiva)
            {
                return ((FileServerContractClient)fileServerClient).TryDeleteFile(GetAuthKey(file), file.RelativePath);
            }
            return ((AgentServerContractClient)fileServerClient).TryDeleteFile(GetAgentAuthKey(sourceAgent), file.RelativePath);
        }

        /// <summary>
        /// The BlockStream fetches each block on demand through GetFileBlock, using the same key
        /// and path for every call. Positions and counts are cast to int for the remote call.
        /// </summary>
        private System.IO.Stream GetSourceStream(File file, Agent sourceAgent, object fileServerClient)
        {
            if (sourceAgent.Type != AgentType.MailArchiva)
            {
                return new ObdeRen.FileSystem.BlockStream(
                    file.Size,
                    (startPos, count) => ((FileServerContractClient)fileServerClient).GetFileBlock(GetAuthKey(file), file.RelativePath, (int)startPos, (int)count));
            }

            return new ObdeRen.FileSystem.BlockStream(
                    file.Size,
                    (startPos, count) => ((AgentServerContractClient)fileServerClient).GetFileBlock(GetAgentAuthKey(sourceAgent), file.RelativePath, (int)startPos, (int)count));
        }

        private bool GetFileAvailable(File file, Agent sourceAgent, object fileServerClient)
        {
            if (sourceAgent.Type != AgentType.MailArchiva)
                return ((FileServerContractClient)fileServerClient).FileExists(GetAuthKey(file), file.RelativePath);
            else
                return ((AgentServerContractClient)fileServerClient).FileExists(GetAgentAuthKey(sourceAgent), file.RelativePath);
        }

        /// <summary>
        /// Builds the key from an empty first value, the company's in-agent shared secret, and the
        /// agent's Guid.
        /// </summary>
        private AuthKey GetAgentAuthKey(Agent agent)
        {
            var key = agent.GetDataProvider().ConfigProvider.GetByPropertyName(ConfigEntries.InAgentSharedSecretKey).PropertyValue;
            return new AuthKey("", key, agent.Guid);
        }

        protected override List<File> GetAllPendingJobs(DataLayerProvider provider)
        {
            return provider.FileProvider.GetByProcessingState(ProcessingState.UploadFromAgentPending);
        }

        /// <summary>
        /// Files still marked UploadFromAgent are returned together with failed ones, so a transfer
        /// cut off mid-way is handled the same as a failure.
        /// </summary>
        protected override List<File> GetAllFailedJobs(DataLayerProvider provider)
        {
            return provider.FileProvider.GetByAnyProcessingState(ProcessingState.UploadFromAgentFailed, ProcessingState.UploadFromAgent);
        }

        /// <summary>
        /// Throws when there is no FileServer agent, because FirstOrDefault then yields null before
        /// .Guid is read.
        /// </summary>
        protected AuthKey GetAuthKey(File file)
        {
            var agentId = file.GetDataProvider().AgentProvider.GetByType(AgentType.FileServer).FirstOrDefault().Guid;
            // The file server checks Company (the tenant alias) and ServerKey (the System agent's Guid).
            var company = file.GetDataProvider().ConfigProvider.GetByPropertyName(ConfigEntries.CompanyAlias).PropertyValue;
            return new AuthKey(company, agentId, null);
        }

        protected override Type NextWorker
        {
            get { return typeof (ScannerProcess); }
        }
    }

    partial class UploadToPermanentStorageProcess : UploadProcessBase
    {
        /// <summary>
        /// Final pipeline stage. It passes its in-progress, completed and failed states to
        /// StartBase, and NextWorker returns null.
        /// </summary>
        public override void Start()
        {
            StartBase(ProcessingState.UploadToPermanentStorage, ProcessingState.UploadToPermanentStorageCompleted, ProcessingState.UploadToPermanentStorageFailed);
        }

        /// <summary>
        /// Copies the file from file-server storage to the archiver's storage, checks it against
        /// EncHash, deletes the source, and then marks the file and its transfer available. It
        /// returns false on any failure or when the process is stopping.
        /// </summary>
        protected override bool TryRunJob(File file, ref ProcessingState optionalCustomFailFileState)
        {
            try
            {
                // Must run first: MapNetworkDriveIfNeeded and the destination path below both read
                // DestinationStorage, which this call sets and saves.
                SelectPermanentStorageForFile(file);
                MapNetworkDriveIfNeeded(file);

                // Built by plain concatenation, so the file-server BasePath must already end with
                // a separator. The destination path uses Path.Combine instead.
                string sourcePath = file.GetDataProvider().AgentProvider.GetByType(AgentType.FileServer)[0].GetAllStorages()[0].BasePath + file.RelativePath;
                string destinationPath = System.IO.Path.Combine(file.DestinationStorage.BasePath, file.RelativePath);


                // is trying to put it in the same directory
                if (sourcePath.Equals(destinationPath))
                {
                    MarkFileAsAvailable(file);
                    MarkFilesTransferAsAvailableAndSendNotificationIfAllFilesWereProcessed(file);
                    return true;
                }

                ObdeRen.FileSystem.DirectFileCopy oneFileCopier = new ObdeRen.FileSystem.DirectFileCopy(sourcePath, destinationPath);
                                
                // prepair stream
                oneFileCopier.PrepareToCopy();

                // safety, continue to copy untill shutting down the process
                while (oneFileCopier.ContinueCopying() && isRunning)
                { }

                if (!oneFileCopier.IsCopyComplete || !isRunning)
                {
                    return false;
                }

                // if checksum from agent stored in db is not the same as new checksum then it has been corruption somewhere in the transfer chain
                if (ObdeRen.FileSystem.Checksum.CalculateFileChecksum(destinationPath) != file.EncHash)
                {
                    return false;
                }

                // The source is deleted only after the checksum matches. The file is marked
                // available only if that delete succeeds; otherwise both copies remain and the job
                // returns false.
                if (oneFileCopier.IsCopyComplete && isRunning && ObdeRen.FileSystem.FileIO.TryDelete(sourcePath))
                {
                    MarkFileAsAvailable(file);
                    MarkFilesTransferAsAvailableAndSendNotificationIfAllFilesWereProcessed(file);
                    return true; //Done.
                }

            }
            catch (Exception e)
            {
                MftContext.ForUploadManager.GenericContext("failed to UploadToPermanentStorageProcess", e).Log(Severity.Error);
            }
            return false;
        }

        /// <summary>
        /// Reloads first so a state changed elsewhere in the meantime is seen. Only Processing
        /// moves to Available, so calling this on a file that is already available changes nothing.
        /// </summary>
        private void MarkFileAsAvailable(File file)
        {
            file.Reload();
            if (file.AvailabilityState == AvailabilityState.Processing)
            {
                file.AvailabilityState = AvailabilityState.Available;
                file.Update();
            }
        }

        /// <summary>
        /// Always picks the first storage of the first FileArchiver agent, and throws if either
        /// list is empty. The choice is saved before copying begins.
        /// </summary>
        private void SelectPermanentStorageForFile(File file)
        {
            file.DestinationStorageId = file.GetDataProvider().AgentProvider.GetByType(AgentType.FileArchiver)[0].GetAllStorages()[0].Id;
            file.Update();

        }

        /// <summary>
        /// UNC storage needs no mapping. A network share is mapped with the storage's credentials
        /// after trailing slashes and backslashes are trimmed from its path. Any other mode matches
        /// no case and does nothing.
        /// </summary>
        private void MapNetworkDriveIfNeeded(File file)
        {
            switch (file.DestinationStorage.AccessMode)
            {
                case StorageAccessMode.UNC:
                    return;
                case StorageAccessMode.NetworkShare:
                    Storage storage = file.DestinationStorage;
                    NetworkDriveMapper.Map(storage.BasePath.TrimEnd("\\/".ToCharArray()), storage.AuthenticationUser, storage.AuthenticationPassword, storage.AuthenticationDomain);
                    break;
            }
        }

        protected override List<File> GetAllPendingJobs(DataLayerProvider provider)
        {
            return provider.FileProvider.GetByProcessingState(ProcessingState.UploadToPermanentStoragePending);
        }

        protected override List<File> GetAllFailedJobs(DataLayerProvider provider)
        {
            return provider.FileProvider.GetByAnyProcessingState(ProcessingState.UploadToPermanentStorageFailed, ProcessingState.UploadToPermanentStorage);
        }

        protected override Type NextWorker
        {
            get
            {
                return null;
            }
        }
    }
}
