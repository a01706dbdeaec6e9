/*
 * German labels for an email template editor: names of merge fields a user can insert, preview and
 * reset prompts, length warnings for each template part, and notes on sending HTML and plain text.
 * The forty-one properties and the forty-one switch labels in FromKey carry the same name-to-text
 * pairs, so the text can be read either by property or by key. FromKey returns null for empty
 * keys, forwards braced or bracketed keys to FromKeyedString and echoes keys containing spaces.
 * Unmatched names go to LocalizationDe.FromKey.
 */
using System;
using System.Linq;

namespace PRILEVEX.Localization
{
    public class TemplateLocalizationDe : LocalizationDe, ITemplateLocalization
    {
        public string Notification { get { return "Benachrichtigung"; } }
        public string HtmlBody { get { return "HTML Body"; } }
        /// <summary>
        /// Each MergeField property name is also a FromKey label, so the key "MergeFieldUserName"
        /// resolves to "Benutzername" just as the property does.
        /// </summary>
        public string MergeFieldToName { get { return "An Name"; } }
        public string MergeFieldToNameGeneric { get { return "An allgemeinen Namen"; } }
        public string MergeFieldDownloadedByName { get { return "Heruntergeladen von"; } }
        public string MergeFieldFromName { get { return "Von Name"; } }
        public string MergeFieldInitialSenderName { get { return "Initialer Absendername"; } }
        public string MergeFieldDateAndTime { get { return "Datum und Uhrzeit"; } }
        public string MergeFieldFileName { get { return "Dateiname"; } }
        public string MergeFieldFileList { get { return "Dateiliste"; } }
        public string MergeFieldOptionalFileList { get { return "Optionale Dateiliste"; } }
        public string MergeFieldIpAddress { get { return "IP Adresse"; } }
        public string MergeFieldMessage { get { return "Nachricht"; } }
        public string MergeFieldOptionalMessage { get { return "Optionale Nachricht"; } }
        public string MergeFieldCreateAccountLink { get { return "Link für Benutzerkonto erstellen"; } }
        public string MergeFieldResetPasswordLink { get { return "Link für Kennwort zurücksetzen"; } }
        public string MergeFieldTransferSubject { get { return "Übertragen Thema"; } }
        public string MergeFieldActivationLink { get { return "Aktivierungs-Link"; } }
        public string MergeFieldFromEmail { get { return "Von E-Mail"; } }
        public string MergeFieldUserName { get { return "Benutzername"; } }
        public string Preview { get { return "Vorschau"; } }
        /// <summary>
        /// ResetConfirmation, WasResetToDefault and WasSaved return German sentences; the same
        /// names given to FromKey return the same sentences through the switch.
        /// </summary>
        public string ResetConfirmation { get { return "Sind Sie sicher, dass Sie diese Vorlage zurücksetzen wollen? Alle Änderungen werden verloren gehen."; } }
        public string WasResetToDefault { get { return "Das Template wurde zurückgesetzt"; } }
        public string WasSaved { get { return "Das Template wurde gespeichert"; } }
        public string BodyTooLong { get { return "Bitte benutzen Sie ein kürzeres 'HTML Body Template'"; } }
        public string SubjectTooLong { get { return "Bitte benutzen Sie ein kürzeres Betreff Template"; } }
        public string SenderTooLong { get { return "Bitte benutzen Sie ein kürzeres Absender Template"; } }
        public string TextBodyTooLong { get { return "Bitte benutzen Sie ein kürzeres 'Body' Template"; } }
        public string MessageBodyPlain { get { return "Nachricht Hauptteil (Nur Text Version)"; } }
        public string EditorNote1 { get { return "Hinweis: Die E-Mail wird im HTML Format und als 'nur Text' verschickt, so dass diese von allen E-Mail Programmen korrekt dargestellt werden kann."; } }
        public string EditorNote2 { get { return "Allerdings können Sie die 'nur Text' Version leer lassen. In diesem Falle wird nur die HTML Version versendet."; } }
        public string MergeFieldSignature { get { return "Signatur"; } }
        public string RichTextVersion { get { return "Rich Text Version:"; } }
        public string PlainTextVersion { get { return "Plain Text Version:"; } }
        public string MergeFieldDownloadAuthenticationMode { get { return "Authentifikationsmethode für den Download"; } }
        public string MergeFieldDaysUntilTransferExpiration { get { return "Resttage bis zum Ablauf der Downloadmöglichkeit"; } }
        public string MergeFieldExpiryDatesForEveryAttachment { get { return "Ablaufdaten für jeden Anhang"; } }
        public string MergeFieldDateWhenTransferExpires { get { return "Ablaufdatum der Sendung"; } }
        public string MergeFieldFileExpirationDate { get { return "Ablaufdatum der Datei "; } }
        public string MergeFieldRemainingDownloads { get { return "Noch verfügbare Anzahl der Downloads"; } }
        public string InsertField { get { return "Feld einfügen"; } }

