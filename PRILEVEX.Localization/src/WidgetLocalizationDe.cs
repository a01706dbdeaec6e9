/*
 * Supplies the German texts of the widget screens: read-only properties for fixed labels and
 * messages, UsedWidgetLicenses, which builds a sentence from two counts, and FromKey, which maps a
 * key object to a text by name. FromKey returns null for a null or empty key, passes any key
 * containing a brace or square bracket to FromKeyedString, and returns keys with inner spaces
 * unchanged. Otherwise it looks up a derived name in its switch, falling back to LocalizationDe.
 * The switch repeats the property strings as separate literals, so a wording change made in only
 * one place leaves the property and FromKey returning different texts for the same name.
 */
#pragma warning disable 1591
using System.Linq;

namespace PRILEVEX.Localization {

  /// <summary>
  /// Inherits from LocalizationDe; FromKey's default branch hands every name this switch lacks to
  /// that class.
  /// </summary>
  public class WidgetLocalizationDe : LocalizationDe, IWidgetLocalization {
    public string CustomMessage { get { return "Nachricht an Benutzer"; } }
    public string EditableField { get { return "Editierbares Feld"; } }
    /// <summary>
    /// NonEditableFiled holds an empty string, and its switch case returns the same empty string,
    /// not null.
    /// </summary>
    public string NonEditableFiled { get { return ""; } }
    /// <summary>
    /// The YesNoByte prefix in this and the next name matches what FromKey builds for an enum named
    /// YesNoByte: its value Yes would become "YesNoByteYes".
    /// </summary>
    public string YesNoByteYes { get { return "Ja"; } }
    public string YesNoByteNo { get { return "Nein"; } }
    public string UploadSuccessNotification { get { return "Benachrichtigung bei erfolgreichem hochladen"; } }
    public string UploadFailureNotification { get { return "Benachrichtigung bei fehlerhaftem hochladen"; } }
    public string HostDomain { get { return "Host Domäne(n)"; } }
    public string HostDomainRequired { get { return "Host Domänen erforderlich ist. Wenn Sie alle Domänen zulassen wollen '*'"; } }
    public string HostDomainTooLong { get { return "Host Domäne zu lange"; } }
    public string Availability { get { return "Verfügbarkeit"; } }
    public string ExpireAfter { get { return "Verfallen nach (Tagen)"; } }
    public string ExpirationRequired { get { return "Ablaufdatum erforderlich"; } }
    public string InvalidExpiration { get { return "Ungültiges Ablaufdatum"; } }
    public string MaxDownloads { get { return "Max. Downloads pro Empfänger"; } }
    public string InvalidMaxDownloads { get { return "Ungültige max. Downloads"; } }
    public string MaxLimitRequired { get { return "Max. Grenze erforderlich"; } }
    public string UploadSuccess { get { return "Hochladen erfolgreich"; } }
    public string UploadFailure { get { return "Hochladen fehlerhaft"; } }
    public string SendDownloadNotice { get { return "Download Benachrichtigung senden"; } }
    public string AuthenticationMode { get { return "Authentifizierungsmodus für den Download"; } }
    public string RecipientRequired { get { return "Empfänger erforderlich"; } }
    public string Name { get { return "Name"; } }
    public string Recipient { get { return "Empfänger"; } }
    public string IsInvalidRecipientAddress { get { return "ist ein ungültiger Empfängeradresse"; } }
    public string CreateWidget { get { return "Neues Widget erstellen"; } }
    public string EditWidget { get { return "Widget bearbeiten"; } }
    public string AvailabilityState { get { return "Status"; } }
    public string HtmlSnippet { get { return "HTML Snippet"; } }
    public string PerRecipient { get { return "pro Empfänger"; } }
    public string AddWidgetButton { get { return "Widget hinzufügen"; } }
    public string UnlimitedWidgetLicenses { get { return "Sie haben Lizenzen für eine unbegrenzte Anzahl von Widgets"; } }
    /// <summary>
    /// Concatenates both arguments through their ToString: used 3 and total 10 give "Sie benutze 3
    /// von den 10 verfügbar Widget Lizenzen", and a null argument contributes an empty string. The
    /// switch has no case for this name, so FromKey("UsedWidgetLicenses") goes to the base class.
    /// </summary>
    public string UsedWidgetLicenses(object used, object total) { return "Sie benutze " + used + " von den " + total + " verfügbar Widget Lizenzen"; }
    /// <summary>
    /// The Enabled and Disabled texts carry the WidgetAvailabilityState prefix that FromKey adds to
    /// enum keys of a type with that name.
    /// </summary>
    public string WidgetAvailabilityStateEnabled { get { return "Aktiviert"; } }
    public string WidgetAvailabilityStateDisabled { get { return "Deaktiviert"; } }
    public string HostDomains { get { return "Host Domänen"; } }
    public string Editable { get { return "Editierbar"; } }
    public string AttachFileButton { get { return "Datei anhängen"; } }
    public string UpTo1Gb { get { return "Bis zu 1 GB pro Datei"; } }
    public string NotInternalUserEmail { get { return "ist keine interne Benutzeradresse"; } }
    public string NotLicensedUserEmail { get { return "ist keine Lizenzierte Benutzeradresse"; } }
    public string JavascriptDisabledMessage { get { return "Das Widget kann nicht geladen werden, da Ihr Browser kein Java Script unterstützt."; } }
    public string WidgetUnavaliableTitle { get { return "Widget ist nicht verfügbar"; } }
    public string WidgetUnavaliableMessage { get { return "Dieses Widget ist ungültig"; } }
    public string WidgetInvalidCompany { get { return "Dieses Widget ist nicht verfügbar, weil Ihre Firma ungültig ist"; } }
    public string WidgetDisabled { get { return "Dieses Widget ist deaktiviert"; } }
    public string WidgetUnavailableForDomain { get { return "Dieses Widget ist für diese Domäne nicht verfügbar"; } }
    public string WidgetNotLicensed { get { return "Dieses Widget ist nicht verfügbar, da Sie nicht genügen Lizenzen besitzen"; } }
    public string ConfirmDeleteWidget { get { return "Sind Sie sicher, dass Sie dieses Widget löschen wollen?"; } }
    public string CreationDate { get { return "Erstellungsdatum"; } }
    public string MessageDetails { get { return "Nachrichtendetails"; } }
    public string FromName { get { return "Von (Name)"; } }
    public string FromEmail { get { return "Von (Email)"; } }
    public string Attachments { get { return "Anhänge"; } }
    public string UpTo1GbNice { get { return "Bitte Anhänge bis zu je 1 GB ergänzen"; } }
    public string MaxDownloadsSimple { get { return "Max. Downloads"; } }
    public string MessageSent { get { return "Danke. Ihre Nachricht wurde versandt."; } }
    public string SendNewMessage { get { return "Sende eine neue Nachricht"; } }
    public string ErrorUploadingFile { get { return "Fehler beim Datei-Upload"; } }
    public string ErrorRemovingFile { get { return "Fehler beim Löschen der Datei"; } }
    public string RemovingFile { get { return "Datei wird gelöscht"; } }
    public string UploadingFile { get { return "Datei wird hochgeladen"; } }
    public string Options { get { return "Optionen"; } }


