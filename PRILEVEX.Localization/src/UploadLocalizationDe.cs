/*
 * Supplies German texts for the upload and send form: validation messages, field labels, progress
 * notes, button captions and settings labels. Each is a property and is repeated as a FromKey case
 * keyed by the property name. Some entries are fragments combined with other text, such as the
 * phrase ending in "ungültige". FromKey returns null for null or empty keys, sends braced or
 * bracketed keys to FromKeyedString, returns keys with an inner space as written, and passes names
 * it does not list to LocalizationDe.
 */
using System;
using System.Linq;

namespace PRILEVEX.Localization
{
    /// <summary>
    /// Member set matches UploadLocalizationEn. Every property string is duplicated in the FromKey
    /// switch, so both copies must change together.
    /// </summary>
    public class UploadLocalizationDe : LocalizationDe, IUploadLocalization
    {

        public string EmailAddressRequired
        {
            get
            {
                return "E-Mail Adresse ist erforderlich";
            }
        }

        public string SubjectRequired
        {
            get
            {
                return "Betreff erforderlich";
            }
        }

        /// <summary>
        /// Empty text, not null. FromKey("Address") gives the same empty string.
        /// </summary>
        public string Address
        {
            get
            {
                return "";
            }
        }

        public string SendUploadNotification
        {
            get
            {
                return "Sende Benachrichtigung an Absender:";
            }
        }

        public string ExpirationRequired
        {
            get
            {
                return "Ablaufdatum erforderlich";
            }
        }

        public string InvalidExpiration
        {
            get
            {
                return "Ungültiges Ablaufdatum";
            }
        }

        public string MaxDownloads
        {
            get
            {
                return "Max. Downloads pro Empfänger";
            }
        }

        public string SendDownloadNotice
        {
            get
            {
                return "Download Benachrichtigung senden";
            }
        }

        public string StepTwo
        {
            get
            {
                return "An wen wollen Sie die Dateien senden?";
            }
        }

        public string AddMessage
        {
            get
            {
                return "Fügen Sie eine Nachricht ein";
            }
        }

        public string Optional
        {
            get
            {
                return "optional";
            }
        }

        public string AdjustTransferSettings
        {
            get
            {
                return "Einstellungen zu Dateiübertragungen anpassen";
            }
        }

        public string ExpireAfter
        {
            get
            {
                return "Laufen ab nach";
            }
        }

        public string UploadSuccess
        {
            get
            {
                return "Benachrichtigung senden, wenn Upload erfolgreich";
            }
        }

        public string UploadFailure
        {
            get
            {
                return "Benachrichtigung senden, wenn Upload fehlgeschlagen";
            }
        }

        public string NewTransferTitle
        {
            get
            {
                return "Neue Übertragung";
            }
        }

        public string AttachFileButton
        {
            get
            {
                return "Datei anhängen";
            }
        }

        public string UploadingFile
        {
            get
            {
                return "Lade Datei...";
            }
        }

        public string FileUploadError
        {
            get
            {
                return "Fehler beim Hochladen der Datei";
            }
        }

        public string RemovingFile
        {
            get
            {
                return "Entferne Datei...";
            }
        }

        public string SelectFilesTitle
        {
            get
            {
                return "Wählen Sie die Dateien die Sie senden möchten";
            }
        }

        /// <summary>
        /// States a 1 GB per-file limit as wording only. No size is checked in this class.
        /// </summary>
        public string UpTo1Gb
        {
            get
            {
                return "Bis zu 1 GB pro Datei";
            }
        }

        /// <summary>
        /// With the two captions below, this forms a set of three modal button labels.
        /// </summary>
        public string ModalButtonTypeCancel
        {
            get
            {
                return "Abbrechen";
            }
        }

        public string ModalButtonTypeSave
        {
            get
            {
                return "Speichern";
            }
        }

        public string ModalButtonTypeDone
        {
            get
            {
                return "Erledigt";
            }
        }

        public string To
        {
            get
            {
                return "An (E-Mail)";
            }
        }

        public string FileAddedSuccessfully
        {
            get
            {
                return "erfolgreich hinzugefügt";
            }
        }

        public string SubjectTooLong
        {
            get
            {
                return "Bitte benutzen Sie ein kürzeres Betreff Template";
            }
        }

        public string ExpireAfterSimple
        {
            get
            {
                return "Läuft aus nach dem:";
            }
        }

        /// <summary>
        /// Ends on an adjective without its noun, so the caller has to append the word it
        /// describes.
        /// </summary>
        public string IsAnInvalid
        {
            get
            {
                return "Ist eine ungültige";
            }
        }

