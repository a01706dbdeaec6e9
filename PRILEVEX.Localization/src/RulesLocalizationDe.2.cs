/*
 * Holds the German labels, option names and validation messages for the rule settings and the rule
 * wizard. These range from wizard step headers and size comparison modes to file size units,
 * sensitivity and priority levels. Each text is a fixed read-only property, and FromKey maps a key
 * object to the matching property by name, sending anything unmatched to the German base class.
 * The property list and the switch must be kept in step, because a property without a case can
 * only be read directly, never by key.
 */
using System;
using System.Linq;
using ObdeRen.Util;

namespace PRILEVEX.Localization
{
    /// <summary>
    /// This is the German implementation of IRulesLocalization, built on LocalizationDe. The
    /// regions only group members and change nothing at run time.
    /// </summary>
    public class RulesLocalizationDe : LocalizationDe, IRulesLocalization
    {
        #region General Rule Options

        /// <summary>
        /// These are bare unit words with no placeholder, so the number they follow must be written
        /// by the caller.
        /// </summary>
        public string UnitDownloads    { get { return "Downloads"; } }
        public string UnitDays         { get { return "Tage"; } }

        public string SendDownloadNotification { get { return "Sende Download Benachrichtigung an Absender"; } }

        /// <summary>
        /// This text ends in a colon and matches the same key in TransferSettingsLocalizationDe
        /// word for word; editing one does not change the other.
        /// </summary>
        public string SendUploadNotification   { get { return "Sende Benachrichtigung an Absender:"; } }

        public string RuleAffects    { get { return "Regel betroffen"; } }
        public string Condition      { get { return "Bedingung"; } }
        /// <summary>
        /// Exception names a property here, so the bare identifier Exception inside this class, as
        /// in the switch, reads this string and not the System.Exception type.
        /// </summary>
        public string Exception      { get { return "Ausnahme"; } }
        public string DeleteConfirmation { get { return "Sind Sie sicher, dass Sie diese Regel löschen wollen?"; } }

        /// <summary>
        /// These are named as enum type plus member: an enum named DownloadAuthenticationMode with
        /// member StandardAuthentication would give stringkey
        /// "DownloadAuthenticationModeStandardAuthentication" and return
        /// "Standardauthentifizierung".
        /// </summary>
        public string DownloadAuthenticationModeStandardAuthentication   { get { return "Standardauthentifizierung"; } }
        public string DownloadAuthenticationModeAdvancedAuthentication   { get { return "Erweiterte Authentifizierung"; } }

        public string AttachmentType        { get { return "Dateianhang Typ"; } }
        public string DownloadNotificationMode { get { return "Laden Benachrichtigungsmodus"; } }
        public string FailNotificationOption { get { return "Wenn Upload fehlschlägt"; } }
        public string SuccessNotificationOption   { get { return "Wenn Upload erfolgreich"; } }

        /// <summary>
        /// The ConditionType texts follow the same prefix scheme, so renaming an enum type or
        /// member needs the case label here renamed too.
        /// </summary>
        public string ConditionTypePriority        { get { return "Priorität";  } }
        public string ConditionTypeSensitivity         { get { return "Sensitivität"; } }
        public string ConditionTypeAttachmentSize { get { return "Dateianhang Größe";  } }
        public string ConditionTypeAttachmentCount   { get { return "Anzahl der Dateianhänge"; } }
        public string SumAttachmentSizes      { get { return "Größen aller Dateianhänge summieren"; } }

        /// <summary>
        /// A heading and three choices for conditions; the exception group below repeats the
        /// pattern with Exception in place of Condition.
        /// </summary>
        public string TriggerOnMetConditions  { get { return "Regel auslösen, wenn folgende Bedingungen erfüllt sind"; } }
        public string NoConditions            { get { return "Keine Bedingungen"; } }
        public string MatchAnyCondition       { get { return "Entspricht einer der Bedingungen"; } }
        public string MatchAllConditions      { get { return "Entspricht allen Bedingungen"; } }

        public string RuleAppliesTo            { get { return "Regel gilt für"; } }
        public string OnlyFollowingMessages   { get { return "Nur eine der folgenden Meldungen"; } }
        public string AllMessages             { get { return "Alle Meldungen"; } }

        public string DontTriggerOnMetExceptions { get { return "Regel nicht auslösen, wenn folgenden Ausnahmen erfüllt sind"; } }
        public string NoExceptions            { get { return "Keine Ausnahmen"; } }
        public string MatchAnyException       { get { return "Entspricht einer der Ausnahmen"; } }
        public string MatchAllExceptions      { get { return "Entspricht allen Ausnahmen"; } }