    /// <summary>
    /// Runs four checks in order and stops at the first that applies: empty key, brace or bracket,
    /// inner space, then the name switch.
    /// </summary>
    public override string FromKey(object key) {
      // The emptiness test applies only when the runtime type is exactly string. A non-string key
      // whose ToString is empty skips it, gets an empty name, and lands in the default branch.
      if (key == null || (key.GetType() == typeof(string) && string.IsNullOrEmpty((string)key))) { return null; }
      // Enum values become type name plus value name, so a value Disabled of an enum
      // WidgetAvailabilityState yields "WidgetAvailabilityStateDisabled"; strings and other
      // objects keep their ToString text, such as "Options".
      var name = (key.GetType().IsEnum) ? key.GetType().Name + key.ToString() : key.ToString();
      // The brace and bracket test reads the raw key text and runs before the space test, so
      // "Widget {Name}" goes to FromKeyedString even though it also contains a space.
      if (key.ToString().Contains("{") || key.ToString().Contains("[")) { return FromKeyedString(key.ToString()); }
      // A key with a space between words is taken as ready text and returned untouched, leading
      // and trailing spaces included. " Name" trims to "Name", has no inner space, and falls
      // through to a switch that sees the untrimmed " Name" and matches nothing.
      if (key.ToString().Trim().Contains(' ')) { return key.ToString(); }

      // Case labels compare exactly and case-sensitively, so "options" does not match "Options".
      switch (name) {
        case "CustomMessage": return "Nachricht an Benutzer";
        case "EditableField": return "Editierbares Feld";
        // Returns the empty string, unlike the first check, which returns null for an empty key.
        case "NonEditableFiled": return "";
        case "YesNoByteYes": return "Ja";
        case "YesNoByteNo": return "Nein";
        case "UploadSuccessNotification": return "Benachrichtigung bei erfolgreichem hochladen";
        case "UploadFailureNotification": return "Benachrichtigung bei fehlerhaftem hochladen";
        case "HostDomain": return "Host Domäne(n)";
        // The '*' appears only inside the message text; nothing in this class reads or tests for
        // it.
        case "HostDomainRequired": return "Host Domänen erforderlich ist. Wenn Sie alle Domänen zulassen wollen '*'";
        case "HostDomainTooLong": return "Host Domäne zu lange";
        case "Availability": return "Verfügbarkeit";
        case "ExpireAfter": return "Verfallen nach (Tagen)";
        case "ExpirationRequired": return "Ablaufdatum erforderlich";
        case "InvalidExpiration": return "Ungültiges Ablaufdatum";
        case "MaxDownloads": return "Max. Downloads pro Empfänger";
        case "InvalidMaxDownloads": return "Ungültige max. Downloads";
        case "MaxLimitRequired": return "Max. Grenze erforderlich";
        case "UploadSuccess": return "Hochladen erfolgreich";
        case "UploadFailure": return "Hochladen fehlerhaft";
        case "SendDownloadNotice": return "Download Benachrichtigung senden";
        case "AuthenticationMode": return "Authentifizierungsmodus für den Download";
        case "RecipientRequired": return "Empfänger erforderlich";
        case "Name": return "Name";
        case "Recipient": return "Empfänger";
        case "IsInvalidRecipientAddress": return "ist ein ungültiger Empfängeradresse";
        case "CreateWidget": return "Neues Widget erstellen";
        case "EditWidget": return "Widget bearbeiten";
        case "AvailabilityState": return "Status";
        case "HtmlSnippet": return "HTML Snippet";
        case "PerRecipient": return "pro Empfänger";
        case "AddWidgetButton": return "Widget hinzufügen";
        case "UnlimitedWidgetLicenses": return "Sie haben Lizenzen für eine unbegrenzte Anzahl von Widgets";
        case "WidgetAvailabilityStateEnabled": return "Aktiviert";
        case "WidgetAvailabilityStateDisabled": return "Deaktiviert";
        case "HostDomains": return "Host Domänen";
        case "Editable": return "Editierbar";
        case "AttachFileButton": return "Datei anhängen";
        case "UpTo1Gb": return "Bis zu 1 GB pro Datei";
        case "NotInternalUserEmail": return "ist keine interne Benutzeradresse";
        case "NotLicensedUserEmail": return "ist keine Lizenzierte Benutzeradresse";
        case "JavascriptDisabledMessage": return "Das Widget kann nicht geladen werden, da Ihr Browser kein Java Script unterstützt.";
        case "WidgetUnavaliableTitle": return "Widget ist nicht verfügbar";
        case "WidgetUnavaliableMessage": return "Dieses Widget ist ungültig";
        case "WidgetInvalidCompany": return "Dieses Widget ist nicht verfügbar, weil Ihre Firma ungültig ist";
        case "WidgetDisabled": return "Dieses Widget ist deaktiviert";
        case "WidgetUnavailableForDomain": return "Dieses Widget ist für diese Domäne nicht verfügbar";
        case "WidgetNotLicensed": return "Dieses Widget ist nicht verfügbar, da Sie nicht genügen Lizenzen besitzen";
        case "ConfirmDeleteWidget": return "Sind Sie sicher, dass Sie dieses Widget löschen wollen?";
        case "CreationDate": return "Erstellungsdatum";
        case "MessageDetails": return "Nachrichtendetails";
        case "FromName": return "Von (Name)";
        case "FromEmail": return "Von (Email)";
        case "Attachments": return "Anhänge";
        case "UpTo1GbNice": return "Bitte Anhänge bis zu je 1 GB ergänzen";
        case "MaxDownloadsSimple": return "Max. Downloads";
        case "MessageSent": return "Danke. Ihre Nachricht wurde versandt.";
        case "SendNewMessage": return "Sende eine neue Nachricht";
        case "ErrorUploadingFile": return "Fehler beim Datei-Upload";
        case "ErrorRemovingFile": return "Fehler beim Löschen der Datei";
        case "RemovingFile": return "Datei wird gelöscht";
        case "UploadingFile": return "Datei wird hochgeladen";
        case "Options": return "Optionen";
        // Receives the original key rather than name, so an enum key reaches the base class as the
        // enum value, not as the prefixed string.
        default: return base.FromKey(key);
      }
    }
  }
}
#pragma warning restore 1591
