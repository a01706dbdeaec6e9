/*
 * Supplies the English texts of the widget screens: read-only properties for fixed labels and
 * messages, UsedWidgetLicenses for the license-count sentence, and FromKey for lookup by a key
 * object. FromKey turns a key into a name, filters out null or empty keys, routes keys with braces
 * or square brackets to FromKeyedString and returns keys with inner spaces as they are. Only then
 * does its switch map the name to the text its property also returns. Names the switch lacks go to
 * LocalizationEn, and since the fixed texts appear twice, edits have to touch both the property
 * and the case.
 */
#pragma warning disable 1591
using System.Linq;

namespace PRILEVEX.Localization {

  /// <summary>
  /// Derives from LocalizationEn, the same base as the English upload texts, so both fall back to
  /// that class's FromKey for names they lack.
  /// </summary>
  public class WidgetLocalizationEn : LocalizationEn, IWidgetLocalization {
    public string CustomMessage { get { return "Message"; } }
    public string EditableField { get { return "Editable field"; } }
    /// <summary>
    /// An empty string here and in its case, so callers get "" rather than null for this name.
    /// </summary>
    public string NonEditableFiled { get { return ""; } }
    public string YesNoByteYes { get { return "Yes"; } }
    public string YesNoByteNo { get { return "No"; } }
    public string UploadSuccessNotification { get { return "Upload Success Notification"; } }
    public string UploadFailureNotification { get { return "Upload Failure Notification"; } }
    public string HostDomain { get { return "Host Domain(s)"; } }
    public string HostDomainRequired { get { return "Host domains is required. If you want to allow all domains enter '*'"; } }
    public string HostDomainTooLong { get { return "Host domains too long"; } }
    public string Availability { get { return "Availability"; } }
    public string ExpireAfter { get { return "Expire after (days)"; } }
    public string ExpirationRequired { get { return "Expiration required"; } }
    public string InvalidExpiration { get { return "Invalid expiration"; } }
    public string MaxDownloads { get { return "Max downloads per recipient"; } }
    public string InvalidMaxDownloads { get { return "Invalid max downloads"; } }
    public string MaxLimitRequired { get { return "Max limit required"; } }
    public string UploadSuccess {  get { return "Upload success"; } }
    public string UploadFailure {  get { return "Upload failure"; } }
    public string SendDownloadNotice {  get { return "Send download notice"; } }
    public string AuthenticationMode { get { return "Download authentication mode"; } }
    public string RecipientRequired { get { return "Recipient required"; } }
    public string Name { get { return "Name"; } }
    public string Recipient { get { return "Recipient(s)"; } }
    public string IsInvalidRecipientAddress { get { return "is an invalid recipient address"; } }
    public string CreateWidget { get { return "Create Widget"; } }
    public string EditWidget { get { return "Edit Widget"; } }
    public string AvailabilityState { get { return "Status"; } }
    public string HtmlSnippet { get { return "HTML Snippet"; } }
    public string PerRecipient {  get { return "per recipient"; } }
    public string AddWidgetButton { get { return "Add Widget"; } }
    public string UnlimitedWidgetLicenses { get { return "You have unlimited widget licenses"; } }
    /// <summary>
    /// Builds the sentence by string concatenation: used 7 and total 25 give "You are using 7 out
    /// of the 25 available widget licenses", and a null argument becomes an empty string. The
    /// switch below has no matching case, so FromKey("UsedWidgetLicenses") falls to the base class
    /// instead.
    /// </summary>
    public string UsedWidgetLicenses(object used, object total) { return "You are using " + used + " out of the " + total + " available widget licenses"; }
    /// <summary>
    /// The WidgetAvailabilityState prefix of this and the next name is the form FromKey produces
    /// for enum keys of a type with that name.
    /// </summary>
    public string WidgetAvailabilityStateEnabled { get { return "Enabled"; } }
    public string WidgetAvailabilityStateDisabled { get { return "Disabled"; } }
    public string HostDomains { get { return "Host Domains"; } }
    public string Editable { get { return "Editable"; } }
    public string AttachFileButton { get { return "Attach a file"; } }
    public string UpTo1Gb { get { return "Up to 1GB per file"; } }
    public string NotInternalUserEmail { get { return "is not an internal user's address"; } }
    public string NotLicensedUserEmail { get { return "is not a licensed user's address"; } }
    public string JavascriptDisabledMessage { get { return "The widget cannot be loaded because your browser does not support JavaScript."; } }
    public string WidgetUnavaliableTitle { get { return "Widget unavailable"; } }
    public string WidgetUnavaliableMessage { get { return "This widget is invalid"; } }
    public string WidgetInvalidCompany { get { return "This widget is unavailable because the company is invalid"; } }
    public string WidgetDisabled { get { return "This widget is disabled"; } }
    public string WidgetUnavailableForDomain { get { return "Widget is not available for this domain"; } }
    public string WidgetNotLicensed { get { return "Widget is not available because there are not enough licenses"; } }
    public string ConfirmDeleteWidget { get { return "Are you sure you want to delete this widget?"; } }
    public string CreationDate { get { return "Creation date"; } }
    public string MessageDetails { get { return "Message details"; } }
    public string FromName { get { return "From (name)"; } }
    public string FromEmail { get { return "From (email)"; } }
    public string Attachments { get { return "Attachments"; } }
    public string UpTo1GbNice { get { return "Please attach files up to 1GB each"; } }
    public string MaxDownloadsSimple { get { return "Max downloads"; } }
    public string MessageSent { get { return "Thank you. Your message has been sent."; } }
    public string SendNewMessage { get { return "Send a new message"; } }
    public string ErrorUploadingFile { get { return "Error uploading file"; } }
    public string ErrorRemovingFile { get { return "Error removing file"; } }
    public string RemovingFile { get { return "Removing file"; } }
    public string UploadingFile { get { return "Uploading file"; } }
    public string Options { get { return "Options"; } }



