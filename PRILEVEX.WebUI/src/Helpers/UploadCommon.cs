/*
 * Turns a finished upload into a sent transfer and manages the uploaded files on disk.
 * SavePhysicalFileAndAddItToTransfer buffers a posted file, records its checksum, writes an
 * encrypted copy under a storage base path and inserts a file row.
 * DeletePhysicalFileAndRemoveFromDb removes one such file by its guid. SendTransfer copies the
 * upload's settings onto the transfer and registers every cleaned recipient, sending invitations
 * in advanced authentication mode. It then creates download records, applies expiry and download
 * limits, resets file states and mails the recipients, in an order that matters because later
 * steps read the recipient count and creation date set first.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;
using System.Web;
using ObdeRen.LoggingAndExceptions;
using ObdeRen.Util;
using PRILEVEX.DataLayer;
using PRILEVEX.DataLayer.Schema;
using PRILEVEX.DataLayer.Schema.Types;
using PRILEVEX.Logging;
using PRILEVEX.WebUI.Models;
using Microsoft.Samples.GZipEncoder;
using ObdeRen.FileSystem;
using File = PRILEVEX.DataLayer.Schema.File;

namespace PRILEVEX.WebUI.Helpers
{
    public class UploadCommon
    {
        private static UploadCommon uploadCommon;
        /// <summary>
        /// Lazily creates the shared instance on first read; SetMockedInstance replaces whatever
        /// Instance returns from then on.
        /// </summary>
        public static UploadCommon Instance
        {
            get { return uploadCommon ?? (uploadCommon = new UploadCommon()); }
        }

        public static void SetMockedInstance(UploadCommon uploadCommon)
        {
            UploadCommon.uploadCommon = uploadCommon;
        }

        private UploadCommon()
        {
        }

        /// <summary>
        /// Inserts one download record for every pair of file and recipient, so 3 files and 2
        /// recipients give 6 records; an empty list on either side inserts nothing.
        /// </summary>
        public static void CreateDownloadRecords(DataLayerProvider provider, List<File> fileList,
                                          List<Recipient> recipientList)
        {

            fileList.ForEach(delegate(File file)
                                 {
                                     recipientList.ForEach(
                                         delegate(Recipient recipient)
                                             {
                                                 provider.DownloadProvider.Create(file.Id, 0,
                                                                                  recipient.RecipientEmailId,
                                                                                  AvailabilityState.Present)
                                                     .Insert(false);
                                             });
                                 });

        }

        public static void SetExpirationSettingsForFiles(FilesTransfer currentTransfer, List<File> fileList)
        {
            int downloadLimit;
            // With authentication each file's limit is DraftMaxDownloads; without it the limit is
            // multiplied by the recipient count, so 4 recipients and a draft maximum of 5 give 20.
            if (currentTransfer.DownloadAuthenticationMode.RequiresAuthentication())
            {
                downloadLimit = currentTransfer.DraftMaxDownloads;
            }
            else
            {
                downloadLimit = currentTransfer.NumberOfRecipients*currentTransfer.DraftMaxDownloads;
            }

            fileList.ForEach(
                delegate(File file)
                    {
                        file.DateCreated = currentTransfer.CreationDate;
                        // Expiry counts from the transfer's CreationDate, so that date must
                        // already be set when this runs.
                        file.ExpirationDate = file.DateCreated.AddDays(currentTransfer.DraftExpirationDays);
                        file.MaxDownloads = downloadLimit;
                    });
        }

        /// <summary>
        /// Returns false when at least one invitation email failed to send; later recipients are
        /// still added and the transfer is still mailed.
        /// </summary>
        public static bool SendTransfer(UploadBase upload, FilesTransfer currentTransfer, DataLayerProvider provider, string niceDomain, string company, bool sendInvitationsIfNeeded, User currentUser)
        {
            var cleanRecipientList = upload.GetCleanRecipientList();
            // Must run before the steps below, because it sets NumberOfRecipients and
            // CreationDate, which SetExpirationSettingsForFiles reads.
            UpdateFilesTransferFromUpload(upload, currentTransfer, cleanRecipientList);

            var success = true;
            cleanRecipientList.ForEach(
                delegate(string recipientEmail)
                {
                    AddRecipientToTransfer(provider, recipientEmail, upload, sendInvitationsIfNeeded, currentUser, currentTransfer, company, niceDomain, ref success);
                });

            var fileList = currentTransfer.GetAllFiles();
            // Recipients are read here only after the loop above has inserted every one of them.
            CreateDownloadRecords(provider, fileList, currentTransfer.GetAllRecipients());
            SetExpirationSettingsForFiles(currentTransfer, fileList);
            currentTransfer.AvailabilityState = AvailabilityState.Incomplete;
            currentTransfer.Update();


            fileList.ForEach(
                delegate(File file)
                {
                    file.ProcessingState = ProcessingState.Initializing;
                    file.AvailabilityState = AvailabilityState.Incomplete;
                    file.Update();
                });

            if (fileList.Count == 0)
            {
                currentTransfer.AvailabilityState = AvailabilityState.Present;
            }

            var depth = 2;
            Context.ObjectDump(upload, "Upload dump", null, depth);

            Context.ObjectDump(currentTransfer, "Transfer dump", null, depth);

            
            MftContext.GenericContext("Transfer has " + currentTransfer.GetAllFiles().Count + " files attached").Log();
            currentTransfer.SendEmailToRecipients(niceDomain);
            return success;
        }

        /// <summary>
        /// Ensures an email row exists, optionally invites the recipient, then links the address to
        /// the transfer; success is only ever set to false here, never back to true.
        /// </summary>
        private static void AddRecipientToTransfer(DataLayerProvider provider, string recipientEmail, UploadBase upload, bool sendInvitationsIfNeeded, User currentUser, FilesTransfer currentTransfer, string company, string domain, ref bool success)
        {
            Email email = GetOrCreateRecipientEmail(provider, recipientEmail);

            var users = provider.UserProvider.GetByDefaultEmailId(email.Id);
            User user = users.Count > 0 ? users[0] : null;

            if (upload.AuthenticationMode.IsAdvancedAuthentication())
            {
                if (sendInvitationsIfNeeded)
                {
                    // Invitations go only to addresses with no user or with a user whose type is
                    // at most Member; the invitation grants Member plus Licensed.
                    if (user == null || user.Type.IsAtMost(UserType.Member))
                    {
                        
                        // Format "N" gives 32 hex digits without hyphens, which end the invitation
                        // link.
                        var invitationCode = Guid.NewGuid().ToString("N");
                        var link = domain + "/Account/Create/" + invitationCode;
                        provider.UserProvider.CreateAndInsertInvitation(email, currentUser, invitationCode, UserType.Member.Add(UserType.Licensed), "", "", "", "");
                        // Reloaded after the invitation insert, before email.User is read and
                        // passed to the sender.
                        email.Reload();
                        if (!MftEmailSender.SendAutomatedInvitation(currentUser, email.User, link, null, provider.ConfigProvider.GetSmtpConfig().Properties))
                        {
                            success = false;
                        }
                    }
                }
            }
            // Looks the address up again in lower case and takes the first match;
            // GetOrCreateRecipientEmail has inserted one if none existed.
            provider.RecipientProvider.Create(currentTransfer.Id, provider.EmailProvider.GetByEmailAddress(recipientEmail.ToLower())[0].Id).Insert(false);
        }

        private static Email GetOrCreateRecipientEmail(DataLayerProvider provider, string recipientEmail)
        {
            List<Email> list = provider.EmailProvider.GetByEmailAddress(recipientEmail.ToLower());
            Email email = null;
            if (list.Count == 0)
            {
                email = provider.EmailProvider.Create(recipientEmail.ToLower(), null, EntityType.Unknown, -1);
                email.Insert(false);
            }
            else
            {
                email = list[0];
            }
            return email;
        }

        private static void UpdateFilesTransferFromUpload(UploadBase upload, FilesTransfer currentTransfer, List<string> cleanRecipientList)
        {
            upload.CopyTo(currentTransfer);
            currentTransfer.NumberOfRecipients = cleanRecipientList.Count;
            currentTransfer.CreationDate = DateTime.Now;
            currentTransfer.Update();
        }

        /// <summary>
        /// On success guid holds the new file's identifier and errorMessage is empty; on any
        /// exception a user-facing message, an empty guid and false are returned, and the error is
        /// logged.
        /// </summary>
        public static bool SavePhysicalFileAndAddItToTransfer(DataLayerProvider provider, FilesTransfer currentFilesTransfer,HttpPostedFileBase file, out string guid, out string errorMessage)
        {
            try
            {
                errorMessage = "";
                guid = Guid.NewGuid().ToString("N");

                // An empty agent or storage list throws here and ends in the catch block below.
                var localStorageId = provider.AgentProvider.GetByType(AgentType.Local)[0].GetAllStorages()[0].Id;

                string filenameFromIe = Encoding.UTF8.GetString(Encoding.Convert(Encoding.Unicode, Encoding.UTF8, Encoding.Unicode.GetBytes(file.FileName)));
                // The greedy pattern removes everything up to the last backslash, slash or colon,
                // so "C:\Docs\report.pdf" becomes "report.pdf" while a bare name stays unchanged.
                var filenameClean = RegexHelper.ReplaceOnce(@"^(.*(\\|/|:))", filenameFromIe, "");

                var newFile = provider.FileProvider.Create(
                    currentFilesTransfer.Id,
                    DateTime.Now,
                    filenameClean,
                    guid,
                    file.ContentLength,
                    DateTime.MaxValue,
                    ProcessingState.Uploading,
                    AvailabilityState.Unknown,
                    0,
                    localStorageId,
                    guid,
                    0,
                    "",
                    "");

                var basePath = provider.AgentProvider.GetByType(AgentType.NonLocal)[0].GetAllStorages()[0].BasePath;
                var fileFullPath = Path.Combine(basePath, newFile.RelativePath);

                DirectFileCopy.CreateFolderIfMissing(fileFullPath);

                // The whole upload is held in memory because its content is read twice, once for
                // the checksum and once for encryption.
                var memory = new MemoryStream();

                CopyStream(file.InputStream, memory);
                memory.Position = 0;
                newFile.Checksum = Checksum.CalculateChecksum(memory);

                using(var outputStream = System.IO.File.OpenWrite(fileFullPath))
                using(var encryptedStream = ContentEncryption.Encrypt(memory))
                {
                    CopyStream(encryptedStream, outputStream);
                    // Rewinds the encrypted stream, which CopyStream left at its end, so the MD5
                    // hash covers the whole encrypted content; this needs that stream to be
                    // seekable.
                    encryptedStream.Position = 0;
                    newFile.EncHash = ContentEncryption.HashMd5(encryptedStream);

                }
                // The row is inserted only after the encrypted file is written, so a failed write
                // leaves no database record for this file.
                newFile.Insert(false);
            }
            catch (Exception x)
            {
                // Errors whose text contains "Incorrect string value" are reported as an invalid
                // file name; all others get the generic upload failure message.
                if (x.ToString().Contains("Incorrect string value"))
                {
                    errorMessage = @"Invalid file name";
                }
                else
                {
                    errorMessage = MftContext.ForWebUi.FileUploadFail();
                }
                MftContext.ForWebUi.UnexpectedErrorIn("Upload.SavePhysicalFile", x).Log();
                guid = "";
                return false;
            }
            return true;
        }

        private static void SaveStreamToFile(string fileFullPath, Stream stream)
        {

            if (stream.Length == 0) return;

            using (FileStream fs = System.IO.File.Create(fileFullPath, (int)stream.Length))
            {
                // Size the buffer to the length of the stream
                var bytes = new Byte[stream.Length];
                
                // Read the contents of the stream into the buffer
                stream.Read(bytes, 0, bytes.Length);
                
                // Write the buffer contents to the file
                fs.Write(bytes, 0, bytes.Length);
            }
        }

        /// <summary>
        /// Copies in chunks of up to 8 MB until Read returns 0, writing only as many bytes as each
        /// read returned.
        /// </summary>
        private static void CopyStream(Stream input, Stream output)
        {
            byte[] buffer = new byte[8*1024*1024]; // 8MB
            int len;
            while ((len = input.Read(buffer, 0, buffer.Length)) > 0)
            {
                output.Write(buffer, 0, len);
            }
        }

        /// <summary>
        /// Returns false only on an exception, including a guid with no matching file; when the
        /// disk delete fails it returns true with an empty fileName and keeps the database row, so
        /// callers must also check fileName.
        /// </summary>
        public static bool DeletePhysicalFileAndRemoveFromDb(DataLayerProvider provider, FilesTransfer currentFilesTransfer, string deleteId, out string fileName)
        {
            try
            {
                var file = currentFilesTransfer.GetAllFiles().Find(item => item.Guid == deleteId);

                var basePath = provider.AgentProvider.GetByType(AgentType.NonLocal)[0].GetAllStorages()[0].BasePath;
                var fileFullPath = Path.Combine(basePath, file.RelativePath);

                if (FileIO.TryDelete(fileFullPath))
                {
                    fileName = file.FileName;
                    file.Delete();
                }
                else
                {
                    MftContext.ForWebUi.FailedToDeleteFile(fileFullPath,currentFilesTransfer.Id.ToString()).Log();
                    fileName = "";
                }
            }
            catch (Exception x)
            {
                MftContext.ForWebUi.UnexpectedErrorIn("Upload.DeletePhysicalFile", x).Log();
                fileName = "";
                return false;
            }
            return true;
        }
    }
}
