using System;
using System.Linq;
using System.Text.RegularExpressions;
using System.Web;
using ObdeRen.Formatting;

namespace PRILEVEX.DataLayer.Schema.Types
{
    /// <summary>
    /// A placeholder of the mail templates, written [%]Name[%] or [%]Name[#]text[%]. The text is
    /// a link caption, a fallback, or a section shown only when there is a value; it may hold
    /// other placeholders. Values are HTML-encoded in rich text.
    /// </summary>
    public class MergeField
    {
        private const string DateFormat = "G";
        private const string InnerPlaceholder = @"\[%\]\w+(?:\[#\](?:(?!\[%\]).)*)?\[%\]";

        public static readonly MergeField ActivationLink = new MergeField("ActivationLink", (d, rich) => Link(d.ActivateUrl, d.FieldParameter, rich));
        public static readonly MergeField CreateAccountLink = new MergeField("CreateAccountLink", (d, rich) => Link(d.CreateAccountUrl, d.FieldParameter, rich));
        public static readonly MergeField ResetPasswordLink = new MergeField("ResetPasswordLink", (d, rich) => Link(d.ResetPasswordUrl, d.FieldParameter, rich));
        public static readonly MergeField DateAndTime = Text("DateAndTime", d => d.DateAndTime);
        public static readonly MergeField DateWhenTransferExpires = Text("DateWhenTransferExpires", d => d.TransferExpirationDate.ToString(DateFormat));
        public static readonly MergeField DaysUntilTransferExpiration = Text("DaysUntilTransferExpiration",
            d => Math.Max(0, Math.Ceiling((d.TransferExpirationDate - DateTime.Now).TotalDays)).ToString());
        public static readonly MergeField DownloadAuthenticationMode = Text("DownloadAuthenticationMode",
            d => Regex.Replace(d.FilesTransfer.DownloadAuthenticationMode.ToString(), "(?<=[a-z])(?=[A-Z])", " "));
        public static readonly MergeField DownloadedByName = Text("DownloadedByName", d => Join(d.ToName, d.ToSurname) ?? NonEmpty(d.ToLogonName));
        public static readonly MergeField ExpiryDatesForEveryAttachment = new MergeField("ExpiryDatesForEveryAttachment", (d, rich) => string.Join(rich ? "<br />" : "\r\n",
            d.FilesTransfer.GetAllFiles().Select(f => Encode(f.FileName, rich) + ": " + f.ExpirationDate.ToString(DateFormat))));
        public static readonly MergeField FileExpirationDate = Text("FileExpirationDate", d => d.FileExpirationDate.ToString(DateFormat));
        public static readonly MergeField FileList = new MergeField("FileList", Files);
        public static readonly MergeField FileName = Text("FileName", d => d.FileName ?? (d.File != null ? d.File.FileName : null));
        public static readonly MergeField FromEmail = Text("FromEmail", d => d.Sender != null ? d.Sender.DefaultEmailAddress : d.FilesTransfer.SenderEmail.EmailAddress);
        public static readonly MergeField FromName = Text("FromName", SenderName);
        public static readonly MergeField InitialSenderName = Text("InitialSenderName", SenderName);
        public static readonly MergeField IpAddress = Text("IpAddress", d => d.IpAddress);
        public static readonly MergeField Message = Text("Message", d => d.FilesTransfer.Body);
        public static readonly MergeField OptionalFileList = new MergeField("OptionalFileList",
            (d, rich) => d.FilesTransfer.HasFiles() ? d.FieldParameter + Files(d, rich) : null);
        public static readonly MergeField OptionalMessage = new MergeField("OptionalMessage", (d, rich) =>
        {
            var message = d.OptionalMessage ?? (d.FilesTransfer != null ? d.FilesTransfer.Body : null);
            return string.IsNullOrEmpty(message) ? null : d.FieldParameter + Encode(message, rich);
        });
        public static readonly MergeField RemainingDownloads = Text("RemainingDownloads", d => d.RemainingDownloads.ToString());
        public static readonly MergeField Signature = new MergeField("Signature", (d, rich) => d.SignatureRender != null ? d.SignatureRender() : null);
        public static readonly MergeField ToName = Text("ToName", RecipientName);
        public static readonly MergeField ToNameGeneric = new MergeField("ToNameGeneric", (d, rich) => Encode(RecipientName(d), rich) ?? d.FieldParameter);
        public static readonly MergeField TransferSubject = Text("TransferSubject", d => d.TransferSubject ?? d.FilesTransfer.Subject);
        public static readonly MergeField UserName = Text("UserName", d => d.ToLogonName ?? (d.Recipient != null ? d.Recipient.UserName : null));

