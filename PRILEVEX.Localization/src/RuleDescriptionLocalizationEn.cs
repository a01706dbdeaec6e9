/*
 * Supplies the English wording for the same rule-description parts as the German class, with the
 * same members and an identical FromKey. Both classes implement IRuleDescriptionLocalization, so a
 * caller holding the interface can use either. Texts are fixed literals read through properties.
 * FromKey maps a key object to one of them by name and sends anything unmatched to LocalizationEn.
 */
using System;
using System.Linq;
namespace PRILEVEX.Localization
{
    /// <summary>
    /// The general English texts come from LocalizationEn; the members below are the
    /// rule-description additions.
    /// </summary>
    public class RuleDescriptionLocalizationEn : LocalizationEn, IRuleDescriptionLocalization
    {
        /// <summary>
        /// Only AppliesTo, When, ExceptIf, ThenItReplaces and MustCheckOption start with a capital
        /// letter. The rest are lower-case fragments that read as the middle of a sentence.
        /// </summary>
        public string AppliesTo { get { return "This rule applies to"; } }
        public string AllUsers { get { return "all users"; } }
        public string SelectedUsers { get { return "selected users"; } }
        public string AndChecks { get { return "and checks"; } }

        /// <summary>
        /// These are short participle and adjective forms. An enum value reaches them as type name
        /// plus member; for example, an enum named RuleDirection with member All gives
        /// "RuleDirectionAll" and so "all".
        /// </summary>
        public string RuleDirectionInternallySent { get { return "internally sent"; } }
        public string RuleDirectionInternallyReceived { get { return "internally received"; } }
        public string RuleDirectionExternallySent { get { return "externally sent"; } }
        public string RuleDirectionExternallyReceived { get { return "externally received"; } }
        public string RuleDirectionAllInternal { get { return "internal"; } }
        public string RuleDirectionAllExternal { get { return "external"; } }
        public string RuleDirectionAllSent { get { return "sent"; } }
        public string RuleDirectionAllReceived { get { return "received"; } }
        public string RuleDirectionAll { get { return "all"; } }

        public string Messages { get { return "messages"; } }
        public string And { get { return "and"; } }
        public string When { get { return "When"; } }
        public string Or { get { return "or"; } }
        public string ExceptIf { get { return "Except if"; } }
        public string ThenItReplaces { get { return "Then it replaces"; } }

        public string RuleAttachmentTypeAllAttachments { get { return "all attachments"; } }
        public string RuleAttachmentTypeInlineAttachmentsOnly { get { return "inline attachments"; } }
        public string RuleAttachmentTypeStandardAttachmentsOnly { get { return "standard attachments"; } }

        public string WithLinksSoThat { get { return "with links so that"; } }
        public string Anyone { get { return "anyone"; } }
        public string AuthenticatedRecipients { get { return "authenticated recipients"; } }

        /// <summary>
        /// Both texts end mid-phrase, in "up to" and "over the next", so each reads correctly only
        /// with more text placed after it.
        /// </summary>
        public string CanDownloadThemUpTo { get { return "can download them up to"; } }
        public string TimesOverTheNext { get { return "times over the next"; } }

        public string WithNoNotifications { get { return "with no notification"; } }
        public string WithSenderNotificationsFor { get { return "with the sender receiving notifications on"; } }

        /// <summary>
        /// This is empty text rather than null. FromKey returns this empty string for the key
        /// DownloadNoticeNone, but returns null only for a null or empty key.
        /// </summary>
        public string DownloadNoticeNone { get { return ""; } }
        /// <summary>
        /// This has the same text as FirstDownload, and the Every pair likewise, yet they remain
        /// separate keys; the German class gives them different endings.
        /// </summary>
        public string DownloadNoticeFirstDownload { get { return "first download"; } }
        public string DownloadNoticeEveryDownload { get { return "every download"; } }
        public string UploadFailure { get { return "upload failure"; } }
        public string UploadSuccess { get { return "upload success"; } }

        public string FirstDownload { get { return "first download"; } }
        public string EveryDownload { get { return "every download"; } }

        public string AttachmentCountIs { get { return "attachment count is"; } }
        public string SizeOfAllAttachmentsIs { get { return "size of all attachments is"; } }
        public string SizeOfAnyAttachmentIs { get { return "size of any attachment is"; } }
        public string MustCheckOption { get { return "You must check at least one option"; } }

        public string MessagePriorityIs { get { return "message priority is"; } }
        public string MessageSensitivityIs { get { return "message sensitivity is"; } }


