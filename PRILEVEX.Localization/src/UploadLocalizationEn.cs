/*
 * Supplies the English texts for the upload screens, each as a read-only property and again
 * through FromKey, which maps a key object to the same text by name. FromKey returns null for null
 * or empty keys and hands keys holding braces or square brackets to FromKeyedString. It returns
 * keys with inner spaces as their own text, and otherwise looks the derived name up in its switch,
 * deferring to the base class for names it lacks. The properties and the switch hold separate
 * copies of each string, so an edited text has to be changed in both places.
 */
#pragma warning disable 1591
using System.Linq;

namespace PRILEVEX.Localization {

  /// <summary>
  /// Derives from LocalizationEn, so any name missing from the switch below reaches that class's
  /// FromKey.
  /// </summary>
  public class UploadLocalizationEn : LocalizationEn, IUploadLocalization {
    public string EmailAddressRequired {get { return "Email address is required"; } }
	public string SubjectRequired { get { return "Subject is required"; } }
    /// <summary>
    /// Address yields an empty string rather than null; FromKey("Address") returns the same empty
    /// string, which differs from the null returned for a null or empty key.
    /// </summary>
    public string Address { get { return ""; } }
	public string SendUploadNotification { get { return "Send notification to sender:"; } }
	public string ExpirationRequired { get { return "Expiration required"; } }
	public string InvalidExpiration { get { return "Invalid expiration"; } }
	public string MaxDownloads {get { return "Max downloads per recipient"; } }
	public string SendDownloadNotice { get { return "Send download notice"; } }
	public string StepTwo {get { return "Who do you want to send files to?"; } }
	public string AddMessage {get { return "Add a message"; } }
	public string Optional {get { return "optional"; } }
	public string AdjustTransferSettings {get { return "Adjust Transfer Settings"; } }
	public string ExpireAfter {get { return "Expire after"; } }
	public string UploadSuccess { get { return "Send notification when upload succeeds"; } }
	public string UploadFailure { get { return "Send notification when upload fails"; } }
	public string NewTransferTitle {get { return "New Transfer"; } }
	public string AttachFileButton {get { return "Attach a file"; } }
	public string UploadingFile {get { return "Uploading File…"; } }
    public string FileUploadError {get { return "Error uploading file"; } }
	public string RemovingFile { get { return "Removing File…"; } }
	public string SelectFilesTitle { get { return "Select files you want to send"; } }
	public string UpTo1Gb { get { return "Up to 1GB per file"; } }
	public string ModalButtonTypeCancel { get { return "Cancel"; } }
	public string ModalButtonTypeSave { get { return "Save"; } }
	public string ModalButtonTypeDone { get { return "Done"; } }
	public string To {get { return "To (email)"; } }
	public string FileAddedSuccessfully { get { return "added successfully"; } }
	public string SubjectTooLong {get { return "Please use a shorter subject template"; } }
	public string ExpireAfterSimple { get { return "Expire After:"; } }
	public string IsAnInvalid {get { return "is an invalid"; } }
	public string MessageRequired { get { return "Message is required"; } }
	public string RecipientRequired { get { return "Recipient required"; } }
	public string RecipientTooLong {get { return "List of recipients is too long"; } }
    public string NameTooLong { get { return "Name is too long"; } }

    /// <summary>
    /// The checks run in a fixed order: null or empty, then braces or brackets, then inner spaces,
    /// then the switch. Moving one changes which branch a key such as "{To}" or "Save changes"
    /// reaches.
    /// </summary>
    public override string FromKey(object key) {
      // Only a key whose runtime type is exactly string is tested for emptiness. A whitespace-only
      // string such as "  " passes here, trims to a text with no space, and ends in the default
      // branch.
      if (key == null || (key.GetType() == typeof(string) && string.IsNullOrEmpty((string)key))) { return null; }
      // Enum keys are prefixed with their type name, so a value Cancel of an enum named
      // ModalButtonType becomes "ModalButtonTypeCancel"; other keys use ToString unchanged.
      var name = (key.GetType().IsEnum) ? key.GetType().Name + key.ToString() : key.ToString();
      // Tested on the raw ToString rather than on name, and before the switch, so such a key never
      // matches a case below.
      if (key.ToString().Contains("{") || key.ToString().Contains("[")) { return FromKeyedString(key.ToString()); }
      // Trim only strips the ends: "Save changes" is returned as given, while " Save " has no
      // inner space, reaches the switch untrimmed and matches no case.
      if (key.ToString().Trim().Contains(' ')) { return key.ToString(); }

      switch (name) {
        case "EmailAddressRequired": return "Email address is required";
        case "SubjectRequired": return "Subject is required";
        case "Address": return "";
        case "SendUploadNotification": return "Send notification to sender:";
        case "ExpirationRequired": return "Expiration required";
        case "InvalidExpiration": return "Invalid expiration";
        case "MaxDownloads": return "Max downloads per recipient";
        case "SendDownloadNotice": return "Send download notice";
        case "StepTwo": return "Who do you want to send files to?";
        case "AddMessage": return "Add a message";
        case "Optional": return "optional";
        case "AdjustTransferSettings": return "Adjust Transfer Settings";
        case "ExpireAfter": return "Expire after";
        case "UploadSuccess": return "Send notification when upload succeeds";
        case "UploadFailure": return "Send notification when upload fails";
        case "NewTransferTitle": return "New Transfer";
        case "AttachFileButton": return "Attach a file";
        case "UploadingFile": return "Uploading File…";
        case "FileUploadError": return "Error uploading file";
        case "RemovingFile": return "Removing File…";
        case "SelectFilesTitle": return "Select files you want to send";
        case "UpTo1Gb": return "Up to 1GB per file";
        case "ModalButtonTypeCancel": return "Cancel";
        case "ModalButtonTypeSave": return "Save";
        case "ModalButtonTypeDone": return "Done";
        case "To": return "To (email)";
        case "FileAddedSuccessfully": return "added successfully";
        case "SubjectTooLong": return "Please use a shorter subject template";
        case "ExpireAfterSimple": return "Expire After:";
        case "IsAnInvalid": return "is an invalid";
        case "MessageRequired": return "Message is required";
        case "RecipientRequired": return "Recipient required";
        case "RecipientTooLong": return "List of recipients is too long";
        case "NameTooLong": return "Name is too long";
        // Passes the original key, not the derived name, so the base class receives the enum value
        // or string as it arrived.
        default: return base.FromKey(key);
      }
    }
  }
}
#pragma warning restore 1591
