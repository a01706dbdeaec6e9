/*
 * Supplies the English texts for the rule editor, covering units, notification choices, condition
 * and exception wording, wizard steps, size comparisons, sensitivity and priority, and validation
 * messages. Each text is reachable as a property and through FromKey, whose switch labels equal
 * the property names. FromKey returns null for null or empty keys and hands brace or bracket keys
 * to the inherited keyed-string handler. Keys with an inner space are returned verbatim, and keys
 * matching no label go to the LocalizationEn lookup.
 */
using System;
using System.Linq;

namespace PRILEVEX.Localization {
	/// <summary>
	/// Derives from LocalizationEn, from which FromKeyedString and the fallback FromKey are
	/// inherited.
	/// </summary>
	public class RulesLocalizationEn : LocalizationEn, IRulesLocalization{
		/// <summary>
		/// Lower-case unit words placed after a number.
		/// </summary>
		public string UnitDownloads {
			get{return "downloads";}
		}
		public string UnitDays {
			get{return "days";}
		}
		public string SendDownloadNotification {
			get{return "Send download notification to sender";}
		}
		/// <summary>
		/// Ends with a colon, unlike SendDownloadNotification.
		/// </summary>
		public string SendUploadNotification {
			get{return "Send notification to sender:";}
		}
		public string RuleAffects {
			get{return "Rule Affects";}
		}
		public string Condition {
			get{return "Condition";}
		}
		public string Exception {
			get{return "Exception";}
		}
		public string DeleteConfirmation {
			get{return "Are you sure you want to delete this rule?";}
		}
		/// <summary>
		/// These names follow the enum-key form DownloadAuthenticationMode plus member name, so
		/// FromKey can reach them from such an enum value.
		/// </summary>
		public string DownloadAuthenticationModeStandardAuthentication {
			get{return "Standard Authentication";}
		}
		public string DownloadAuthenticationModeAdvancedAuthentication {
			get{return "Advanced Authentication";}
		}
		public string AttachmentType {
			get{return "Attachment Type";}
		}
		public string DownloadNotificationMode {
			get{return "Download notification mode";}
		}
		public string FailNotificationOption {
			get{return "When upload fails";}
		}
		public string SuccessNotificationOption {
			get{return "When upload succeeds";}
		}
		/// <summary>
		/// Names of the four condition kinds; NumberOfAttachmentsIs and AttachmentSizeIs near the
		/// end give the sentence openings for two of them.
		/// </summary>
		public string ConditionTypePriority {
			get{return "Priority";}
		}
		public string ConditionTypeSensitivity {
			get{return "Sensitivity";}
		}
		public string ConditionTypeAttachmentSize {
			get{return "Attachment Size";}
		}
		public string ConditionTypeAttachmentCount {
			get{return "Attachment Count";}
		}
		public string SumAttachmentSizes {
			get{return "Add up all attachments";}
		}
		public string TriggerOnMetConditions {
			get{return "Trigger rule if following conditions are met";}
		}
		public string NoConditions {
			get{return "No conditions";}
		}
		/// <summary>
		/// Separate any/all texts exist for conditions and for exceptions.
		/// </summary>
		public string MatchAnyCondition {
			get{return "Match any of the conditions";}
		}
		public string MatchAllConditions {
			get{return "Match all of the conditions";}
		}
		public string RuleAppliesTo {
			get{return "Rule applies to";}
		}
		public string OnlyFollowingMessages {
			get{return "Only the following messages";}
		}
		public string AllMessages {
			get{return "All messages";}
		}
		public string DontTriggerOnMetExceptions {
			get{return "Don't trigger the rule if following exceptions are met";}
		}
		public string NoExceptions {
			get{return "No exceptions";}
		}
		public string MatchAnyException {
			get{return "Match any of the exceptions";}
		}
		public string MatchAllExceptions {
			get{return "Match all of the exceptions";}
		}
		/// <summary>
		/// FromKey("Name") and FromKey("Description") return these same rule labels.
		/// </summary>
		public string Name {
			get{return "Rule Name";}
		}
		public string Description {
			get{return "Rule Description";}
		}
		public string MorePriotiry {
			get{return "More priority";}
		}
		public string LessPriority {
			get{return "Less priority";}
		}
		public string AddRule {
			get{return "Add Rule";}
		}
		public string AllUsers {
			get{return "All users";}
		}
		public string SelectedUsers {
			get{return "Selected users";}
		}
		public string Create {
			get{return "Create Rule";}
		}
		public string Edit {
			get{return "Edit Rule";}
		}
		/// <summary>
		/// Wizard step titles; WizardStepCondition and WizardStepException share their wording with
		/// Condition and Exception but are separate keys.
		/// </summary>
		public string WizardStepInvalid {
			get{return "Invalid";}
		}
		public string WizardStepGeneral {
			get{return "General";}
		}
		public string WizardStepUser {
			get{return "User";}
		}
		public string WizardStepDirection {
			get{return "Direction";}
		}
		public string WizardStepCondition {
			get{return "Condition";}
		}
		public string WizardStepException {
			get{return "Exception";}
		}
		public string WizardStepAction {
			get{return "Action";}
		}
		public string WizardStepInvalidHigh {
			get{return "InvalidHigh";}
		}
		public string IsEnabled {
			get{return "Is enabled";}
		}
		/// <summary>
		/// Comparison words for size conditions, reachable from FromKey as SizeMode plus member
		/// name.
		/// </summary>
		public string SizeModeEqualTo {
			get{return "equal to";}
		}
		public string SizeModeGreaterThan {
			get{return "greater than";}
		}
		public string SizeModeLessThan {
			get{return "less than";}
		}
		public string SizeModeBetween {
			get{return "between";}
		}
		public string SizeModeNotBetween {
			get{return "not between";}
		}
		/// <summary>
		/// Unit abbreviations, identical in both languages.
		/// </summary>
		public string FileSizeUnitB {
			get{return "B";}
		}
		public string FileSizeUnitKB {
			get{return "KB";}
		}
		public string FileSizeUnitMB {
			get{return "MB";}
		}
		public string FileSizeUnitGB {
			get{return "GB";}
		}
		/// <summary>
		/// SensitivityNormal and PriorityNormal both read "Normal" but are separate keys.
		/// </summary>
		public string SensitivityNormal {
			get{return "Normal";}
		}
		public string SensitivityPersonal {
			get{return "Personal";}
		}
		public string SensitivityPrivate {
			get{return "Private";}
		}
		public string SensitivityConfidential {
			get{return "Confidential";}
		}
		public string PriorityHigh {
			get{return "High";}
		}
		public string PriorityNormal {
			get{return "Normal";}
		}
		public string PriorityLow {
			get{return "Low";}
		}
		/// <summary>
		/// The doubled backslash leaves a literal backslash and n in the text instead of a line
		/// break; the two messages below do the same.
		/// </summary>
		public string DirectionNotSpecified {
			get{return "You have chosen to use specific directions but haven't specified any.\\nPlease either check a direction or choose not to use specific directions.";}
		}
		public string InvalidValue {
			get { return "You have entered an invalid value"; }
		}
		public string ContitionsEnabledButNotSpecified {
			get{return "You have chosen to use conditions but haven't specified any.\\nPlease either check a condition or choose not to use conditions";}
		}
		public string ExceptionsEnabledButNotSpecified {
			get{return "You have chosen to use exceptions but haven't specified any.\\nPlease either check an exception or choose not to use exceptions";}
		}
		/// <summary>
		/// Short validation messages for expiration, download limit, name and description.
		/// </summary>
		public string ExpirationRequired {
			get{return "Expiration required";}
		}
		public string InvalidExpiration {
			get{return "Invalid expiration";}
		}
		public string MaxDownloadsPerRecipient {
			get{return "Max downloads per recipient";}
		}
		public string InvalidMaxDownloads {
			get{return "Invalid max downloads";}
		}
		public string MaxDownloadsRequired {
			get{return "Max limit required";}
		}
		public string NameRequired {
			get{return "Name required";}
		}
		public string DescriptionRequired {
			get{return "Description required";}
		}