        /// <summary>
        /// Worked traces: the string "When" is non-empty and has no brace, bracket or inner space,
        /// so stringkey "When" hits its case and returns "When". The string "Except if" contains a
        /// space and is handed back as it stands, never reaching the switch.
        /// </summary>
        public override string FromKey(object key)
        {
            // The GetType check limits the emptiness test to strings. Any other type goes straight
            // on even if its ToString text is empty, matches no case and reaches LocalizationEn.
            if (key == null || (key.GetType() == typeof(string) && String.IsNullOrEmpty((string)key))) return null;

            // For a plain string, stringkey is the key itself; only enums change form, by gaining
            // their type name.
            var stringkey = key.GetType().IsEnum ? key.GetType().Name + key.ToString() : key.ToString();

            // Braces and brackets route to FromKeyedString ahead of the space test, so templated
            // text is never returned by the space test.
            if (key.ToString().Contains("{") || key.ToString().Contains("[")) return FromKeyedString(key.ToString());

            // An enum value that prints as several names joined by ", " has an inner space and is
            // returned as that text, not translated.
            if (key.ToString().Trim().Contains(' ')) return key.ToString();

            // Each label maps to the property of the same name. The list must grow with the
            // properties, since a property without a case can only be read directly.
            switch (stringkey)
            {
                case "AppliesTo":
                    return AppliesTo;
                case "AllUsers":
                    return AllUsers;
                case "SelectedUsers":
                    return SelectedUsers;
                case "AndChecks":
                    return AndChecks;
                case "RuleDirectionInternallySent":
                    return RuleDirectionInternallySent;
                case "RuleDirectionInternallyReceived":
                    return RuleDirectionInternallyReceived;
                case "RuleDirectionExternallySent":
                    return RuleDirectionExternallySent;
                case "RuleDirectionExternallyReceived":
                    return RuleDirectionExternallyReceived;
                case "RuleDirectionAllInternal":
                    return RuleDirectionAllInternal;
                case "RuleDirectionAllExternal":
                    return RuleDirectionAllExternal;
                case "RuleDirectionAllSent":
                    return RuleDirectionAllSent;
                case "RuleDirectionAllReceived":
                    return RuleDirectionAllReceived;
                case "RuleDirectionAll":
                    return RuleDirectionAll;

                case "Messages":
                    return Messages;
                case "And":
                    return And;
                case "When":
                    return When;
                case "Or":
                    return Or;
                case "ExceptIf":
                    return ExceptIf;
                case "ThenItReplaces":
                    return ThenItReplaces;
                case "RuleAttachmentTypeAllAttachments":
                    return RuleAttachmentTypeAllAttachments;
                case "RuleAttachmentTypeInlineAttachmentsOnly":
                    return RuleAttachmentTypeInlineAttachmentsOnly;
                case "RuleAttachmentTypeStandardAttachmentsOnly":
                    return RuleAttachmentTypeStandardAttachmentsOnly;
                case "WithLinksSoThat":
                    return WithLinksSoThat;
                case "Anyone":
                    return Anyone;
                case "AuthenticatedRecipients":
                    return AuthenticatedRecipients;
                case "CanDownloadThemUpTo":
                    return CanDownloadThemUpTo;
                case "TimesOverTheNext":
                    return TimesOverTheNext;

                case "WithNoNotifications":
                    return WithNoNotifications;
                case "WithSenderNotificationsFor":
                    return WithSenderNotificationsFor;
                case "DownloadNoticeNone":
                    return DownloadNoticeNone;
                case "DownloadNoticeFirstDownload":
                    return DownloadNoticeFirstDownload;
                case "DownloadNoticeEveryDownload":
                    return DownloadNoticeEveryDownload;
                case "UploadFailure":
                    return UploadFailure;
                case "UploadSuccess":
                    return UploadSuccess;
                case "FirstDownload":
                    return FirstDownload;
                case "EveryDownload":
                    return EveryDownload;

                case "AttachmentCountIs":
                    return AttachmentCountIs;
                case "SizeOfAllAttachmentsIs":
                    return SizeOfAllAttachmentsIs;
                case "SizeOfAnyAttachmentIs":
                    return SizeOfAnyAttachmentIs;
                case "MustCheckOption":
                    return MustCheckOption;



                case "MessagePriorityIs":
                    return MessagePriorityIs;
                case "MessageSensitivityIs":
                    return MessageSensitivityIs;
            }
            // Unmatched keys go to LocalizationEn with the caller's original object.
            return base.FromKey(key);
        }
    }
}