        #endregion

        #region Rule Wizard

        // Rule Wizard text start
        public string Name              { get { return "Name der Regel"; } }
        public string Description		{ get { return "Beschreibung der Regel"; } }
        /// <summary>
        /// The key for this text is spelled like the property, MorePriotiry. A key spelled
        /// otherwise misses the switch and goes to the base class.
        /// </summary>
        public string MorePriotiry		{ get { return "Priorität höher"; } }
        public string LessPriority      { get { return "Priorität niedriger"; } }
        public string AddRule			{ get { return "Regel hinzufügen"; } }

            // Rule Wizard Print Render
        public string AllUsers			{ get { return "Alle Benutzer"; } }
        /// <summary>
        /// This is capitalised "Alle Benutzer", while RuleDescriptionLocalizationDe returns "alle
        /// Benutzer" for the same key name, so which text a caller gets depends on which class it
        /// asks.
        /// </summary>
        public string SelectedUsers		{ get { return "Ausgewählte Benutzer"; } }

            // Rule Wizard Wizard Nav Headers
        public string Create            { get { return "Regel erstellen"; } }
        public string Edit              { get { return "Regel bearbeiten"; } }
        /// <summary>
        /// Wizard step labels use the WizardStep prefix, so an enum named WizardStep with member
        /// Direction gives "WizardStepDirection" and returns "Richtung".
        /// </summary>
        public string WizardStepInvalid   { get { return "Ungültig"; } }
        public string WizardStepGeneral { get { return "Generell"; } }
        public string WizardStepUser { get { return "Benutzer"; } }
        public string WizardStepDirection { get { return "Richtung"; } }
        public string WizardStepCondition { get { return "Bedingung"; } }
        public string WizardStepException { get { return "Ausnahme"; } }
        public string WizardStepAction { get { return "Aktion"; } }
        public string WizardStepInvalidHigh    { get { return "Ungültiger Wert"; } }

        public string IsEnabled           { get { return "Ist aktiviert"; } }
                        
        /// <summary>
        /// Size comparison wording is keyed with the SizeMode prefix; "zwischen" and "nicht
        /// zwischen" carry no bounds of their own.
        /// </summary>
        public string SizeModeEqualTo 			{ get { return "gleich wie"; } }
        public string SizeModeGreaterThan 		{ get { return "größer als"; } }
        public string SizeModeLessThan 		    { get { return "kleiner als"; } }
        public string SizeModeBetween 			{ get { return "zwischen"; } }
        public string SizeModeNotBetween		{ get { return "nicht zwischen"; } }
                        
        /// <summary>
        /// Only the byte unit is spelled out as a word; the larger units are abbreviations.
        /// </summary>
        public string FileSizeUnitB				{ get { return "Byte"; } }
        public string FileSizeUnitKB			{ get { return "KB"; } }
        public string FileSizeUnitMB			{ get { return "MB"; } }
        public string FileSizeUnitGB			{ get { return "GB"; } }
                        
        /// <summary>
        /// SensitivityNormal and PriorityNormal both read "Normal" but are separate keys, so either
        /// can change without the other.
        /// </summary>
        public string SensitivityNormal			{ get { return "Normal"; } }
        public string SensitivityPersonal   	{ get { return "Persönlich"; } }
        public string SensitivityPrivate    	{ get { return "Privat"; } }
        public string SensitivityConfidential	{ get { return "Vertraulich"; } }
                        
        public string PriorityHigh			    { get { return "Hoch"; } }
        public string PriorityNormal			{ get { return "Normal"; } }
        public string PriorityLow			    { get { return "Niedrig"; } }
                        
        /// <summary>
        /// The doubled backslash puts a backslash and an n into the text, not a line break, so
        /// whatever shows this message receives those two characters.
        /// </summary>
        public string DirectionNotSpecified     { get { return "Sie haben eine bestimmte Richtung gewählt, diese aber nicht genau spezifiziert.\\nBitte wählen Sie eine Richtung, oder wählen Sie diesen Punkt ab."; } }
        public string InvalidValue              { get { return "Sie haben einen falschen Wert eingegeben"; } }
        