    /// <summary>
    /// The early returns come before the switch, so a key's shape decides its branch before its
    /// name is consulted.
    /// </summary>
    public override string FromKey(object key) {
      // Null, or a string of length zero, returns null. A whitespace string such as " " goes on,
      // is not caught by the inner-space test because Trim leaves nothing, and reaches the default
      // branch.
      if (key == null || (key.GetType() == typeof(string) && string.IsNullOrEmpty((string)key))) { return null; }
      // For an enum key the name is the type name joined to the value name, so Yes of YesNoByte
      // gives "YesNoByteYes"; an int key 5 gives "5", which no case matches.
      var name = (key.GetType().IsEnum) ? key.GetType().Name + key.ToString() : key.ToString();
      // Any brace or square bracket anywhere in the text sends the key to FromKeyedString ahead of
      // the space test, so "[Name]" never reaches the switch.
      if (key.ToString().Contains("{") || key.ToString().Contains("[")) { return FromKeyedString(key.ToString()); }
      // Keys with an inner space are treated as literal text: "Attach a file" comes back exactly
      // as passed. A combined flags enum value, whose ToString separates names with ", ", is
      // likewise returned as that raw list.
      if (key.ToString().Trim().Contains(' ')) { return key.ToString(); }

      // Matching is exact and case-sensitive on name: "UploadingFile" matches, while
      // "uploadingfile" and "UploadingFile " do not.
      switch (name) {
        case "CustomMessage": return "Message";
        case "EditableField": return "Editable field";
        // The empty string returned here is distinct from the null produced for an empty key.
        case "NonEditableFiled": return "";
        // Reached by an enum key of a type named YesNoByte with value Yes, or by the plain string
        // "YesNoByteYes".
        case "YesNoByteYes": return "Yes";
        case "YesNoByteNo": return "No";
        case "UploadSuccessNotification": return "Upload Success Notification";
        case "UploadFailureNotification": return "Upload Failure Notification";
        case "HostDomain": return "Host Domain(s)";
        // The '*' is only part of the displayed text; this class does not read or test for it.
        case "HostDomainRequired": return "Host domains is required. If you want to allow all domains enter '*'";
        case "HostDomainTooLong": return "Host domains too long";
        case "Availability": return "Availability";
        case "ExpireAfter": return "Expire after (days)";
        case "ExpirationRequired": return "Expiration required";
        case "InvalidExpiration": return "Invalid expiration";
        case "MaxDownloads": return "Max downloads per recipient";
        case "InvalidMaxDownloads": return "Invalid max downloads";
        case "MaxLimitRequired": return "Max limit required";
        case "UploadSuccess": return "Upload success";
        case "UploadFailure": return "Upload failure";
        case "SendDownloadNotice": return "Send download notice";
        case "AuthenticationMode": return "Download authentication mode";
        case "RecipientRequired": return "Recipient required";
        case "Name": return "Name";
        case "Recipient": return "Recipient(s)";
        case "IsInvalidRecipientAddress": return "is an invalid recipient address";
        case "CreateWidget": return "Create Widget";
        case "EditWidget": return "Edit Widget";
        case "AvailabilityState": return "Status";
        case "HtmlSnippet": return "HTML Snippet";
        case "PerRecipient": return "per recipient";
        case "AddWidgetButton": return "Add Widget";
        case "UnlimitedWidgetLicenses": return "You have unlimited widget licenses";
        case "WidgetAvailabilityStateEnabled": return "Enabled";
        case "WidgetAvailabilityStateDisabled": return "Disabled";
        case "HostDomains": return "Host Domains";
        case "Editable": return "Editable";
        case "AttachFileButton": return "Attach a file";
        case "UpTo1Gb": return "Up to 1GB per file";
        case "NotInternalUserEmail": return "is not an internal user's address";
        case "NotLicensedUserEmail": return "is not a licensed user's address";
        case "JavascriptDisabledMessage": return "The widget cannot be loaded because your browser does not support JavaScript.";
        case "WidgetUnavaliableTitle": return "Widget unavailable";
        case "WidgetUnavaliableMessage": return "This widget is invalid";
        case "WidgetInvalidCompany": return "This widget is unavailable because the company is invalid";
        case "WidgetDisabled": return "This widget is disabled";
        case "WidgetUnavailableForDomain": return "Widget is not available for this domain";
        case "WidgetNotLicensed": return "Widget is not available because there are not enough licenses";
        case "ConfirmDeleteWidget": return "Are you sure you want to delete this widget?";
        case "CreationDate": return "Creation date";
        case "MessageDetails": return "Message details";
        case "FromName": return "From (name)";
        case "FromEmail": return "From (email)";
        case "Attachments": return "Attachments";
        case "UpTo1GbNice": return "Please attach files up to 1GB each";
        case "MaxDownloadsSimple": return "Max downloads";
        case "MessageSent": return "Thank you. Your message has been sent.";
        case "SendNewMessage": return "Send a new message";
        case "ErrorUploadingFile": return "Error uploading file";
        case "ErrorRemovingFile": return "Error removing file";
        case "RemovingFile": return "Removing file";
        case "UploadingFile": return "Uploading file";
        case "Options": return "Options";
        // Forwards the key as received rather than name, so the base class gets the enum value or
        // string itself, not the prefixed name.
        default: return base.FromKey(key);
      }
    }
  }
}
#pragma warning restore 1591