        /// <summary>
        /// The result comes from one of five paths, tested in order: null, FromKeyedString, the key
        /// text itself, a label in the switch, or base.FromKey.
        /// </summary>
        public override string FromKey(object key)
        {
            // The cast to string is reached only when the runtime type is exactly string, so the
            // empty test never sees another type.
            if (key == null || (key.GetType() == typeof(string) && String.IsNullOrEmpty((string)key)))
            {
                return null;
            }

            // Enum keys are matched as type name plus member name. Member FileName of an enum
            // named MergeField gives "MergeFieldFileName" and so "Dateiname"; a bare member name
            // matches only if it equals a label on its own.
            var keyString = (key.GetType().IsEnum ? key.GetType().Name + key.ToString() : key.ToString());

            // Checked before the space test, so a key such as "Von {0}" reaches FromKeyedString
            // even though it also contains a space.
            if (key.ToString().Contains("{") || key.ToString().Contains("["))
                //is a formatted key!
                return FromKeyedString(key.ToString());

            // A spaced key is returned as given even if it reads like a translation: "Feld
            // einfügen" comes back unchanged here instead of being treated as the InsertField
            // label.
            if (key.ToString().Trim().Contains(' '))
                //it's a plain string
                return key.ToString();

            // String labels match ordinally and case-sensitively. The labels follow the property
            // order, and adding a property means adding a label with an identical text here for
            // the key lookup to find it.
            switch (keyString)
            {
                case "Notification":
					return "Benachrichtigung";
                case "HtmlBody":
					return "HTML Body";
                case "MergeFieldToName":
					return "An Name";
                case "MergeFieldToNameGeneric":
					return "An allgemeinen Namen";
                case "MergeFieldDownloadedByName":
					return "Heruntergeladen von";
                case "MergeFieldFromName":
					return "Von Name";
                case "MergeFieldInitialSenderName":
					return "Initialer Absendername";
                case "MergeFieldDateAndTime":
					return "Datum und Uhrzeit";
                case "MergeFieldFileName":
					return "Dateiname";
                case "MergeFieldFileList":
					return "Dateiliste";
                case "MergeFieldOptionalFileList":
					return "Optionale Dateiliste";
                case "MergeFieldIpAddress":
					return "IP Adresse";
                case "MergeFieldMessage":
					return "Nachricht";
                case "MergeFieldOptionalMessage":
					return "Optionale Nachricht";
                case "MergeFieldCreateAccountLink":
					return "Link für Benutzerkonto erstellen";
                case "MergeFieldResetPasswordLink":
					return "Link für Kennwort zurücksetzen";
                case "MergeFieldTransferSubject":
					return "Übertragen Thema";
                case "MergeFieldActivationLink":
					return "Aktivierungs-Link";
                case "MergeFieldFromEmail":
					return "Von E-Mail";
                case "MergeFieldUserName":
					return "Benutzername";
                case "Preview":
					return "Vorschau";
                case "ResetConfirmation":
					return "Sind Sie sicher, dass Sie diese Vorlage zurücksetzen wollen? Alle Änderungen werden verloren gehen.";
                case "WasResetToDefault":
					return "Das Template wurde zurückgesetzt";
                case "WasSaved":
					return "Das Template wurde gespeichert";
                case "BodyTooLong":
					return "Bitte benutzen Sie ein kürzeres 'HTML Body Template'";
                case "SubjectTooLong":
					return "Bitte benutzen Sie ein kürzeres Betreff Template";
                case "SenderTooLong":
					return "Bitte benutzen Sie ein kürzeres Absender Template";
                case "TextBodyTooLong":
					return "Bitte benutzen Sie ein kürzeres 'Body' Template";
                case "MessageBodyPlain":
					return "Nachricht Hauptteil (Nur Text Version)";
                // EditorNote1 and EditorNote2 are two separate labels, and each returns its own
                // sentence.
                case "EditorNote1":
					return "Hinweis: Die E-Mail wird im HTML Format und als 'nur Text' verschickt, so dass diese von allen E-Mail Programmen korrekt dargestellt werden kann.";
                case "EditorNote2":
					return "Allerdings können Sie die 'nur Text' Version leer lassen. In diesem Falle wird nur die HTML Version versendet.";
                case "MergeFieldSignature":
					return "Signatur";
                case "RichTextVersion":
					return "Rich Text Version:";
                case "PlainTextVersion":
					return "Plain Text Version:";
                case "MergeFieldDownloadAuthenticationMode":
					return "Authentifikationsmethode für den Download";
                case "MergeFieldDaysUntilTransferExpiration":
					return "Resttage bis zum Ablauf der Downloadmöglichkeit";
                case "MergeFieldExpiryDatesForEveryAttachment":
					return "Ablaufdaten für jeden Anhang";
                case "MergeFieldDateWhenTransferExpires":
					return "Ablaufdatum der Sendung";
                case "MergeFieldFileExpirationDate":
					return "Ablaufdatum der Datei ";
                case "MergeFieldRemainingDownloads":
					return "Noch verfügbare Anzahl der Downloads";
                case "InsertField":
					return "Feld einfügen";
                // Reached by any name with a different letter case or outer padding, by a number
                // key's digits, and by enum keys whose type name plus member name matches no
                // label.
                default:
					return base.FromKey(key);
            }
        }
    }
}