        /// <summary>
        /// These use the same two-character backslash-n sequence as DirectionNotSpecified.
        /// </summary>
        public string ContitionsEnabledButNotSpecified	{ get { return "Sie haben eine Regel ausgewählt, diese aber nicht genau spezifiziert.\\nWählen Sie eine Regel, oder wählen Sie diesen Punkt ab"; } }
        public string ExceptionsEnabledButNotSpecified	{ get { return "Sie haben eine Ausnahme ausgewählt, diese aber nicht genau spezifiziert.\\nWählen Sie eine Ausnahme, oder wählen Sie diesen Punkt ab"; } }

        /// <summary>
        /// Validation messages for expiry and download limit; MaxDownloadsPerRecipient is the field
        /// label between them, not an error.
        /// </summary>
        public string ExpirationRequired	    	{ get { return "Ende erforderlich"; } }
        public string InvalidExpiration			    { get { return "Ungültiges Ende"; } }
        public string MaxDownloadsPerRecipient	    { get { return "Max. Downloads pro Empfänger"; } }
        public string InvalidMaxDownloads		    { get { return "Max. Downloads überschritten "; } }
        public string MaxDownloadsRequired		    { get { return "Max. Limit notwendig"; } }

        public string NameRequired				    { get { return "Name notwendig"; } }
        public string DescriptionRequired		    { get { return "Beschreibung notwendig"; } }

        /// <summary>
        /// Enabled and Disabled are status words, distinct from the IsEnabled label above.
        /// </summary>
        public string Enabled					    { get { return "Aktiviert"; } }
        public string Disabled					    { get { return "Deaktiviert"; } }

        /// <summary>
        /// Both texts end in the verb, so a value must follow them in the finished wording.
        /// </summary>
        public string NumberOfAttachmentsIs   { get { return "Anzahl der Anhänge beträgt"; } }
        public string AttachmentSizeIs        { get { return "Größe des Anhangs beträgt"; } }

        #endregion

