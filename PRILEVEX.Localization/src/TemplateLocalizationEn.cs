/*
 * English labels for the email template editor, mirroring the German set name for name: merge
 * field names, preview and reset prompts, length warnings and notes on HTML and plain text
 * sending. Each property has a switch label of the same name in FromKey that returns the same
 * text. FromKey filters empty keys, forwards braced or bracketed keys to FromKeyedString and
 * echoes spaced keys before the switch. Anything unmatched goes to LocalizationEn.FromKey.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace PRILEVEX.Localization
{
    public class TemplateLocalizationEn : LocalizationEn, ITemplateLocalization
    {
        public string Notification { get { return "Notification"; } }
        public string HtmlBody { get { return "HTML Body"; } }
        /// <summary>
        /// The merge field labels are display names, and their text can differ from the property
        /// name: MergeFieldFileName gives "Filename" and MergeFieldUserName gives "Username".
        /// </summary>
        public string MergeFieldToName { get { return "To Name"; } }
        public string MergeFieldToNameGeneric { get { return "To Name Generic"; } }
        public string MergeFieldDownloadedByName { get { return "Downloaded By"; } }
        public string MergeFieldFromName { get { return "From Name"; } }
        public string MergeFieldInitialSenderName { get { return "Initial Sender Name"; } }
        public string MergeFieldDateAndTime { get { return "Date and Time"; } }
        public string MergeFieldFileName { get { return "Filename"; } }
        public string MergeFieldFileList { get { return "File List"; } }
        public string MergeFieldOptionalFileList { get { return "Optional File List"; } }
        public string MergeFieldIpAddress { get { return "IP Address"; } }
        public string MergeFieldMessage { get { return "Message"; } }
        public string MergeFieldOptionalMessage { get { return "Optional Message"; } }
        public string MergeFieldCreateAccountLink { get { return "Create Account Link"; } }
        public string MergeFieldResetPasswordLink { get { return "Reset Password Link"; } }
        public string MergeFieldTransferSubject { get { return "Transfer Subject"; } }
        public string MergeFieldActivationLink { get { return "Activation Link"; } }
        public string MergeFieldFromEmail { get { return "From Email"; } }
        public string MergeFieldUserName { get { return "Username"; } }
        public string Preview { get { return "Preview"; } }
        /// <summary>
        /// These prompts and confirmations are reachable both by property and by their names
        /// through FromKey.
        /// </summary>
        public string ResetConfirmation { get { return "Are you sure you want to reset this template? All changes will be lost."; } }
        public string WasResetToDefault { get { return "Template was reset to default"; } }
        public string WasSaved { get { return "Template saved"; } }
        /// <summary>
        /// The four TooLong messages share one sentence pattern and differ only in the template
        /// part they name: HTML body, subject, sender or text body.
        /// </summary>
        public string BodyTooLong { get { return "Please use a shorter HTML body template"; } }
        public string SubjectTooLong { get { return "Please use a shorter subject template"; } }
        public string SenderTooLong { get { return "Please use a shorter sender template"; } }
        public string TextBodyTooLong { get { return "Please use a shorter text body template"; } }
        public string MessageBodyPlain { get { return "Message Body (plain text version)"; } }
        public string EditorNote1 { get { return "Note: The email will be sent in both HTML and plain text so that all email clients can render it correctly."; } }
        public string EditorNote2 { get { return "However, you can choose to leave the plain text version empty. In that case only the HTML version will be sent."; } }
        public string MergeFieldSignature { get { return "Signature"; } }
        public string RichTextVersion { get { return "Rich Text Version:"; } }
        public string PlainTextVersion { get { return "Plain Text Version:"; } }
        public string MergeFieldDownloadAuthenticationMode { get { return "Download Authentication Mode"; } }
        public string MergeFieldDaysUntilTransferExpiration { get { return "Days Until Transfer Expiration"; } }
        public string MergeFieldExpiryDatesForEveryAttachment { get { return "Expiry Dates For Every Attachment"; } }
        public string MergeFieldDateWhenTransferExpires { get { return "Date When Transfer Expires"; } }
        public string MergeFieldFileExpirationDate { get { return "File Expiration Date"; } }
        public string MergeFieldRemainingDownloads { get { return "Remaining Downloads"; } }
        public string InsertField { get { return "Insert Field"; } }

        /// <summary>
        /// Only string or enum keys can hit a label. Any other object is turned into text with
        /// ToString and then usually ends in base.FromKey.
        /// </summary>
        public override string FromKey(object key)
        {
            // An empty or null key yields null directly, before the formatted-key or base lookups
            // are tried.
            if (key == null || (key.GetType() == typeof(string) && String.IsNullOrEmpty((string)key)))
            {
                return null;
            }

            // The enum type name is prepended, so the enum member alone is not enough: member
            // Preview of an enum named Template becomes "TemplatePreview", which has no label
            // here.
            var keyString = (key.GetType().IsEnum ? key.GetType().Name + key.ToString() : key.ToString());

            // Order matters: a key such as "[MergeFieldFileList]" goes to FromKeyedString and
            // never reaches the switch, even though its inner text is a label.
            if (key.ToString().Contains("{") || key.ToString().Contains("["))
                //is a formatted key!
                return FromKeyedString(key.ToString());

            // Only inner spaces count after Trim. "Insert Field" is echoed as is, while
            // "InsertField" goes on to the switch and returns "Insert Field".
            if (key.ToString().Trim().Contains(' '))
                //it's a plain string
                return key.ToString();

            // Matching is exact, so "mergefieldfilename" or "MergeFieldFilename" misses the
            // "MergeFieldFileName" label and reaches the base. Each label's text must stay equal
            // to the property of the same name.
            switch (keyString)
            {
                case "Notification":
					return "Notification";
                case "HtmlBody":
					return "HTML Body";
                case "MergeFieldToName":
					return "To Name";
                case "MergeFieldToNameGeneric":
					return "To Name Generic";
                case "MergeFieldDownloadedByName":
					return "Downloaded By";
                case "MergeFieldFromName":
					return "From Name";
                case "MergeFieldInitialSenderName":
					return "Initial Sender Name";
                case "MergeFieldDateAndTime":
					return "Date and Time";
                case "MergeFieldFileName":
					return "Filename";
                case "MergeFieldFileList":
					return "File List";
                case "MergeFieldOptionalFileList":
					return "Optional File List";
                case "MergeFieldIpAddress":
					return "IP Address";
                case "MergeFieldMessage":
					return "Message";
                case "MergeFieldOptionalMessage":
					return "Optional Message";
                case "MergeFieldCreateAccountLink":
					return "Create Account Link";
                case "MergeFieldResetPasswordLink":
					return "Reset Password Link";
                case "MergeFieldTransferSubject":
					return "Transfer Subject";
                case "MergeFieldActivationLink":
					return "Activation Link";
                case "MergeFieldFromEmail":
					return "From Email";
                case "MergeFieldUserName":
					return "Username";
                case "Preview":
					return "Preview";
                case "ResetConfirmation":
					return "Are you sure you want to reset this template? All changes will be lost.";
                case "WasResetToDefault":
					return "Template was reset to default";
                case "WasSaved":
					return "Template saved";
                case "BodyTooLong":
					return "Please use a shorter HTML body template";
                case "SubjectTooLong":
					return "Please use a shorter subject template";
                case "SenderTooLong":
					return "Please use a shorter sender template";
                case "TextBodyTooLong":
					return "Please use a shorter text body template";
                case "MessageBodyPlain":
					return "Message Body (plain text version)";
                case "EditorNote1":
					return "Note: The email will be sent in both HTML and plain text so that all email clients can render it correctly.";
                case "EditorNote2":
					return "However, you can choose to leave the plain text version empty. In that case only the HTML version will be sent.";
                case "MergeFieldSignature":
					return "Signature";
                case "RichTextVersion":
					return "Rich Text Version:";
                case "PlainTextVersion":
					return "Plain Text Version:";
                case "MergeFieldDownloadAuthenticationMode":
					return "Download Authentication Mode";
                case "MergeFieldDaysUntilTransferExpiration":
					return "Days Until Transfer Expiration";
                case "MergeFieldExpiryDatesForEveryAttachment":
					return "Expiry Dates For Every Attachment";
                case "MergeFieldDateWhenTransferExpires":
					return "Date When Transfer Expires";
                case "MergeFieldFileExpirationDate":
					return "File Expiration Date";
                case "MergeFieldRemainingDownloads":
					return "Remaining Downloads";
                case "InsertField":
					return "Insert Field";
                // Reached by every name not listed above, including names that exist only in the
                // German class's switch.
                default:
					return base.FromKey(key);
            }
        }
    }
}