        public string MessageRequired
        {
            get
            {
                return "nachricht wird benötigt";
            }
        }

        public string RecipientRequired
        {
            get
            {
                return "Empfänger erforderlich";
            }
        }

        public string RecipientTooLong
        {
            get
            {
                return "Liste der Empfänger ist zu lang";
            }
        }

        public string NameTooLong
        {
            get
            {
                return "Name ist zu lang";
            }
        }

        
        /// <summary>
        /// Turns an upload key into German text. Checks run in order and return at the first hit:
        /// null or empty, brackets, inner space, exact name, base class.
        /// </summary>
        public override string FromKey(object key)
        {
            // Must come before GetType and ToString, which would fail on null. A non-string key
            // with empty text is not caught here.
            if (key == null || (key.GetType() == typeof(String) && String.IsNullOrEmpty((String)key)))
            {
                return null;
            }

            // Enum keys are prefixed with their type name. A value Cancel of an enum type named
            // ModalButtonType would build "ModalButtonTypeCancel" and match that case below, while
            // the same value of another enum type would not.
            String stringKey = key.GetType().IsEnum ? key.GetType().Name + key.ToString() : key.ToString();

            // Uses the key's own text, not stringKey. Because it precedes the space test,
            // bracketed keys with spaces still go to FromKeyedString.
            if (key.ToString().Contains("{") || key.ToString().Contains("["))
            {
                return FromKeyedString(key.ToString());
            }

            // A key with an inner space is treated as finished text and returned untrimmed. " To "
            // has none after trimming, reaches the switch with its spaces and matches no case.
            if (key.ToString().Trim().Contains(' '))
            {
                return key.ToString();
            }

            // Exact, case-sensitive name match.
            switch (stringKey)
            {
                case "EmailAddressRequired":
                    return "E-Mail Adresse ist erforderlich";
                case "SubjectRequired":
                    return "Betreff erforderlich";
                // Empty string rather than null, so callers can tell a known empty entry from the
                // null given for an empty key.
                case "Address":
                    return "";
                case "SendUploadNotification":
                    return "Sende Benachrichtigung an Absender:";
                case "ExpirationRequired":
                    return "Ablaufdatum erforderlich";
                case "InvalidExpiration":
                    return "Ungültiges Ablaufdatum";
                case "MaxDownloads":
                    return "Max. Downloads pro Empfänger"; 
                case "SendDownloadNotice":
                    return "Download Benachrichtigung senden";
                case "StepTwo":
                    return "An wen wollen Sie die Dateien senden?";
                case "AddMessage":
                    return "Fügen Sie eine Nachricht ein";
                case "Optional":
                    return "optional";
                case "AdjustTransferSettings":
                    return "Einstellungen zu Dateiübertragungen anpassen";
                case "ExpireAfter":
                    return "Laufen ab nach";
                case "UploadSuccess":
                    return "Benachrichtigung senden, wenn Upload erfolgreich";
                case "UploadFailure":
                    return "Benachrichtigung senden, wenn Upload fehlgeschlagen";
                case "NewTransferTitle":
                    return "Neue Übertragung";
                case "AttachFileButton":
                    return "Datei anhängen";
                case "UploadingFile":
                    return "Lade Datei...";
                case "FileUploadError":
                    return "Fehler beim Hochladen der Datei";
                case "RemovingFile":
                    return "Entferne Datei...";
                case "SelectFilesTitle":
                    return "Wählen Sie die Dateien die Sie senden möchten";
                case "UpTo1Gb":
                    return "Bis zu 1 GB pro Datei";
                // These three names are the ones an enum key would produce under the type-name
                // prefix rule.
                case "ModalButtonTypeCancel":
                    return "Abbrechen";
                case "ModalButtonTypeSave":
                    return "Speichern";
                case "ModalButtonTypeDone":
                    return "Erledigt";
                case "To":
                    return "An (E-Mail)";
                case "FileAddedSuccessfully":
                    return "erfolgreich hinzugefügt";
                case "SubjectTooLong":
                    return "Bitte benutzen Sie ein kürzeres Betreff Template";
                case "ExpireAfterSimple":
                    return "Läuft aus nach dem:";
                case "IsAnInvalid":
                    return "Ist eine ungültige";
                case "MessageRequired":
                    return "nachricht wird benötigt";
                case "RecipientRequired":
                    return "Empfänger erforderlich";
                case "RecipientTooLong":
                    return "Liste der Empfänger ist zu lang";
                case "NameTooLong":
                    return "Name ist zu lang";
                default:
                    // Unlisted names fall back to LocalizationDe.FromKey.
                    return base.FromKey(key);
            }
        }
    }
}