        /// <summary>
        /// Resolves a key with the same steps as the rule description classes: null or empty gives
        /// null, and enum values become type name plus member. Braces or brackets go to
        /// FromKeyedString, spaced text returns unchanged, and the switch picks a property. Here
        /// the switch ends in an explicit default that calls base.FromKey, which behaves the same
        /// as falling out after the switch.
        /// </summary>
        public override string FromKey(object key)
        {
            // A string of spaces is not empty and continues; only null and a zero-length string
            // stop here.
            if (key == null || (key.GetType() == typeof(string) && String.IsNullOrEmpty((string)key))) return null;

            // Worked example: an enum value printing as High from an enum type named Priority
            // gives "PriorityHigh" and returns "Hoch". The string "PriorityHigh" reaches the same
            // case directly.
            var stringkey = key.GetType().IsEnum ? key.GetType().Name + key.ToString() : key.ToString();

            // The brace test runs before the space test, so "{Name} fehlt" goes to FromKeyedString
            // even though it contains a space.
            if (key.ToString().Contains("{") || key.ToString().Contains("[")) return FromKeyedString(key.ToString());

            // Trim removes only outer whitespace, and the check is for a space character inside,
            // so a key with a tab but no space reaches the switch.
            if (key.ToString().Trim().Contains(' ')) return key.ToString();

            // Cases are grouped by the same regions as the properties, and labels must equal the
            // property names exactly, including case.
            switch (stringkey)
            {
                #region General Rule Options

                case "UnitDownloads":
                    return UnitDownloads;
                case "UnitDays":
                    return UnitDays;
                case "SendDownloadNotification":
                    return SendDownloadNotification;

                case "SendUploadNotification":
                    return SendUploadNotification;

                case "RuleAffects":
                    return RuleAffects;
                case "Condition":
                    return Condition;
                case "Exception":
                    return Exception;
                case "DeleteConfirmation":
                    return DeleteConfirmation;

                case "DownloadAuthenticationModeStandardAuthentication":
                    return DownloadAuthenticationModeStandardAuthentication;
                case "DownloadAuthenticationModeAdvancedAuthentication":
                    return DownloadAuthenticationModeAdvancedAuthentication;

                case "AttachmentType":
                    return AttachmentType;
                case "DownloadNotificationMode":
                    return DownloadNotificationMode;
                case "FailNotificationOption":
                    return FailNotificationOption;
                case "SuccessNotificationOption":
                    return SuccessNotificationOption;

                case "ConditionTypePriority":
                    return ConditionTypePriority;
                case "ConditionTypeSensitivity":
                    return ConditionTypeSensitivity;
                case "ConditionTypeAttachmentSize":
                    return ConditionTypeAttachmentSize;
                case "ConditionTypeAttachmentCount":
                    return ConditionTypeAttachmentCount;
                case "SumAttachmentSizes":
                    return SumAttachmentSizes;

                case "TriggerOnMetConditions":
                    return TriggerOnMetConditions;
                case "NoConditions":
                    return NoConditions;
                case "MatchAnyCondition":
                    return MatchAnyCondition;
                case "MatchAllConditions":
                    return MatchAllConditions;

                case "RuleAppliesTo":
                    return RuleAppliesTo;
                case "OnlyFollowingMessages":
                    return OnlyFollowingMessages;
                case "AllMessages":
                    return AllMessages;

                case "DontTriggerOnMetExceptions":
                    return DontTriggerOnMetExceptions;
                case "NoExceptions":
                    return NoExceptions;
                case "MatchAnyException":
                    return MatchAnyException;
                case "MatchAllExceptions":
                    return MatchAllExceptions;

                #endregion

                #region Rule Wizard

                // Rule Wizard text start
                case "Name":
                    // Name and Description are field labels; NameRequired and DescriptionRequired
                    // further down are the matching validation messages.
                    return Name;
                case "Description":
                    return Description;
                case "MorePriotiry":
                    return MorePriotiry;
                case "LessPriority":
                    return LessPriority;
                case "AddRule":
                    return AddRule;

                    // Rule Wizard Print Render
                case "AllUsers":
                    return AllUsers;
                case "SelectedUsers":
                    return SelectedUsers;

                // Rule Wizard Wizard Nav Headers
                case "Create":
                    return Create;
                case "Edit":
                    return Edit;
                case "WizardStepInvalid":
                    return WizardStepInvalid;
                case "WizardStepGeneral":
                    return WizardStepGeneral;
                case "WizardStepUser":
                    return WizardStepUser;
                case "WizardStepDirection":
                    return WizardStepDirection;
                case "WizardStepCondition":
                    return WizardStepCondition;
                case "WizardStepException":
                    return WizardStepException;
                case "WizardStepAction":
                    return WizardStepAction;
                case "WizardStepInvalidHigh":
                    return WizardStepInvalidHigh;

                case "IsEnabled":
                    return IsEnabled;

                case "SizeModeEqualTo":
                    return SizeModeEqualTo;
                case "SizeModeGreaterThan":
                    return SizeModeGreaterThan;
                case "SizeModeLessThan":
                    return SizeModeLessThan;
                case "SizeModeBetween":
                    return SizeModeBetween;
                case "SizeModeNotBetween":
                    return SizeModeNotBetween;

                case "FileSizeUnitB":
                    return FileSizeUnitB;
                case "FileSizeUnitKB":
                    return FileSizeUnitKB;
                case "FileSizeUnitMB":
                    return FileSizeUnitMB;
                case "FileSizeUnitGB":
                    return FileSizeUnitGB;

                case "SensitivityNormal":
                    return SensitivityNormal;
                case "SensitivityPersonal":
                    return SensitivityPersonal;
                case "SensitivityPrivate":
                    return SensitivityPrivate;
                case "SensitivityConfidential":
                    return SensitivityConfidential;

                case "PriorityHigh":
                    return PriorityHigh;
                case "PriorityNormal":
                    return PriorityNormal;
                case "PriorityLow":
                    return PriorityLow;

                case "DirectionNotSpecified":
                    return DirectionNotSpecified;
                case "InvalidValue":
                    return InvalidValue;

                case "ContitionsEnabledButNotSpecified":
                    return ContitionsEnabledButNotSpecified;
                case "ExceptionsEnabledButNotSpecified":
                    return ExceptionsEnabledButNotSpecified;

                case "ExpirationRequired":
                    return ExpirationRequired;
                case "InvalidExpiration":
                    return InvalidExpiration;
                case "MaxDownloadsPerRecipient":
                    return MaxDownloadsPerRecipient;
                case "InvalidMaxDownloads":
                    return InvalidMaxDownloads;
                case "MaxDownloadsRequired":
                    return MaxDownloadsRequired;

                case "NameRequired":
                    return NameRequired;
                case "DescriptionRequired":
                    return DescriptionRequired;

                case "Enabled":
                    return Enabled;
                case "Disabled":
                    return Disabled;

                case "NumberOfAttachmentsIs":
                    return NumberOfAttachmentsIs;
                case "AttachmentSizeIs":
                    return AttachmentSizeIs;

                #endregion

                // Every key not listed, including RuleDescriptionLocalizationDe names such as
                // "AppliesTo", goes to LocalizationDe with the original key object.
                default:
                    return base.FromKey(key);
            }
        }
    }
}
