/*
 * Pulls file transfer packages from Exchange agents and turns each message into database records
 * for a transfer, its recipients, its files and one download per file and recipient.
 * GetAllPendingJobs selects the eligible agents, and RunJob handles one agent by fetching a
 * package through the agent client and passing it to TryProcess. TryProcess runs ProcessOneMessage
 * for each message and stops at the first failure, leaving the package on the agent. When every
 * message succeeds, RunJob deletes the transfers on the agent, signals the checksum process and
 * sets an active agent to idle. ProcessOneMessage first removes any records stored under the same
 * message Guid, so a package delivered again after a partial failure does not leave duplicates.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using ObdeRen.LoggingAndExceptions;
using ObdeRen.Util;
using ObdeRen.WorkerThread;
using PRILEVEX.AgentClient;
using PRILEVEX.AgentCommunication.Schema;
using PRILEVEX.AgentCommunication.WCF;
using PRILEVEX.DataLayer;
using PRILEVEX.DataLayer.Schema;
using PRILEVEX.DataLayer.Schema.Configs;
using PRILEVEX.DataLayer.Schema.Types;
using PRILEVEX.Logging;

namespace PRILEVEX.UploadManager
{
    using Agent = PRILEVEX.DataLayer.Schema.Agent;
    using User = PRILEVEX.DataLayer.Schema.User;

    class TransferMetaFromExchangeAgent : ChronJob<Agent>
    {
        /// <summary>
        /// Keeps only Exchange agents whose state allows transferring and whose last communication
        /// succeeded.
        /// </summary>
        protected override List<Agent> GetAllPendingJobs(DataLayerProvider provider)
        {
            // get only the agents that want files
            return provider.AgentProvider.GetByType(AgentType.ExchangeAgent)
                .Where(agent => agent.AgentState.IsTransferringEnabled() && agent.CommunicationState == CommunicationState.Success)
                .ToList();
        }

        protected override void RunJob(Agent job)
        {
            try
            {
                // hit some webservice to get job

                var con = new global::PRILEVEX.AgentClient.AgentServerContractClient(job);
                global::PRILEVEX.AgentCommunication.WCF.FilesTransferPackage filesTransferPackage = con.GetNewTransferData();

                // A null package becomes an exception that the catch below logs, so the agent's
                // state is left unchanged.
                if (filesTransferPackage == null)
                {
                    throw MftContext.ForUploadManager.ExchangeAgentReturnedNullPackage(null)
                        .ToUploadManagerException();
                }

                bool shouldUpdateStateToIdle = true;

                // An empty package skips processing and the delete call on the agent, but an
                // active agent is still set to idle.
                if (filesTransferPackage.Messages.Count > 0)
                {
                    if (this.TryProcess(filesTransferPackage, job))
                    {
                        // Transfers are removed from the agent only after every message in the
                        // package was stored. On failure they stay there and are fetched again in
                        // a later run.
                        con.DeleteTransfers(filesTransferPackage.Messages.Select(message => message.Guid).ToArray());

                        // Signals the ChecksumRunnerProcess instance registered in
                        // UploadProcessBase.Instances that newly queued files are waiting.
                        UploadProcessBase.Instances[typeof (global::PRILEVEX.UploadManager.ChecksumRunnerProcess)]
                            .NewJobsAreWaiting();
                    }
                    else
                    {
                        // A failed package leaves the agent in its current state.
                        shouldUpdateStateToIdle = false;
                    }
                }

                if(shouldUpdateStateToIdle && job.AgentState == AgentState.Active)
                {
                    job.Reload();
                    job.AgentState = AgentState.Idle;
                    job.Update();
                }                        
            }            
            catch (Exception ex)
            {
                // Errors from any step above are logged here and not rethrown.
                MftContext.ForUploadManager.FailedToLoadExchangeAgentJobs(ex).Log();
            }
        }

        private bool TryProcess(FilesTransferPackage filesTransferPackage, Agent agent)
        {           
            try
            {
                DataLayerProvider provider = agent.GetDataProvider();
                string domain = provider.ConfigProvider.GetBaseFileUrl();
                // Files go to the first storage of the first storage agent. An empty storage agent
                // list throws here, and the method returns false before any message is handled.
                Storage destStorage = provider.AgentProvider.GetByType(AgentType.StorageAgent)[0].GetFirstStorage();

                foreach (MessageData message in filesTransferPackage.Messages)
                {
                    // Messages are handled in order, and the first exception ends the loop.
                    // Messages stored before it stay in the database until the package is
                    // delivered again and the replace-by-Guid step removes them.
                    ProcessOneMessage(agent, provider, filesTransferPackage, message, domain, destStorage);
                }
                return true;
            }
            catch (Exception ex)
            {
                MftContext.ForUploadManager.FailedToProcessFtPackageFromAgent(ex).Log();
            }
            return false;
        }

        private void ProcessOneMessage(Agent agent, DataLayerProvider provider, FilesTransferPackage filesTransferPackage, MessageData message, String domain, Storage destStorage)
        {
            // needs to be initialized before the try block that follows
            FilesTransfer filesTransfer = null;
            try
            {                
                // Deletes any transfer already stored under this message Guid, together with its
                // files, downloads and recipients, so the message is stored fresh.
                provider
                    .FilesTransferProvider.GetByGuid(message.Guid)
                    .ForEach(DeleteTransferAndRelatedRecords);

                // Creates and inserts the transfer and its recipients first, because the file,
                // download and expiration steps below all read them back from the transfer.
                filesTransfer = CreateFilesTransferWithRecipients(provider, message, agent, domain);

                this.CreateFilesFromAttachments(provider, message, filesTransfer, filesTransferPackage, destStorage);

                List<File> fileList = filesTransfer.GetAllFiles();
                // One download row is made for each file and recipient pair, so 2 files and 3
                // recipients give 6 rows.
                CreateDownloadRecords(provider, fileList, filesTransfer.GetAllRecipients());

                // Replaces the 30-day default expiration set in CreateFilesFromAttachments. The
                // new values are held in memory and saved by the file Update calls in
                // QueueForProcessingTransferAndFiles, so this step has to come before that one.
                SetExpirationSettingsForFiles(filesTransfer, fileList);

                this.QueueForProcessingTransferAndFiles(filesTransfer, fileList);
            }
            catch (Exception ex)
            {
                UploadManagerException ue = MftContext.ForUploadManager.FailedToProcessFtPackageFromAgent(ex)
                                            .ToUploadManagerException(logOverride: true);

                // Removes whatever was created for this message before rethrowing. If the failure
                // came before the transfer existed, filesTransfer is null and nothing is removed.
                this.CleanupFailedMessage(filesTransfer);

                throw ue;
            }
        }

        /// <summary>
        /// Cleanup errors are logged and swallowed, so the caller sees the original processing
        /// exception.
        /// </summary>
        private void CleanupFailedMessage(FilesTransfer filesTransfer)
        {
            try
            {
                if (filesTransfer != null)
                {
                    this.DeleteTransferAndRelatedRecords(filesTransfer);
                }
            }
            catch (Exception ex)
            {
                MftContext.ForUploadManager.PackageCleanupFailed(ex).Log();
            }
        }

        /// <summary>
        /// Removes rows that refer to others before the rows they refer to: each file's downloads,
        /// then the file, then the recipients, then the transfer.
        /// </summary>
        private void DeleteTransferAndRelatedRecords(FilesTransfer filesTransfer)
        {
            filesTransfer.GetAllFiles().ForEach(file =>
            {
                file.GetAllDownloads().ForEach(download => download.Delete());
                file.Delete();
            });
            filesTransfer.GetAllRecipients().ForEach(recipient => recipient.Delete());

            filesTransfer.Delete();
        }

        private void CreateFilesFromAttachments(DataLayerProvider provider, MessageData message, FilesTransfer filesTransfer, FilesTransferPackage filesTransferPackage, Storage destStorage)
        {
            // The package carries the files of all its messages. A file belongs to this message
            // when its Fk equals the message Guid.
            var fileList = from file in filesTransferPackage.Files
                where file.Fk.Equals(message.Guid)
                select file;

            foreach (FileMetaData file in fileList)
            {
                // Files start as Queued with an expiration 30 days after their creation date.
                // ProcessOneMessage later replaces these values.
                var newFile = provider.FileProvider.Create(filesTransfer.Id,
                                                  file.CreationDate,
                                                  file.FileName,
                                                  file.Guid,
                                                  file.FileSize,
                                                  file.CreationDate.AddDays(30),
                                                  ProcessingState.Queued,
                                                  AvailabilityState.Queued,
                                                  0,
                                                  destStorage.Id,
                                                  file.FileContentGuid,
                                                  message.MaxDownloadsPerRecipient,
                                                  file.Hash,
                                                  file.EncHash);
                newFile.Insert(false);
            }            
        }

        private void QueueForProcessingTransferAndFiles(FilesTransfer filesTransfer, List<File> fileList)
        {
            // The transfer is marked LocalServer, or Partial when the message had no files. Every
            // file becomes Pending and LocalServer.
            filesTransfer.AvailabilityState = AvailabilityState.LocalServer;

            fileList.ForEach(file =>
            {
                file.ProcessingState = ProcessingState.Pending;
                file.AvailabilityState = AvailabilityState.LocalServer;
                file.Update();
            });

            // if we didn't find any files, then the transfer should be partial
            if (fileList.Count == 0)
            {
                filesTransfer.AvailabilityState = AvailabilityState.Partial;
            }
            filesTransfer.Update();
        }

        private FilesTransfer CreateFilesTransferWithRecipients(DataLayerProvider provider, MessageData message, Agent agent, String domain)
        {
            // Longer text is cut to these lengths: a 4500-character body keeps its first 4000
            // characters and the log records 4500, and subjects are cut at 250 the same way.
            const int bodyMaxLength = 4000;
            const int subjectMaxLength = 250;

            string body = message.Body;
            if (body.Length > bodyMaxLength)
            {
                MftContext.GenericContext(
                        "Message data body len is too long and will be truncated (" + body.Length + ")", null).Log();
                body = body.Substring(0, bodyMaxLength);
            }

            string subject = message.Subject;
            if (subject.Length > subjectMaxLength)
            {
                MftContext.GenericContext(
                        "Message data subject len is too long and will be truncated (" + subject.Length + ")", null).Log();
                subject = subject.Substring(0, subjectMaxLength);
            }

            // strangeness, if we don't do the tolist, we only insert one recepiet perm transfer.  no idea why
            FilesTransfer filesTransfer =
                provider.FilesTransferProvider.Create(subject, 
                    body,
                    agent.Id, 
                    0L, 
                    message.Recipient.Count, 
                    message.AuthenticationMode,
                    message.IsSuccessNotificationEnabled.ToYesNoByte(), 
                    message.IsFailNotificationEnabled.ToYesNoByte(), 
                    message.DownloadNotificationMode,
                    message.CreationDate, 
                    AvailabilityState.Queued, 
                    message.Recipient.Aggregate((accumulator, item) => accumulator + " ," + item),
                    message.ExpirationDays, 
                    message.MaxDownloadsPerRecipient, 
                    message.Guid,
                    String.Empty,
                    1
                );

            // The Create call above joins the recipients with " ," between items, so a and b give
            // "a ,b". Aggregate throws on an empty recipient list, and ProcessOneMessage then has
            // no transfer to clean up. The sender is set before Insert so that SenderEmailId is
            // saved with the row.
            this.SetSenderEmail(filesTransfer, message.Sender);

            filesTransfer.Insert(false);

            // insert the recipients
            message.Recipient.ToList().ForEach(recipientEmail => AddRecipientToTransfer(filesTransfer, recipientEmail, message.AuthenticationMode, domain));
            return filesTransfer;
        }

        /// <summary>
        /// With authentication required, the per-file limit is DraftMaxDownloads, for example 5.
        /// Otherwise it is multiplied by NumberOfRecipients, so 3 recipients give 15. Each file
        /// also takes the transfer's creation date and expires DraftExpirationDays after it.
        /// </summary>
        public static void SetExpirationSettingsForFiles(FilesTransfer currentTransfer, List<File> fileList)
        {
            int downloadLimit;
            if (currentTransfer.DownloadAuthenticationMode.RequiresAuthentication())
            {
                downloadLimit = currentTransfer.DraftMaxDownloads;
            }
            else
            {
                downloadLimit = currentTransfer.NumberOfRecipients * currentTransfer.DraftMaxDownloads;
            }
            fileList.ForEach(file =>
                                 {
                                     file.DateCreated = currentTransfer.CreationDate;
                                     file.ExpirationDate = file.DateCreated.AddDays(currentTransfer.DraftExpirationDays);
                                     file.MaxDownloads = downloadLimit;
                                 });
        }

        /// <summary>
        /// Each download row links one file Id to one recipient's email Id and starts as Partial.
        /// </summary>
        public static void CreateDownloadRecords(DataLayerProvider provider, List<File> fileList, List<Recipient> recipientList)
        {
            fileList.ForEach(file =>
                                {
                                    recipientList.ForEach(recipient =>
                                                                  {
                                                                      Download download = provider.DownloadProvider.Create(file.Id, 0, recipient.RecipientEmailId, AvailabilityState.Partial);
                                                                      download.Insert(false);
                                                                  });
                                });
        }

        /// <summary>
        /// An invitation is sent only for advanced authentication, and only when no user has this
        /// address as default email or that user's type is at most RegisteringUnverified.
        /// </summary>
        private static void AddRecipientToTransfer(FilesTransfer currentTransfer, String recipientEmail, DownloadAuthenticationMode downloadAuthenticationMode, string domain)
        {
            bool automatedInvitation = true;
            DataLayerProvider provider = currentTransfer.GetDataProvider();

            //Create or get email
            Email email = GetOrCreateRecipientEmail(provider, recipientEmail);

            // get the associated user
            var users = provider.UserProvider.GetByDefaultEmailId(email.Id);
            var user = users.Count > 0 ? users[0] : null;

            //Handle authentication modes
            if (downloadAuthenticationMode.IsAdvancedAuthentication())
            {
                if (automatedInvitation)
                {
                    // send invite?
                    if (user == null || user.Type.IsAtMost(UserType.RegisteringUnverified))
                    {
                        SendInvitation(provider, currentTransfer.SenderEmail.User, email, domain, null);
                    }
                }
            }

            //Create and add recipient
            provider.RecipientProvider.Create(currentTransfer.Id, provider.EmailProvider.GetByEmailAddress(recipientEmail.ToLower())[0].Id).Insert(false);
        }

        private static void SendInvitation(DataLayerProvider provider, User sender, Email recipEmail, string domain, string message)
        {
            Logger.D("Sending invitation");

            string invCode;
            string baseUrl;
            string invitationUrl;

            // The "N" format gives 32 hex digits without hyphens, which become the last path
            // segment of the invitation URL.
            invCode = (Guid.NewGuid()).ToString("N");

            baseUrl = provider.ConfigProvider.GetByPropertyName(ConfigEntries.BaseUrl).PropertyValue;
            invitationUrl = baseUrl + "/Account/Create/" + invCode;

            Logger.D("BaseUrl = " + baseUrl);
            // The logged URL shows a placeholder so the invitation code itself stays out of the
            // log.
            Logger.D("Final invitation URL = " + baseUrl + "/Account/Create/<code>");

            // The invitation record holding the code is stored before the email containing the
            // link is sent.
            provider.UserProvider.CreateAndInsertInvitation(
                    recipEmail, 
                    sender, 
                    invCode,
                    UserType.RegisteringUnverified | UserType.Automated, 
                    "", 
                    "", 
                    "", 
                    ""
            ).Insert(false);         
            
            // Send invitation with key
            MftEmailSender.SendAutomatedInvitation(
                sender, 
                recipEmail.User, 
                invitationUrl,
                message, 
                provider.ConfigProvider.GetSmtpConfig()
            );
        }

        private static Email GetOrCreateRecipientEmail(DataLayerProvider provider, String recipientEmail)
        {
            var emails = provider.EmailProvider.GetByEmailAddress(recipientEmail.ToLower());
            Email email = null;
            if (emails.Count == 0)
            {
                email = provider.EmailProvider.Create(recipientEmail.ToLower(), null, EntityType.User, -1);
                email.Insert(false);
            }
            else
            {
                email = emails[0];
            }
            return email;
        }

        /// <summary>
        /// The sender address is matched exactly as given, without lowercasing, and a new Email row
        /// is inserted when none matches. Only SenderEmailId is set here, and the transfer itself
        /// is saved by the caller.
        /// </summary>
        private void SetSenderEmail(FilesTransfer currentTransfer, String senderEmailAddress)
        {
            var provider = currentTransfer.GetDataProvider();
            var emails = provider.EmailProvider.GetByEmailAddress(senderEmailAddress);
            
            if(emails.Count > 0) 
            {                
                var senderEmail = emails[0];
                currentTransfer.SenderEmailId = senderEmail.Id;
            } 
            else 
            {
                var senderEmail = provider.EmailProvider
                                          .Create(senderEmailAddress, string.Empty, EntityType.User, -1);
                senderEmail.Insert(false);
                currentTransfer.SenderEmailId = senderEmail.Id;
            }
        }
    }
}
