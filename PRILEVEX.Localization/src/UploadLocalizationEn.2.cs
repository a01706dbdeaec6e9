/*
 * Supplies English texts for the upload and send form: validation messages, field labels, progress
 * notes, button captions and transfer settings. Each appears as a property and again as a FromKey
 * case keyed by the property name. Some entries are fragments joined with other text, such as the
 * phrase ending in "invalid". FromKey returns null for null or empty keys, routes braced or
 * bracketed keys to FromKeyedString, returns keys containing an inner space as written, and hands
 * unknown names to LocalizationEn.
 */
using System;
using System.Linq;

namespace PRILEVEX.Localization
{
    /// <summary>
    /// English counterpart of UploadLocalizationDe. Each property string is repeated in the FromKey
    /// switch, and the two must stay identical.
    /// </summary>
    public class UploadLocalizationEn : LocalizationEn, IUploadLocalization
    {
        public string EmailAddressRequired
        {
            get
            {
                return "Email address is required";
            }
        }

        public string SubjectRequired
        {
            get
            {
                return "Subject is required";
            }
        }

        /// <summary>
        /// Empty text rather than null. The "Address" key in FromKey returns the same empty string.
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
                return "Send upload notification to sender:";
            }
        }

        public string ExpirationRequired
        {
            get
            {
                return "Expiry date is required";
            }
        }

        public string InvalidExpiration
        {
            get
            {
                return "Invalid Expiration Date";
            }
        }

        /// <summary>
        /// Label only. No download count is stored or checked here.
        /// </summary>
        public string MaxDownloads
        {
            get
            {
                return "Maximum number of downloads per recipient";
            }
        }

        public string SendDownloadNotice
        {
            get
            {
                return "Send download notice";
            }
        }

        public string StepTwo
        {
            get
            {
                return "Who do you want to send the files to?";
            }
        }

        public string AddMessage
        {
            get
            {
                return "Add a message";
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
                return "Adjust file transfer settings";
            }
        }

        public string ExpireAfter
        {
            get
            {
                return "Expire after";
            }
        }

        public string UploadSuccess
        {
            get
            {
                return "Upload success";
            }
        }

        public string UploadFailure
        {
            get
            {
                return "Upload failure";
            }
        }

        public string NewTransferTitle
        {
            get
            {
                return "Send / Share";
            }
        }

        public string AttachFileButton
        {
            get
            {
                return "Attach a file";
            }
        }

        public string UploadingFile
        {
            get
            {
                return "Uploading the file...";
            }
        }

        public string FileUploadError
        {
            get
            {
                return "Error uploading file";
            }
        }

        public string RemovingFile
        {
            get
            {
                return "Removing the file...";
            }
        }

        public string SelectFilesTitle
        {
            get
            {
                return "Select the files you want to send";
            }
        }

        /// <summary>
        /// Wording for a 1 GB per-file limit. This class enforces no size.
        /// </summary>
        public string UpTo1Gb
        {
            get
            {
                return "Up to 1 GB per file";
            }
        }

        /// <summary>
        /// First of three modal button captions: Cancel, Save and Done.
        /// </summary>
        public string ModalButtonTypeCancel
        {
            get
            {
                return "Cancel";
            }
        }

        public string ModalButtonTypeSave
        {
            get
            {
                return "Save";
            }
        }

        public string ModalButtonTypeDone
        {
            get
            {
                return "Done";
            }
        }

        public string To
        {
            get
            {
                return "To (email)";
            }
        }

        public string FileAddedSuccessfully
        {
            get
            {
                return "Successfully added";
            }
        }

        public string SubjectTooLong
        {
            get
            {
                return "Please use a shorter subject template";
            }
        }

        public string ExpireAfterSimple
        {
            get
            {
                return "Expires at:";
            }
        }

        /// <summary>
        /// Ends on "invalid" with no noun, so the caller appends what is invalid, for example
        /// giving "Is an invalid" followed by a field name.
        /// </summary>
        public string IsAnInvalid
        {
            get
            {
                return "Is an invalid";
            }
        }

        public string MessageRequired
        {
            get
            {
                return "Message cannot be blank";
            }
        }

        public string RecipientRequired
        {
            get
            {
                return "Recipient required";
            }
        }

        public string RecipientTooLong
        {
            get
            {
                return "Recipient list is too long";
            }
        }

        public string NameTooLong
        {
            get
            {
                return "Name is too long";
            }
        }

        
        /// <summary>
        /// Resolves an upload key to English text through ordered checks: null or empty, brackets,
        /// inner space, exact name, base class. The first check that applies returns.
        /// </summary>
        public override string FromKey(object key)
        {
            // Rejects null before any member call on the key. Only a string key can be seen as
            // empty.
            if (key == null || (key.GetType() == typeof(String) && String.IsNullOrEmpty((String)key)))
            {
                return null;
            }

            // Enum values are matched as type name plus value name. A value Save of an enum type
            // named ModalButtonType gives "ModalButtonTypeSave" and lands on that case.
            String stringKey = key.GetType().IsEnum ? key.GetType().Name + key.ToString() : key.ToString();

            // Looks at the raw key text, before the space check, so "{a b}" goes to
            // FromKeyedString and is not echoed.
            if (key.ToString().Contains("{") || key.ToString().Contains("["))
            {
                return FromKeyedString(key.ToString());
            }

            // Keys containing an inner space come back unchanged: "Send now" returns "Send now".
            if (key.ToString().Trim().Contains(' '))
            {
                return key.ToString();
            }

            // Ordinal, case-sensitive comparison with the property names.
            switch (stringKey)
            {
                case "EmailAddressRequired":
                    return "Email address is required";
                case "SubjectRequired":
                    return "Subject is required";
                // Empty string, not null, the same as the Address property.
                case "Address":
                    return "";
                case "SendUploadNotification":
                    return "Send upload notification to sender:";
                case "ExpirationRequired":
                    return "Expiry date is required";
                case "InvalidExpiration":
                    return "Invalid Expiration Date";
                case "MaxDownloads":
                    return "Maximum number of downloads per recipient";
                case "SendDownloadNotice":
                    return "Send download notice";
                case "StepTwo":
                    return "Who do you want to send the files to?";
                case "AddMessage":
                    return "Add a message";
                case "Optional":
                    return "optional";
                case "AdjustTransferSettings":
                    return "Adjust file transfer settings";
                case "ExpireAfter":
                    return "Expire after";
                case "UploadSuccess":
                    return "Upload success";
                case "UploadFailure":
                    return "Upload failure";
                case "NewTransferTitle":
                    return "Send / Share";
                case "AttachFileButton":
                    return "Attach a file";
                case "UploadingFile":
                    return "Uploading the file...";
                case "FileUploadError":
                    return "Error uploading file";
                case "RemovingFile":
                    return "Removing the file...";
                case "SelectFilesTitle":
                    return "Select the files you want to send";
                case "UpTo1Gb":
                    return "Up to 1 GB per file";
                // Target of the enum-prefix rule: these three names are what a ModalButtonType
                // enum key would produce.
                case "ModalButtonTypeCancel":
                    return "Cancel";
                case "ModalButtonTypeSave":
                    return "Save";
                case "ModalButtonTypeDone":
                    return "Done";
                case "To":
                    return "To (email)";
                case "FileAddedSuccessfully":
                    return "Successfully added";
                case "SubjectTooLong":
                    return "Please use a shorter subject template";
                case "ExpireAfterSimple":
                    return "Expires at:";
                case "IsAnInvalid":
                    return "Is an invalid";
                case "MessageRequired":
                    return "Message cannot be blank";
                case "RecipientRequired":
                    return "Recipient required";
                case "RecipientTooLong":
                    return "Recipient list is too long";
                case "NameTooLong":
                    return "Name is too long";
                default:
                    // Unknown names are resolved by LocalizationEn.FromKey.
                    return base.FromKey(key);
            }
        }

        /// <summary>
        /// Parameterless constructor with an empty body. Any setup on construction comes from the
        /// base class.
        /// </summary>
        public UploadLocalizationEn()
        {

        }
    }
}