		/// <summary>
		/// Rule state labels, distinct from the IsEnabled field label.
		/// </summary>
		public string Enabled {
			get {return "Enabled"; }
		}

		public string Disabled {
			get { return "Disabled"; }
		}

		public string NumberOfAttachmentsIs {
			get { return "Number of attachments is"; }
		}

		public string AttachmentSizeIs {
			get { return "Attachment size is"; }
		}

		/// <summary>
		/// Resolves a key object to English rule text, returning null for a null key or an empty
		/// string.
		/// </summary>
		public override string FromKey(object key)
		{
			if((key==null) || (key.GetType()==typeof(string) && (string.IsNullOrEmpty((string)key)))) {
				return null;
			}
			// Enum values become type name plus member name, so a value Confidential of a type
			// named Sensitivity becomes "SensitivityConfidential". Any other key uses its ToString
			// text.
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
					return "downloads";
				case "UnitDays":
					return "days";
				case "SendDownloadNotification":
					return "Send download notification to sender";
				case "SendUploadNotification":
					return "Send notification to sender:";
				case "RuleAffects":
					return "Rule Affects";
				case "Condition":
					return "Condition";
				case "Exception":
					return "Exception";
				case "DeleteConfirmation":
					return "Are you sure you want to delete this rule?";
				case "DownloadAuthenticationModeStandardAuthentication":
					return "Standard Authentication";
				case "DownloadAuthenticationModeAdvancedAuthentication":
					return "Advanced Authentication";
				case "AttachmentType":
					return "Attachment Type";
				case "DownloadNotificationMode":
					return "Download notification mode";
				case "FailNotificationOption":
					return "When upload fails";
				case "SuccessNotificationOption":
					return "When upload succeeds";
				case "ConditionTypePriority":
					return "Priority";
				case "ConditionTypeSensitivity":
					return "Sensitivity";
				case "ConditionTypeAttachmentSize":
					return "Attachment Size";
				case "ConditionTypeAttachmentCount":
					return "Attachment Count";
				case "SumAttachmentSizes":
					return "Add up all attachments";
				case "TriggerOnMetConditions":
					return "Trigger rule if following conditions are met";
				case "NoConditions":
					return "No conditions";
				case "MatchAnyCondition":
					return "Match any of the conditions";
				case "MatchAllConditions":
					return "Match all of the conditions";
				case "RuleAppliesTo":
					return "Rule applies to";
				case "OnlyFollowingMessages":
					return "Only the following messages";
				case "AllMessages":
					return "All messages";
				case "DontTriggerOnMetExceptions":
					return "Don't trigger the rule if following exceptions are met";
				case "NoExceptions":
					return "No exceptions";
				case "MatchAnyException":
					return "Match any of the exceptions";
				case "MatchAllExceptions":
					return "Match all of the exceptions";
				case "Name":
					return "Rule Name";
				case "Description":
					return "Rule Description";
				case "MorePriotiry":
					return "More priority";
				case "LessPriority":
					return "Less priority";
				case "AddRule":
					return "Add Rule";
				case "AllUsers":
					return "All users";
				case "SelectedUsers":
					return "Selected users";
				case "Create":
					return "Create Rule";
				case "Edit":
					return "Edit Rule";
				// Wizard step keys, matching the WizardStep properties.
				case "WizardStepInvalid":
					return "Invalid";
				case "WizardStepGeneral":
					return "General";
				case "WizardStepUser":
					return "User";
				case "WizardStepDirection":
					return "Direction";
				case "WizardStepCondition":
					return "Condition";
				case "WizardStepException":
					return "Exception";
				case "WizardStepAction":
					return "Action";
				case "WizardStepInvalidHigh":
					return "InvalidHigh";
				case "IsEnabled":
					return "Is enabled";
				case "SizeModeEqualTo":
					return "equal to";
				case "SizeModeGreaterThan":
					return "greater than";
				case "SizeModeLessThan":
					return "less than";
				case "SizeModeBetween":
					return "between";
				case "SizeModeNotBetween":
					return "not between";
				case "FileSizeUnitB":
					return "B";
				case "FileSizeUnitKB":
					return "KB";
				case "FileSizeUnitMB":
					return "MB";
				case "FileSizeUnitGB":
					return "GB";
				case "SensitivityNormal":
					return "Normal";
				case "SensitivityPersonal":
					return "Personal";
				case "SensitivityPrivate":
					return "Private";
				case "SensitivityConfidential":
					return "Confidential";
				case "PriorityHigh":
					return "High";
				case "PriorityNormal":
					return "Normal";
				case "PriorityLow":
					return "Low";
				// Same backslash-n text as the DirectionNotSpecified property.
				case "DirectionNotSpecified":
					return "You have chosen to use specific directions but haven't specified any.\\nPlease either check a direction or choose not to use specific directions.";
				case "InvalidValue":
					return "You have entered an invalid value";
				case "ContitionsEnabledButNotSpecified":
					return "You have chosen to use conditions but haven't specified any.\\nPlease either check a condition or choose not to use conditions";
				case "ExceptionsEnabledButNotSpecified":
					return "You have chosen to use exceptions but haven't specified any.\\nPlease either check an exception or choose not to use exceptions";
				case "ExpirationRequired":
					return "Expiration required";
				case "InvalidExpiration":
					return "Invalid expiration";
				case "MaxDownloadsPerRecipient":
					return "Max downloads per recipient";
				case "InvalidMaxDownloads":
					return "Invalid max downloads";
				case "MaxDownloadsRequired":
					return "Max limit required";
				case "NameRequired":
					return "Name required";
				case "DescriptionRequired":
					return "Description required";
				case "Enabled" :
					return "Enabled";
				case "Disabled":
					return "Disabled";
				case "NumberOfAttachmentsIs":
					return "Number of attachments is";
				case "AttachmentSizeIs":
					return "Attachment size is";
				// Unlisted keys are answered by LocalizationEn.FromKey.
				default:
					return base.FromKey(key);
			}
		}
	}
}
