using System;

namespace PRILEVEX.DataLayer.Schema.Types
{
    /// <summary>
    /// The values a mail template is rendered with; each mail fills what its fields need.
    /// </summary>
    public class MergeFieldData
    {
        public string DateAndTime { get; set; }
        public string BaseFileUrl { get; set; }
        public FilesTransfer FilesTransfer { get; set; }
        public DateTime TransferExpirationDate { get; set; }
        public int RemainingDownloads { get; set; }
        public string OptionalMessage { get; set; }
        public File File { get; set; }
        public string FileName { get; set; }
        public DateTime FileExpirationDate { get; set; }
        public string ToName { get; set; }
        public string ToSurname { get; set; }
        public string ToLogonName { get; set; }
        public string FromName { get; set; }
        public string FromSurname { get; set; }
        public string FromLogonName { get; set; }
        public string IpAddress { get; set; }
        public string TransferSubject { get; set; }
        public User Sender { get; set; }
        public User Recipient { get; set; }
        public string CreateAccountUrl { get; set; }
        public string ActivateUrl { get; set; }
        public string ResetPasswordUrl { get; set; }

        /// <summary>
        /// Renders the signature template with the same data.
        /// </summary>
        public Func<string> SignatureRender { get; set; }

        /// <summary>
        /// The text after [#] of the placeholder being rendered, or null.
        /// </summary>
        public string FieldParameter;
    }
}