        private readonly Regex placeholder;
        private readonly Func<MergeFieldData, bool, string> render;

        private MergeField(string name, Func<MergeFieldData, bool, string> render)
        {
            placeholder = new Regex(@"\[%\]" + name + @"(?:\[#\]((?:" + InnerPlaceholder + @"|(?!\[%\]).)*))?\[%\]", RegexOptions.Singleline);
            this.render = render;
        }

        /// <summary>
        /// Returns the first placeholder of this field in the template, or null, and its text
        /// after [#] (null without one).
        /// </summary>
        public string LocateFirstOccurence(string template, out string param)
        {
            var match = placeholder.Match(template ?? string.Empty);
            param = match.Groups[1].Success ? match.Groups[1].Value : null;
            return match.Success ? match.Value : null;
        }

        public string Render(MergeFieldData data, bool isRichText)
        {
            return render(data, isRichText) ?? string.Empty;
        }

        private static MergeField Text(string name, Func<MergeFieldData, string> value)
        {
            return new MergeField(name, (d, rich) => Encode(value(d), rich));
        }

        private static string Encode(string text, bool rich)
        {
            return text == null || !rich ? text : HttpUtility.HtmlEncode(text).Replace("\r\n", "<br />").Replace("\n", "<br />");
        }

        private static string Link(string url, string caption, bool rich)
        {
            if (rich)
                return "<a href=\"" + HttpUtility.HtmlAttributeEncode(url) + "\">" + (string.IsNullOrEmpty(caption) ? HttpUtility.HtmlEncode(url) : caption) + "</a>";
            return string.IsNullOrEmpty(caption) ? url : caption + " (" + url + ")";
        }

        /// <summary>
        /// The transfer's files with their download links (base file URL + file Guid).
        /// </summary>
        private static string Files(MergeFieldData d, bool rich)
        {
            return string.Join(rich ? "<br />" : "\r\n", d.FilesTransfer.GetAllFiles().Select(f => rich
                ? "<a href=\"" + d.BaseFileUrl + f.Guid + "\">" + HttpUtility.HtmlEncode(f.FileName) + "</a> (" + FileSize.ToNiceSize(f.Size) + ")"
                : f.FileName + " (" + FileSize.ToNiceSize(f.Size) + ") " + d.BaseFileUrl + f.Guid));
        }

        private static string SenderName(MergeFieldData d)
        {
            var name = Join(d.FromName, d.FromSurname) ?? (d.Sender != null ? NameOf(d.Sender) : null);
            if (name != null || d.FilesTransfer == null)
                return name;
            if (!string.IsNullOrEmpty(d.FilesTransfer.SenderNameOverride))
                return d.FilesTransfer.SenderNameOverride;
            var email = d.FilesTransfer.SenderEmail;
            var user = email.User;
            return (user != null ? NameOf(user) : null) ?? NonEmpty(email.Alias) ?? email.EmailAddress;
        }

        private static string RecipientName(MergeFieldData d)
        {
            return Join(d.ToName, d.ToSurname) ?? (d.Recipient != null ? NameOf(d.Recipient) : null);
        }

        private static string NameOf(User user)
        {
            return Join(user.FirstName, user.Surname) ?? NonEmpty(user.UserName);
        }

        private static string Join(string first, string last)
        {
            return NonEmpty(((first ?? "") + " " + (last ?? "")).Trim());
        }

        private static string NonEmpty(string text)
        {
            return string.IsNullOrEmpty(text) ? null : text;
        }
    }
}
