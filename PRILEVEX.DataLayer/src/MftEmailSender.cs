/*
 * Sends the application's templated notification emails: uploads that succeeded or failed,
 * downloads, invitations, account activation, password resets and new transfers for recipients.
 * Each notice looks up the first Active template of its type through the TemplatesProvider reached
 * from the entity passed in, fills a MergeFieldData with the values that template can merge,
 * renders subject, rich body and plain body, and passes them to one of the SendEmail overloads.
 * Those overloads build an EmailSender and convert every exception into a logged error and a false
 * result. When no Active template exists the notice sends nothing and returns false.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using ObdeRen.Util;
using PRILEVEX.DataLayer.Schema;
using PRILEVEX.DataLayer.Schema.Configs;
using PRILEVEX.DataLayer.Schema.Types;
using PRILEVEX.Logging;

namespace PRILEVEX.DataLayer
{
    public class MftEmailSender
    {
        /// <summary>
        /// The standard "G" format: the current culture's short date followed by its long time,
        /// applied to DateTime.Now in every notice.
        /// </summary>
        private const string DateFormat = "G";

        /// <summary>
        /// The from address doubles as the display name, and the empty cc means no CC entry is
        /// added; exceptions from building or sending, such as a malformed address, return false.
        /// </summary>
        public static bool SendEmail(string subject, string richBody, string plainBody, string from, string to, SmtpConfig smtpConfig)
        {
            try
            {
                MftContext.ForMftEmailSender.SendingEmailMessageDetailed(subject, from, to).Log();

                const string cc = "";
                var emailSender = new EmailSender(subject, richBody, plainBody, from, from, to, cc);

                emailSender.Send(smtpConfig);

                return true;
            }
            catch (Exception e)
            {
                MftContext.ForMftEmailSender.ErrorSendingEmailMessage(e).Log();
                return false;
            }
        }

        /// <summary>
        /// The recipients are joined with "; " only for the log entry; an empty list makes
        /// Aggregate throw, which is caught and returns false before any message is built.
        /// </summary>
        public static bool SendEmail(string subject, string richBody, string plainBody, string from, List<string> to, SmtpConfig smtpConfig)
        {
            try
            {
                MftContext.ForMftEmailSender.SendingEmailMessageDetailed(subject, from, to.Aggregate((acc, item) => acc + "; " + item)).Log();
                MftContext.ForMftEmailSender.SendingEmailMessage().Log();

                var emailSender = new EmailSender(subject, richBody, plainBody, from, from, to, new List<string>());

                emailSender.Send(smtpConfig);

                return true;
            }
            catch (Exception e)
            {
                MftContext.ForMftEmailSender.ErrorSendingEmailMessage(e).Log();
                return false;
            }
        }

        /// <summary>
        /// The notice goes to the transfer's own sender address, with the template's sender as
        /// From; download count and expiration come from the transfer's first file.
        /// </summary>
        public static bool SendUploadSuccessNotice(FilesTransfer transfer, SmtpConfig smtpConfig)
        {
            var template = transfer.GetDataProvider().TemplatesProvider.GetByTypeAndMode(TemplateType.SuccessfulUpload, TemplateMode.Active).FirstOrDefault();
            if (template != null)
            {
                DateTime transferExpirationDate;
                var remainingDownloads = GetRemainingDownloadsAndTransferExpirationDate(transfer, out transferExpirationDate);

                var mergeFieldData = new MergeFieldData
                {
                    DateAndTime = DateTime.Now.ToString(DateFormat),
                    BaseFileUrl = transfer.GetDataProvider().ConfigProvider.GetBaseFileUrl(),
                    FilesTransfer = transfer,
                    TransferExpirationDate = transferExpirationDate,
                    RemainingDownloads = remainingDownloads
                };

                return SendEmail(template.RenderSubject(mergeFieldData), template.RenderRichBody(mergeFieldData), template.RenderPlainBody(mergeFieldData), template.Sender, transfer.SenderEmail.EmailAddress, smtpConfig);
            }

            MftContext.ForDataLayer.MissingTemplate(TemplateType.SuccessfulUpload.ToString());

            return false;
        }

        /// <summary>
        /// Addressed to the sender of the transfer that contains the failed file.
        /// </summary>
        public static bool SendUploadFailureNotice(File file, SmtpConfig smtpConfig)
        {
            var template = file.GetDataProvider().TemplatesProvider.GetByTypeAndMode(TemplateType.FailedUpload, TemplateMode.Active)
                .FirstOrDefault();

            if (template != null)
            {
                var transfer = file.FilesTransfer;

                var mergeFieldData = new MergeFieldData
                {
                    DateAndTime = DateTime.Now.ToString(DateFormat),
                    BaseFileUrl = transfer.GetDataProvider().ConfigProvider.GetBaseFileUrl(),
                    FilesTransfer = transfer
                };

                mergeFieldData.OptionalMessage = transfer.HasFiles()
                                                        ? "<div></div>"
                                                        : string.Empty;

                return SendEmail(template.RenderSubject(mergeFieldData), template.RenderRichBody(mergeFieldData), template.RenderPlainBody(mergeFieldData), template.Sender, transfer.SenderEmail.EmailAddress, smtpConfig);
            }

            MftContext.ForDataLayer.MissingTemplate(TemplateType.FailedUpload.ToString());

            return false;
        }

        /// <summary>
        /// A known downloader selects the SuccessfulDownload template, while a null downloader
        /// selects the anonymous variant and leaves the name and logon merge fields empty.
        /// </summary>
        public static bool SendDownloadNotice(File file, Schema.User downloadedBy, string downloadIp, SmtpConfig smtpConfig)
        {
            var template = file.GetDataProvider().TemplatesProvider.GetByTypeAndMode(downloadedBy != null ? TemplateType.SuccessfulDownload : TemplateType.SuccessfulDownloadAnonymous, TemplateMode.Active).FirstOrDefault();

            string firstName = downloadedBy == null ? string.Empty : downloadedBy.FirstName;
            string surname = downloadedBy == null ? string.Empty : downloadedBy.Surname;
            string logon = downloadedBy == null ? string.Empty : downloadedBy.UserName;

            // Resolved before the template check, so a transfer without a sender user fails here
            // even when no template exists.
            var originalSender = file.FilesTransfer.SenderEmail.User;

            if (template != null)
            {
                var transfer = file.FilesTransfer;
                // Authenticated downloads count against the downloader's default email id;
                // anonymous ones use the file's no-authentication count.
                int remainingDownloads = downloadedBy != null ? file.GetRemainingDownloadsWithAuthentication(downloadedBy.DefaultEmailId) : file.GetRemainingDownloadsNoAuth();
                
                var mergeFieldData = new MergeFieldData
                {
                    DateAndTime = DateTime.Now.ToString(DateFormat),
                    BaseFileUrl = transfer.GetDataProvider().ConfigProvider.GetBaseFileUrl(),
                    FilesTransfer = transfer,
                    File = file,
                    FileName = file.FileName,
                    ToName = firstName,
                    ToSurname = surname,
                    ToLogonName = logon,
                    IpAddress = downloadIp,
                    TransferSubject = file.FilesTransfer.Subject,
                    FromName = originalSender.FirstName,
                    FromSurname = originalSender.Surname,
                    FromLogonName = originalSender.UserName,
                    RemainingDownloads = remainingDownloads,
                    FileExpirationDate = file.ExpirationDate
                };

                // The notice goes to the address of the user who sent the transfer, not to the
                // downloader.
                return SendEmail(template.RenderSubject(mergeFieldData), template.RenderRichBody(mergeFieldData), template.RenderPlainBody(mergeFieldData), template.Sender, transfer.SenderEmail.EmailAddress, smtpConfig);
            }

            MftContext.ForDataLayer.MissingTemplate(downloadedBy != null ? TemplateType.SuccessfulDownload.ToString() : TemplateType.SuccessfulDownloadAnonymous.ToString());

            return false;
        }

        /// <summary>
        /// The sender may be null, in which case the recipient supplies the data provider; the
        /// recipient must always be present since its default email is the destination.
        /// </summary>
        public static bool SendAutomatedInvitation(Schema.User sender, Schema.User recipient, string createAccountUrl, string message, SmtpConfig smtpConfig)
        {
            var template = (sender ?? recipient).GetDataProvider().TemplatesProvider.GetByTypeAndMode(TemplateType.Invitation, TemplateMode.Active).FirstOrDefault();

            if (template != null)
            {
                var mergeFieldData = new MergeFieldData
                {
                    DateAndTime = DateTime.Now.ToString(DateFormat),
                    Sender = sender,
                    Recipient = recipient,
                    CreateAccountUrl = createAccountUrl,
                    OptionalMessage = message
                };

                return SendEmail(template.RenderSubject(mergeFieldData), template.RenderRichBody(mergeFieldData), template.RenderPlainBody(mergeFieldData), template.Sender, recipient.DefaultEmail.EmailAddress, smtpConfig);
            }

            MftContext.ForDataLayer.MissingTemplate(TemplateType.Invitation.ToString());

            return false;
        }

        /// <summary>
        /// Forwards unchanged to SendAutomatedInvitation, so both entry points use the same
        /// Invitation template.
        /// </summary>
        public static bool SendInvitation(Schema.User sender, Schema.User recipient, string createAccountUrl, string message, SmtpConfig smtpConfig)
        {
            return SendAutomatedInvitation(sender, recipient, createAccountUrl, message, smtpConfig);
        }

        /// <summary>
        /// Sends the activation link to the recipient's default email address.
        /// </summary>
        public static bool SendContactActivation(Schema.User recipient, string activationUrl, SmtpConfig smtpConfig)
        {
            var template = recipient.GetDataProvider().TemplatesProvider.GetByTypeAndMode(TemplateType.Activation, TemplateMode.Active)
                                                                           .FirstOrDefault();

            if (template != null)
            {
                var mergeFieldData = new MergeFieldData
                {
                    DateAndTime = DateTime.Now.ToString(DateFormat),
                    Recipient = recipient,
                    ActivateUrl = activationUrl
                };

                return SendEmail(template.RenderSubject(mergeFieldData), template.RenderRichBody(mergeFieldData), template.RenderPlainBody(mergeFieldData), template.Sender, recipient.DefaultEmail.EmailAddress, smtpConfig);
            }

            MftContext.ForDataLayer.MissingTemplate(TemplateType.Activation.ToString());

            return false;
        }

        /// <summary>
        /// Sends the reset link to the recipient's default email address using the PasswordReset
        /// template.
        /// </summary>
        public static bool SendPasswordResetByMail(Schema.User recipient, string resetUrl, SmtpConfig smtpConfig)
        {
            var template = recipient.GetDataProvider().TemplatesProvider.GetByTypeAndMode(TemplateType.PasswordReset, TemplateMode.Active)
                                                                           .FirstOrDefault();

            if (template != null)
            {
                var mergeFieldData = new MergeFieldData
                {
                    DateAndTime = DateTime.Now.ToString(DateFormat),
                    Recipient = recipient,
                    ResetPasswordUrl = resetUrl
                };

                return SendEmail(template.RenderSubject(mergeFieldData), template.RenderRichBody(mergeFieldData), template.RenderPlainBody(mergeFieldData), template.Sender, recipient.DefaultEmail.EmailAddress, smtpConfig);
            }

            MftContext.ForDataLayer.MissingTemplate(TemplateType.PasswordReset.ToString());

            return false;
        }

        /// <summary>
        /// Sends one message with every recipient in the To list, using the transfer sender's
        /// address as From instead of the template's sender; a transfer without recipients returns
        /// false through the empty-list case of SendEmail.
        /// </summary>
        public static bool SendTransferToRecipients(FilesTransfer transfer, string basePath, SmtpConfig smtpConfig)
        {
            var template = transfer.GetDataProvider().TemplatesProvider.GetByTypeAndMode(TemplateType.ReceiveFiles, TemplateMode.Active)
                                                                        .FirstOrDefault();
            if (template != null)
            {
                var recipientList = new List<string>();
                transfer.GetAllRecipients().ForEach(recipient => recipientList.Add(recipient.RecipientEmail.EmailAddress));

                DateTime transferExpirationDate;

                var remainingDownloads = GetRemainingDownloadsAndTransferExpirationDate(transfer, out transferExpirationDate);

                var mergeFieldData = new MergeFieldData
                {
                    DateAndTime = DateTime.Now.ToString(DateFormat),
                    BaseFileUrl = transfer.GetDataProvider().ConfigProvider.GetBaseFileUrl(),
                    FilesTransfer = transfer,
                    RemainingDownloads = remainingDownloads,
                    TransferExpirationDate = transferExpirationDate
                };

                return SendEmail(template.RenderSubject(mergeFieldData), template.RenderRichBody(mergeFieldData), template.RenderPlainBody(mergeFieldData), transfer.SenderEmail.EmailAddress, recipientList, smtpConfig);
            }

            MftContext.ForDataLayer.MissingTemplate(TemplateType.ReceiveFiles.ToString());

            return false;
        }

        /// <summary>
        /// With at least one file and a non-null first entry, returns that file's MaxDownloads and
        /// its expiration date; for example a first file with MaxDownloads 5 yields 5. An empty
        /// list or null first entry yields 0 and the current time.
        /// </summary>
        private static int GetRemainingDownloadsAndTransferExpirationDate(FilesTransfer transfer, out DateTime transferExpirationDate)
        {
            var transferFiles = transfer.GetAllFiles();

            if (transferFiles.Count > 0 && transferFiles[0] != null)
            {
                // Get remaining downloads from an arbitrary transfer file, which should all share the same value
                var remainingDownloads = transferFiles[0].MaxDownloads;
                transferExpirationDate = transferFiles[0].ExpirationDate;

                return remainingDownloads;
            }

            transferExpirationDate = DateTime.Now;
            return 0;
        }
    }
}
