/*
 * Supplies the German texts for the rule editor: units, notification options, condition and
 * exception wording, wizard step titles, size comparisons, sensitivity and priority levels, and
 * validation messages. Every text is exposed as a property and again through FromKey, whose switch
 * labels equal the property names. FromKey first returns null for null or empty keys and sends
 * brace or bracket keys to the inherited keyed-string handler. Keys with an inner space come back
 * verbatim, and keys matching no label are passed to LocalizationDe.
 */
using System;
using System.Linq;

namespace PRILEVEX.Localization {
	/// <summary>
	/// Derives from LocalizationDe, so FromKeyedString and the fallback lookup used by FromKey are
	/// inherited from there.
	/// </summary>
	public class RulesLocalizationDe : LocalizationDe, IRulesLocalization{
		/// <summary>
		/// Unit words shown after a number, such as a download limit or a day count.
		/// </summary>
		public string UnitDownloads {
			get { return "Downloads"; }
		}
		public string UnitDays {
			get { return "Tagen"; }
		}
		/// <summary>
		/// SendDownloadNotification and SendUploadNotification are separate texts; only the upload
		/// one ends in a colon.
		/// </summary>
		public string SendDownloadNotification {
			get { return "Sende einen Downloadhinweis an den Absender"; }
		}
		public string SendUploadNotification {
			get { return "Sende folgenden Hinweis an den Absender:"; }
		}
		public string RuleAffects {
			get { return "Regel wirkt bei"; }
		}
		public string Condition {
			get { return "Bedingung"; }
		}
		public string Exception {
			get { return "Ausnahme"; }
		}
		public string DeleteConfirmation {
			get { return "Sind Sie sicher, dass Sie diese Regel löschen möchten?"; }
		}
		/// <summary>
		/// These two names have the enum-key shape DownloadAuthenticationMode plus member name, so
		/// they are also reachable by passing such an enum value to FromKey.
		/// </summary>
		public string DownloadAuthenticationModeStandardAuthentication {
			get { return "Standard-Authentifikation"; }
		}
		public string DownloadAuthenticationModeAdvancedAuthentication {
			get { return "Advanced Authentifikation"; }
		}
		public string AttachmentType {
			get { return "Anhang"; }
		}
		public string DownloadNotificationMode {
			get { return "Mitteilung für den Download"; }
		}
		public string FailNotificationOption {
			get { return "Fehlgeschlagener Upload"; }
		}
		public string SuccessNotificationOption {
			get { return "Erfolgreicher Upload"; }
		}
		/// <summary>
		/// The four ConditionType texts name the kinds of condition; NumberOfAttachmentsIs and
		/// AttachmentSizeIs further down give the sentence openings for two of them.
		/// </summary>
		public string ConditionTypePriority {
			get { return "Priorität"; }
		}
		public string ConditionTypeSensitivity {
			get { return "Vertraulichkeit"; }
		}
		public string ConditionTypeAttachmentSize {
			get { return "Dateianhangsgröße"; }
		}
		public string ConditionTypeAttachmentCount {
			get { return "Anzahl der Anhänge"; }
		}
		public string SumAttachmentSizes {
			get { return "Summiere die Anhänge bei der Prüfung der Dateianhangsgröße auf"; }
		}
		public string TriggerOnMetConditions {
			get { return "Löse die Regel aus, wenn alle folgenden Bedingungen erfüllt sind:"; }
		}
		public string NoConditions {
			get { return "Keine Bedingungen"; }
		}
		/// <summary>
		/// The any/all wording exists in pairs, one for conditions and one for exceptions, and each
		/// pair is looked up separately.
		/// </summary>
		public string MatchAnyCondition {
			get { return "Mindestens eine der folgenden Bedingungen erfüllt ist"; }
		}
		public string MatchAllConditions {
			get { return "Dass alle folgenden Bedingungen erfüllt sind"; }
		}
		public string RuleAppliesTo {
			get { return "Diese Regel wird angewandt auf"; }
		}
		public string OnlyFollowingMessages {
			get { return "Nur folgende Nachrichten:"; }
		}
		public string AllMessages {
			get { return "Alle Nachrichten"; }
		}
		public string DontTriggerOnMetExceptions {
			get{return "Löse die Regel nicht aus, wenn folgende Ausnahmen erfüllt sind:";}
		}
		public string NoExceptions {
			get {return "Keine Ausnahmen";}
		}
		public string MatchAnyException {
			get {return "Mindestens eine der folgenden Ausnahmen erfüllt ist";}
		}
		public string MatchAllExceptions {
			get {return "Alle hervorhobenen Ausnahmen erfüllt sind";}
		}
		/// <summary>
		/// Name and Description return rule-specific labels, and FromKey("Name") or
		/// FromKey("Description") gives the same texts.
		/// </summary>
		public string Name {
			get { return "Regelname"; }
		}
		public string Description {
			get { return "Regelbeschreibung"; }
		}
		public string MorePriotiry {
			get { return "Höhere Priorität"; }
		}
		public string LessPriority {
			get { return "Niedrigere Priorität"; }
		}
		public string AddRule {
			get { return "Regel hinzufügen"; }
		}
		public string AllUsers {
			get { return "Alle Benutzer"; }
		}
		public string SelectedUsers {
			get { return "Bestimmte Benutzer"; }
		}
		public string Create {
			get { return "Regel anlegen"; }
		}
		public string Edit {
			get { return "Regel editieren"; }
		}
		/// <summary>
		/// Wizard step titles; WizardStepCondition and WizardStepException return the same words as
		/// Condition and Exception but remain separate keys.
		/// </summary>
		public string WizardStepInvalid {
			get { return "Ungültig"; }
		}
		public string WizardStepGeneral {
			get { return "Generell"; }
		}
		public string WizardStepUser {
			get { return "Benutzer"; }
		}
		public string WizardStepDirection {
			get { return "Richtung"; }
		}
		public string WizardStepCondition {
			get { return "Bedingung"; }
		}
		public string WizardStepException {
			get { return "Ausnahme"; }
		}
		public string WizardStepAction {
			get { return "Aktion"; }
		}
		public string WizardStepInvalidHigh {
			get { return "ungültigLang"; }
		}
		public string IsEnabled {
			get { return "Ist aktiviert"; }
		}
		/// <summary>
		/// Comparison words for size conditions; the between forms expect the caller to supply both
		/// bounds around them.
		/// </summary>
		public string SizeModeEqualTo {
			get { return "gleich"; }
		}
		public string SizeModeGreaterThan {
			get { return "größer als"; }
		}
		public string SizeModeLessThan {
			get { return "kleiner als"; }
		}
		public string SizeModeBetween {
			get { return "zwischen"; }
		}
		public string SizeModeNotBetween {
			get { return "nicht zwischen"; }
		}
		/// <summary>
		/// File size unit abbreviations, identical in both languages.
		/// </summary>
		public string FileSizeUnitB {
			get { return "B"; }
		}
		public string FileSizeUnitKB {
			get { return "KB"; }
		}
		public string FileSizeUnitMB {
			get { return "MB"; }
		}
		public string FileSizeUnitGB {
			get { return "GB"; }
		}
		/// <summary>
		/// SensitivityNormal and PriorityNormal share the text "Normal" but are separate keys, so
		/// either can change without affecting the other.
		/// </summary>
		public string SensitivityNormal {
			get { return "Normal"; }
		}
		public string SensitivityPersonal {
			get { return "Persönlich"; }
		}
		public string SensitivityPrivate {
			get { return "Privat"; }
		}
		public string SensitivityConfidential {
			get { return "Vertraulich"; }
		}
		public string PriorityHigh {
			get { return "Hoch"; }
		}
		public string PriorityNormal {
			get { return "Normal"; }
		}
		public string PriorityLow {
			get { return "Niedrig"; }
		}
		/// <summary>
		/// The escaped backslash means the text holds a backslash followed by n, not a line break;
		/// the switch below repeats the same sequence.
		/// </summary>
		public string DirectionNotSpecified {
			get { return "Sie haben ausgewählt die Regel für bestimmte Nachrichten wirken zu lassen, haben aber keine Nachrichten spezifiziert.\\nBitte wählen Sie entweder aus welche Nachrichten die Regel betrifft oder lassen Sie die Regel für alle Nachrichten wirken."; }
		}
		public string InvalidValue {
			get { return "Der von Ihnen angegebene Wert ist ungültig"; }
		}
		/// <summary>
		/// Shown when conditions are switched on without any being chosen; the exceptions
		/// counterpart follows.
		/// </summary>
		public string ContitionsEnabledButNotSpecified {
			get { return "Sie haben ausgewählt die Regel für bestimmte Bedingungen wirken zu lassen, haben aber keine Bedingungen spezifiziert.\\nBitte wählen Sie entweder die Regel ununterbrochen wirken zu lassen oder eine Bedingung auszuwählen"; }
		}
		public string ExceptionsEnabledButNotSpecified {
			get { return "Sie haben ausgewählt die Regel für bestimmte Bedingungen wirken zu lassen, haben aber keine Ausnahmen spezifiziert.\\nBitte wählen Sie entweder die Regel ununterbrochen wirken zu lassen oder eine Ausnahme auszuwählen."; }
		}
		/// <summary>
		/// Short validation messages for the expiration and download-limit fields and for the name
		/// and description.
		/// </summary>
		public string ExpirationRequired {
			get { return "Ablauf erforderlich"; }
		}
		public string InvalidExpiration {
			get { return "Ungültiges Ablaufdatum"; }
		}
		public string MaxDownloadsPerRecipient {
			get { return "Max. Anzahl von Downloads pro Empfänger"; }
		}
		public string InvalidMaxDownloads {
			get { return "Ungültige Anzahl von Downloads"; }
		}
		public string MaxDownloadsRequired {
			get { return "Maximallimit erforderlich"; }
		}
		public string NameRequired {
			get { return "Name erforderlich"; }
		}
		public string DescriptionRequired {
			get { return "Beschreibung erforderlich"; }
		}
		/// <summary>
		/// Enabled and Disabled are the state labels, separate from the IsEnabled field label
		/// above.
		/// </summary>
		public string Enabled {
			get { return "Aktiviert"; }
		}
		public string Disabled {
			get { return "Nicht Aktiviert"; }
		}
		public string NumberOfAttachmentsIs {
			get { return "Die Anzahl der Anhänge beträgt"; }
		}
		public string AttachmentSizeIs {
			get { return "Die Größe des Anhangs beträgt"; }
		}
		/// <summary>
		/// Resolves a key object to German rule text, returning null for a null key or an empty
		/// string.
		/// </summary>
		public override string FromKey(object key)
		{
			if((key==null) || (key.GetType()==typeof(string) && (string.IsNullOrEmpty((string)key)))) {
				return null;
			}
			// Enum values are prefixed with their type name. A value GreaterThan of a type named
			// SizeMode becomes "SizeModeGreaterThan", and a value High of a type named Priority
			// becomes "PriorityHigh". Any other key uses its ToString text.
			string keyString = key.GetType().IsEnum ? key.GetType().Name+key.ToString() : key.ToString();

			//Keyed string
			if ((key.ToString()).Contains("{") || key.ToString().Contains("[")) {
				return FromKeyedString(key.ToString());
			}

			//non-keyed string
			if (key.ToString().Trim().Contains(' ')) {
				return key.ToString();
			}

			//static value
			switch (keyString) {
				case "UnitDownloads":
					return "Downloads";
				case "UnitDays":
					return "Tagen";
				case "SendDownloadNotification":
					return "Sende einen Downloadhinweis an den Absender";
				case "SendUploadNotification":
					return "Sende folgenden Hinweis an den Absender:";
				case "RuleAffects":
					return "Regel wirkt bei";
				case "Condition":
					return "Bedingung";
				case "Exception":
					return "Ausnahme";
				case "DeleteConfirmation":
					return "Sind Sie sicher, dass Sie diese Regel löschen möchten?";
				case "DownloadAuthenticationModeStandardAuthentication":
					return "Standard-Authentifikation";
				case "DownloadAuthenticationModeAdvancedAuthentication":
					return "Advanced Authentifikation";
				case "AttachmentType":
					return "Anhang";
				case "DownloadNotificationMode":
					return "Mitteilung für den Download";
				case "FailNotificationOption":
					return "Fehlgeschlagener Upload";
				case "SuccessNotificationOption":
					return "Erfolgreicher Upload";
				case "ConditionTypePriority":
					return "Priorität";
				case "ConditionTypeSensitivity":
					return "Vertraulichkeit";
				case "ConditionTypeAttachmentSize":
					return "Dateianhangsgröße";
				case "ConditionTypeAttachmentCount":
					return "Anzahl der Anhänge";
				case "SumAttachmentSizes":
					return "Summiere die Anhänge bei der Prüfung der Dateianhangsgröße auf";
				case "TriggerOnMetConditions":
					return "Löse die Regel aus, wenn alle folgenden Bedingungen erfüllt sind:";
				case "NoConditions":
					return "Keine Bedingungen";
				case "MatchAnyCondition":
					return "Mindestens eine der folgenden Bedingungen erfüllt ist";
				case "MatchAllConditions":
					return "Dass alle folgenden Bedingungen erfüllt sind";
				case "RuleAppliesTo":
					return "Diese Regel wird angewandt auf";
				case "OnlyFollowingMessages":
					return "Nur folgende Nachrichten:";
				case "AllMessages":
					return "Alle Nachrichten";
				case "DontTriggerOnMetExceptions":
					return "Löse die Regel nicht aus, wenn folgende Ausnahmen erfüllt sind:";
				case "NoExceptions":
					return "Keine Ausnahmen";
				case "MatchAnyException":
					return "Mindestens eine der folgenden Ausnahmen erfüllt ist";
				case "MatchAllExceptions":
					return "Alle hervorhobenen Ausnahmen erfüllt sind";
				case "Name":
					return "Regelname";
				case "Description":
					return "Regelbeschreibung";
				case "MorePriotiry":
					return "Höhere Priorität";
				case "LessPriority":
					return "Niedrigere Priorität";
				case "AddRule":
					return "Regel hinzufügen";
				case "AllUsers":
					return "Alle Benutzer";
				case "SelectedUsers":
					return "Bestimmte Benutzer";
				case "Create":
					return "Regel anlegen";
				case "Edit":
					return "Regel editieren";
				// Wizard step keys, the same set as the WizardStep properties.
				case "WizardStepInvalid":
					return "Ungültig";
				case "WizardStepGeneral":
					return "Generell";
				case "WizardStepUser":
					return "Benutzer";
				case "WizardStepDirection":
					return "Richtung";
				case "WizardStepCondition":
					return "Bedingung";
				case "WizardStepException":
					return "Ausnahme";
				case "WizardStepAction":
					return "Aktion";
				case "WizardStepInvalidHigh":
					return "ungültigLang";
				case "IsEnabled":
					return "Ist aktiviert";
				// Size comparison keys in the SizeMode type-plus-member form.
				case "SizeModeEqualTo":
					return "gleich";
				case "SizeModeGreaterThan":
					return "größer als";
				case "SizeModeLessThan":
					return "kleiner als";
				case "SizeModeBetween":
					return "zwischen";
				case "SizeModeNotBetween":
					return "nicht zwischen";
				case "FileSizeUnitB":
					return "B";
				case "FileSizeUnitKB":
					return "KB";
				case "FileSizeUnitMB":
					return "MB";
				case "FileSizeUnitGB":
					return "GB";
				// Sensitivity and priority keys are distinct even where the German word is the
				// same.
				case "SensitivityNormal":
					return "Normal";
				case "SensitivityPersonal":
					return "Persönlich";
				case "SensitivityPrivate":
					return "Privat";
				case "SensitivityConfidential":
					return "Vertraulich";
				case "PriorityHigh":
					return "Hoch";
				case "PriorityNormal":
					return "Normal";
				case "PriorityLow":
					return "Niedrig";
				// Same backslash-n text as the DirectionNotSpecified property.
				case "DirectionNotSpecified":
					return "Sie haben ausgewählt die Regel für bestimmte Nachrichten wirken zu lassen, haben aber keine Nachrichten spezifiziert.\\nBitte wählen Sie entweder aus welche Nachrichten die Regel betrifft oder lassen Sie die Regel für alle Nachrichten wirken.";
				case "InvalidValue":
					return "Der von Ihnen angegebene Wert ist ungültig";
				case "ContitionsEnabledButNotSpecified":
					return "Sie haben ausgewählt die Regel für bestimmte Bedingungen wirken zu lassen, haben aber keine Bedingungen spezifiziert.\\nBitte wählen Sie entweder die Regel ununterbrochen wirken zu lassen oder eine Bedingung auszuwählen";
				case "ExceptionsEnabledButNotSpecified":
					return "Sie haben ausgewählt die Regel für bestimmte Bedingungen wirken zu lassen, haben aber keine Ausnahmen spezifiziert.\\nBitte wählen Sie entweder die Regel ununterbrochen wirken zu lassen oder eine Ausnahme auszuwählen.";
				case "ExpirationRequired":
					return "Ablauf erforderlich";
				case "InvalidExpiration":
					return "Ungültiges Ablaufdatum";
				case "MaxDownloadsPerRecipient":
					return "Max. Anzahl von Downloads pro Empfänger";
				case "InvalidMaxDownloads":
					return "Ungültige Anzahl von Downloads";
				case "MaxDownloadsRequired":
					return "Maximallimit erforderlich";
				case "NameRequired":
					return "Name erforderlich";
				case "DescriptionRequired":
					return "Beschreibung erforderlich";
				case "Enabled" :
					return "Aktiviert";
				case "Disabled":
					return "Nicht Aktiviert";
				case "NumberOfAttachmentsIs":
					return "Die Anzahl der Anhänge beträgt";
				case "AttachmentSizeIs":
					return "Die Größe des Anhangs beträgt";
				// Keys not listed are passed to LocalizationDe.FromKey.
				default:
					return base.FromKey(key);
			}
		}
	}
}
