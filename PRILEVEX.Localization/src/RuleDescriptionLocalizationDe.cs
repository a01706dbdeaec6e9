/*
 * Supplies the German wording for the parts of a rule description: who a rule applies to, which
 * message directions it checks, attachment kinds, download limits, notification choices and
 * condition phrases. Each text is a read-only property that returns a fixed literal. FromKey finds
 * the same texts by key, turning an enum value or a string into a property name and comparing it
 * in a switch. Keys the switch does not know go on to the German base class, so general texts stay
 * reachable through this object too.
 */
using System;
using System.Linq;

namespace PRILEVEX.Localization
{
    /// <summary>
    /// The properties hold no state and each call returns the same literal, so the order in which
    /// they are read never matters.
    /// </summary>
    public class RuleDescriptionLocalizationDe : LocalizationDe, IRuleDescriptionLocalization
    {
        public string AppliesTo { get { return "Diese Regel gilt für"; } }
        public string AllUsers { get { return "alle Benutzer"; } }
        public string SelectedUsers { get { return "ausgewählte Benutzer"; } }
        public string AndChecks { get { return "und überprüft"; } }

        /// <summary>
        /// FromKey reaches these from enum values by joining type name and member name: a value
        /// whose enum type is named RuleDirection and which prints as InternallySent becomes
        /// "RuleDirectionInternallySent" and returns "intern verschickten".
        /// </summary>
        public string RuleDirectionInternallySent { get { return "intern verschickten"; } }
        public string RuleDirectionInternallyReceived { get { return "intern empfangen"; } }
        public string RuleDirectionExternallySent { get { return "extern gesendeten"; } }
        public string RuleDirectionExternallyReceived { get { return "extern empfangenen"; } }
        public string RuleDirectionAllInternal { get { return "intern"; } }
        public string RuleDirectionAllExternal { get { return "extern"; } }
        public string RuleDirectionAllSent { get { return "geschickt"; } }
        public string RuleDirectionAllReceived { get { return "empfangen"; } }
        public string RuleDirectionAll { get { return "alle"; } }

        public string Messages { get { return "Nachrichten"; } }
        public string And { get { return "und"; } }
        public string When { get { return "Wenn"; } }
        public string Or { get { return "oder"; } }
        public string ExceptIf { get { return "Außer wenn"; } }
        public string ThenItReplaces { get { return "Dann ersetzt es"; } }

        public string RuleAttachmentTypeAllAttachments { get { return "alle Anhänge"; } }
        public string RuleAttachmentTypeInlineAttachmentsOnly { get { return "eingebettete Anhänge"; } }
        public string RuleAttachmentTypeStandardAttachmentsOnly { get { return "Standard-Anhänge"; } }

        public string WithLinksSoThat { get { return "mit Links, so dass"; } }
        public string Anyone { get { return "jeder"; } }
        public string AuthenticatedRecipients { get { return "authentifizierten Empfängern"; } }

        public string CanDownloadThemUpTo { get { return "sie herunterladen können bis zu"; } }
        public string TimesOverTheNext { get { return "Male über die nächste"; } }

        public string WithNoNotifications { get { return "ohne Benachrichtigung"; } }
        public string WithSenderNotificationsFor { get { return "mit dem Absender den Empfang von Benachrichtigungen"; } }

        /// <summary>
        /// An empty string, not null, comes back for this key, whereas FromKey returns null for a
        /// null or empty key, so code that tests the result for null treats the two cases
        /// differently.
        /// </summary>
        public string DownloadNoticeNone { get { return ""; } }
        public string DownloadNoticeFirstDownload { get { return "ersten Download"; } }
        public string DownloadNoticeEveryDownload { get { return "jeder Download"; } }
        public string UploadFailure { get { return "Upload gescheitert"; } }
        public string UploadSuccess { get { return "Upload erfolgreich"; } }

        /// <summary>
        /// These are separate from the DownloadNotice pair above, and the German endings differ
        /// (erster versus ersten), so using one key in place of the other changes the wording.
        /// </summary>
        public string FirstDownload { get { return "erster Download"; } }
        public string EveryDownload { get { return "jeder Download"; } }

        public string AttachmentCountIs { get { return "Anzahl Dateianhänge ist"; } }
        public string SizeOfAllAttachmentsIs { get { return "Größe aller Dateianhänge ist"; } }
        public string SizeOfAnyAttachmentIs { get { return "Größe eines Dateianhangs ist"; } }
        public string MustCheckOption { get { return "Sie müssen mindestens eine Option auswählen"; } }

        public string MessagePriorityIs { get { return "Nachrichten Priorität ist"; } }
        public string MessageSensitivityIs { get { return "Nachrichten Vertraulichkeit ist"; } }

        /// <summary>
        /// Looks a key up in a fixed order: reject null or empty text, build the lookup name, pass
        /// templated or spaced text through, then match the switch and fall back to the base class.
        /// The order decides mixed cases. For example, "Regel {0} aktiv" has both a brace and
        /// spaces, and it goes to FromKeyedString because the brace test runs first.
        /// </summary>
        public override string FromKey(object key)
        {
            // Only a null key or a zero-length string stops here. A key of only spaces passes,
            // finds no inner space once trimmed, matches no case and ends in base.FromKey.
            if (key == null || (key.GetType() == typeof(string) && String.IsNullOrEmpty((string)key))) return null;

            // An enum value gets its type name in front, so members with the same name in
            // different enums stay apart. Any other object uses its ToString text, so the int 5
            // becomes "5", matches no case and goes to the base class.
            var stringkey = key.GetType().IsEnum ? key.GetType().Name + key.ToString() : key.ToString();

            // FromKeyedString is inherited. The test reads key.ToString() rather than stringkey,
            // so for an enum value only the member name is checked for braces or brackets.
            if (key.ToString().Contains("{") || key.ToString().Contains("[")) return FromKeyedString(key.ToString());

            // Text that still has a space inside after trimming counts as finished wording and is
            // returned as given. " When " has outer spaces only, so it goes on to the switch,
            // where it matches nothing because stringkey was never trimmed.
            if (key.ToString().Trim().Contains(' ')) return key.ToString();

            // C# string switches compare ordinally and case-sensitively, so a key must spell the
            // property name exactly; "appliesto" misses every case.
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
            // The original key object is passed on, not the prefixed stringkey, so the base class
            // sees the key exactly as the caller gave it.
            return base.FromKey(key);
        }
    }
}
