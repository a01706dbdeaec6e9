/*
 * Defines the string contract for the user interface: a root ILocalization with shared labels,
 * count-dependent forms and one property per application area, plus section interfaces for SMTP,
 * login, layout, menu, messages, quick start, retention policy, rule descriptions, upload,
 * widgets, rules, setup, templates, transfer settings and updates. Every section interface here
 * extends ILocalization, so a section object also exposes all shared strings and every section
 * property. A class implementing any section must therefore implement the full root contract.
 * Formatting members take object arguments and leave conversion to text to the implementation.
 * Some sections redeclare a root member name, hiding the inherited member when accessed through
 * the section type.
 */
using System;
using System.IO;

namespace PRILEVEX.Localization
{
	/// <summary>
	/// Root contract; FromKey, inherited from ILocalizationBase, is the keyed lookup that sits
	/// alongside the named members below.
	/// </summary>
	public interface ILocalization : ILocalizationBase
	{
		string Sender { get; }
		string Recipient { get; }
		string Subject { get; }

		string User { get; }
		string Users { get; }
		/// <summary>
		/// User, Users and User_s form a set: a fixed singular, a fixed plural and a method taking
		/// the count as object. The same pattern repeats for File and FilesTransfer.
		/// </summary>
		string User_s(object howMany);
		string Contact { get; }
		string Filename { get; }
		string Size { get; }
		string Actions { get; }
		string Reorder { get; }
		string Status { get; }
		string ExpireDate { get; }
		string Received { get; }

		string File { get; }
		string Files { get; }
		string File_s(object howMany);

		string FilesTransfer { get; }
		string FilesTransfers { get; }
		string FilesTransfer_s(object howMany);

		string Source { get; }
		string RemainingDownloads { get; }
		string NoItemsSelected { get; }

        /// <summary>
        /// Takes two counts as object, the file count first and the transfer count second; swapping
        /// them swaps the numbers in the result.
        /// </summary>
        string CheckedFilesAndTransfers(object fileCount, object filesTransferCount);

		string Please { get; }
		string Description { get; }

		/// <summary>
		/// Four texts for a page that can't be shown. The caller picks the one matching the reason:
		/// absent, not yet available, or not enough permissions.
		/// </summary>
		string PageNotFoundTitle { get; }
		string PageNotFoundOrNotAvailableYet { get; }
		string PageNotFound { get; }
		string PageNotFoundOrNotEnoughPermissions { get; }

		/// <summary>
		/// Section accessors, each returning the strings for one area. The section interfaces shown
		/// here extend ILocalization, so a section object can in turn be asked for these same
		/// properties.
		/// </summary>
		ISmtpLocalization Smtp { get; }
		IFolderLocalization Folder { get; }
		IButtonLocalization Button { get; }
		IAgentButtonLocalization AgentButton { get; }
		IMasterLocalization Master { get; }
		IMenuLocalization Menu { get; }
		ILoginLocalization Login { get; }
		IAccountLocalization Account { get; }
		IAgentLocalization Agent { get; }
		IWidgetLocalization Widget { get; }
		IUploadLocalization Upload { get; }

		ISetupLocalization Setup { get; }
		IMessageLocalization Message { get; }
		ILicenseLocalization License { get; }
		IExpirationLocalization Expiration { get; }
		IRulesLocalization Rules { get; }

		ITransferSettingsLocalization TransferSettings { get; }
		IRuleDescriptionLocalization RuleDescription { get; }

		IActiveDirectoryLocalization ActiveDirectory { get; }
		IUpdatesLocalization Updates { get; }

		IQuickStartLocalization QuickStart { get; }

		ITemplateLocalization Template { get; }
		ITemplatesLocalization Templates { get; }
		IApplicationUrlLocalization ApplicationUrl { get; }
		IDefaultTemplatesLocalization DefaultTemplates { get; }

		IRetentionPolicyLocalization RetentionPolicy { get; }
	}

	/// <summary>
	/// Strings for the SMTP settings page and the test email. From and To are declared here in
	/// addition to the root Sender and Recipient.
	/// </summary>
	public interface ISmtpLocalization : ILocalization
	{
		string Username { get; }
		string Domain { get; }
		string PageTitle { get; }
		string Host { get; }
		string Port { get; }
		string EnableSsl { get; }
		string Password { get; }
		string BottomNoteAboutEmailConfirmation { get; }
		string TestEmailDetails { get; }
		string SenderRequired { get; }
		string RecipientRequired { get; }
		string From { get; }
		string To { get; }
		string SettingsUpdated { get; }
		string UnableToConnect { get; }
		string TestEmailSentTo { get; }
		string HostRequired { get; }
		/// <summary>
		/// Subject and body of the test email itself, as opposed to the page labels above.
		/// </summary>
		string TestMessageTitle { get; }
		string TestMessageBody { get; }
		string IgnoreCertificate { get; }
	}

	/// <summary>
	/// Strings for login, forgotten password, password reset and the security question page.
	/// </summary>
	public interface ILoginLocalization : ILocalization
	{
		string LogonLink { get; }
		string PasswordChangedMessageTitle { get; }
		string PasswordChangedMessage { get; }
		string Company { get; }
		string UsernameOrEmail { get; }
		string ForgotPasswordPageTitle { get; }
		string ForgotPasswordDetails { get; }
		string CompanyRequired { get; }
		string UsernameRequired { get; }
		string UsernameInvalid { get; }
		string UsernameOrEmailInvalid { get; }
		string BackToLoginPage { get; }
		string LoginPageTitle { get; }
		/// <summary>
		/// Takes the company as object and returns the login heading for it.
		/// </summary>
		string LoginTo(object company);
		string ChangeCompany { get; }
		string LoginToYourAccount { get; }
		string ForgotPasswordLink { get; }
		string PasswordResetPageTitle { get; }
		string PasswordResetLinkSentToYou { get; }
		string SecurityQuestionPageTitle { get; }
		string SecurityQuestionPageDescription { get; }
		/// <summary>
		/// First name first, last name second, both passed as object.
		/// </summary>
		string Hi(object firstName, object lastName);
		string EnterNewPasswordMessage { get; }
		string InvalidUsernameOrPassword { get; }
		string AccountIsDisabled { get; }
		string YouMustActivateFirst { get; }
		string AccountIsDisabledContactAdmin { get; }
		string UsernameDoesntExist { get; }
		string CannotResetPasswordForThirdPartyLogin { get; }
		string AccountNotEnabled { get; }
		string WrongAnswer { get; }
		string ResetExpiredTitle { get; }
		string ResetExpiredMessage { get; }
		string ToResetFirstActivate { get; }
		string ContinueToPortal { get; }
		string MftInstanceName { get; }
		string CompanyInvalid { get; }
	}

	/// <summary>
	/// Strings for the shared page layout: account panel, user type names, mailbox names, footer
	/// and search.
	/// </summary>
	public interface IMasterLocalization : ILocalization
	{
		string InviteNewContact { get; }
		string ViewPendingInvitations { get; }
		string ManageContacts { get; }
		string Settings { get; }
		string Contacts { get; }
		string AccountInformation { get; }
		string AccountType { get; }
		string Storage { get; }
		/// <summary>
		/// A property here, whereas ILicenseLocalization has a method named Unlimited that takes
		/// the license type. The two live on different interfaces, so they don't collide.
		/// </summary>
		string Unlimited { get; }
		string WebSite { get; }
        string Resources { get; }
        string InviteNewUser { get; }
		/// <summary>
		/// One label per user type, from simple recipient through administrator and compliance
		/// officer.
		/// </summary>
		string UserTypeSimpleRecipient { get; }
		string UserTypeInvitation { get; }
		string UserTypeAcceptedInvitation { get; }
		string UserTypeContact { get; }
        string UserTypeBilling { get; }
		string UserTypeUser { get; }
		string UserTypeAdministrator { get; }
        string UserTypeComplianceOfficer { get; }
		string UiBoxInbox { get; }
		string UiBoxOutbox { get; }
		string UiBoxDrafts { get; }
		string UiBoxDeleted { get; }
		string ExpirationSettings { get; }
		string Copyright(object version);
		string Culture { get; }
		/// <summary>
		/// Search term first, folder second.
		/// </summary>
		string SearchResultsTitle(object term, object folder);
		string QuickStartGuide { get; }
		string Support { get; }
		string Loading { get; }
		string CopyrightShort { get; }
	}

	/// <summary>
	/// Menu entry labels. Smtp, ActiveDirectory, Updates and TransferSettings are strings here but
	/// section interfaces on ILocalization. Through IMenuLocalization they hide the inherited
	/// members. An implementing class needs an explicit implementation for one member of each pair,
	/// since a class can't declare two members with one name.
	/// </summary>
	public interface IMenuLocalization : ILocalization
	{
		string SettingsSection { get; }
		string Smtp { get; }
		string ActiveDirectory { get; }
		string Updates { get; }
		string Licenses { get; }
		string Widgets { get; }
		string EmailTemplates { get; }
		string EmailImageReplacement { get; }
		string ExchangeAgentsSection { get; }
		string ManageAgents { get; }
		string ManageRules { get; }
		string MyAccountSection { get; }
		string MyInformation { get; }
		string ChangePassword { get; }
		string Logout { get; }
		string TestEmail { get; }
		string ChangeUrl { get; }
		string TransferSettings { get; }
		string RetentionPolocy { get; }
	}

	/// <summary>
	/// Texts for a file that can't be downloaded because it isn't available yet, has expired, or
	/// has been purged. Each case comes as a title and a text.
	/// </summary>
	public interface IMessageLocalization : ILocalization
	{
		string FileNotAvailableYetTitle { get; }
		string FileNotAvailableYet { get; }
		string FileExpiredTitle { get; }
		string FileExpired { get; }
		string FileIsPurgedDownloadInfo { get; }
		string FileIsPurgedDownloadTitle { get; }
	}

	/// <summary>
	/// Welcome text followed by heading and detail pairs for the first steps.
	/// </summary>
	public interface IQuickStartLocalization : ILocalization
	{
		string Welcome { get; }
		string Intro { get; }
		string NewTransfer { get; }
		string NewTransferDetails { get; }
		string InviteUsers { get; }
		string InviteUsersDetails { get; }
	}

	/// <summary>
	/// Strings for the retention policy settings page, including time units, state labels and input
	/// validation errors.
	/// </summary>
	public interface IRetentionPolicyLocalization : ILocalization
	{
		string SettingsUpdated { get; }
		string TimeUnitDays { get; }
		string TimeUnitMonths { get; }
		string TimeUnitYears { get; }
		/// <summary>
		/// A method here, although ILocalization declares Description as a property. Through this
		/// interface the method hides the property, and an implementing class must implement one of
		/// the two explicitly. The hour is passed as object.
		/// </summary>
		string Description(object hourWhenDailyJobRuns);
		string Enabled { get; }
		string Disabled { get; }
		string ValueRequired { get; }
		string InvalidValue { get; }
		string OptionsDescription { get; }
	}

	/// <summary>
	/// Labels for rule summaries: short connectives (And, When, Or, ExceptIf) next to labels for
	/// scope, direction, attachment type, security mode and notification options.
	/// </summary>
	public interface IRuleDescriptionLocalization : ILocalization
	{
		string AppliesTo { get; }
		string AllUsers { get; }
		string SelectedUsers { get; }
		string AndChecks { get; }

		// direction
		string RuleDirectionInternallySent { get; }
		string RuleDirectionInternallyReceived { get; }
		string RuleDirectionExternallySent { get; }
		string RuleDirectionExternallyReceived { get; }
		string RuleDirectionAllInternal { get; }
		string RuleDirectionAllExternal { get; }
		string RuleDirectionAllSent { get; }
		string RuleDirectionAllReceived { get; }
		string RuleDirectionAll { get; }

		string Messages { get; }
		string And { get; }
		string When { get; }
		string Or { get; }
		string ExceptIf { get; }
		string ThenItReplaces { get; }

		// attachment type
		string RuleAttachmentTypeAllAttachments { get; }
		string RuleAttachmentTypeInlineAttachmentsOnly { get; }
		string RuleAttachmentTypeStandardAttachmentsOnly { get; }

		string WithLinksSoThat { get; }

		// security mode
		string Anyone { get; }
		string AuthenticatedRecipients { get; }

		/// <summary>
		/// Plain properties with no parameters, so any count or time span shown with them is
		/// supplied separately by the caller.
		/// </summary>
		string CanDownloadThemUpTo { get; }
		string TimesOverTheNext { get; }

		string WithNoNotifications { get; }
		string WithSenderNotificationsFor { get; }

		// options
		string DownloadNoticeNone { get; }
		string DownloadNoticeFirstDownload { get; }
		string DownloadNoticeEveryDownload { get; }
		string UploadFailure { get; }
		string UploadSuccess { get; }
		string FirstDownload { get; }
		string EveryDownload { get; }
		string AttachmentCountIs { get; }
		string SizeOfAllAttachmentsIs { get; }
		string SizeOfAnyAttachmentIs { get; }
		string MustCheckOption { get; }
		string MessagePriorityIs { get; }
		string MessageSensitivityIs { get; }
	}

	/// <summary>
	/// Strings for the new transfer page: validation errors, transfer options, file attach progress
	/// and dialog button labels.
	/// </summary>
	public interface IUploadLocalization : ILocalization
	{
		string EmailAddressRequired { get; }
		string SubjectRequired { get; }
		string Address { get; }
		string SendUploadNotification { get; }
		string ExpirationRequired { get; }
		string InvalidExpiration { get; }
		string MaxDownloads { get; }
		string SendDownloadNotice { get; }
		string StepTwo { get; }
		string AddMessage { get; }
		string Optional { get; }
		string AdjustTransferSettings { get; }
		string ExpireAfter { get; }
		string UploadSuccess { get; }
		string UploadFailure { get; }
		string NewTransferTitle { get; }
		string AttachFileButton { get; }
		string UploadingFile { get; }
		string FileUploadError { get; }
		string RemovingFile { get; }
		string SelectFilesTitle { get; }
		string UpTo1Gb { get; }
		string ModalButtonTypeCancel { get; }
		string ModalButtonTypeSave { get; }
		string ModalButtonTypeDone { get; }
		string To { get; }
		string FileAddedSuccessfully { get; }
		string SubjectTooLong { get; }
		string ExpireAfterSimple { get; }
		string IsAnInvalid { get; }
		string MessageRequired { get; }
		string RecipientRequired { get; }
		string RecipientTooLong { get; }
		string NameTooLong { get; }
	}

	/// <summary>
	/// Strings for widget management and the public upload form. Recipient redeclares the root
	/// member with the same name and type. It hides that member through this interface, but one
	/// public property on an implementing class satisfies both.
	/// </summary>
	public interface IWidgetLocalization : ILocalization
	{
		string CustomMessage { get; }
		string EditableField { get; }
		string NonEditableFiled { get; }
		string YesNoByteYes{ get; }
		string YesNoByteNo { get; }
		string UploadSuccessNotification { get; }
		string UploadFailureNotification { get; }
		string HostDomain { get; }
		string HostDomainRequired { get; }
		string HostDomainTooLong { get; }
		string Availability { get; }
		string ExpireAfter { get; }
		string ExpirationRequired { get; }
		string InvalidExpiration { get; }
		string MaxDownloads { get; }
		string InvalidMaxDownloads { get; }
		string MaxLimitRequired { get; }
		string UploadSuccess { get; }
		string UploadFailure { get; }
		string SendDownloadNotice { get; }
		string AuthenticationMode { get; }
		string RecipientRequired { get; }
		string Name { get; }
		string Recipient { get; }
		string IsInvalidRecipientAddress { get; }
		string CreateWidget { get; }
		string EditWidget { get; }
		string AvailabilityState { get; }
		string HtmlSnippet { get; }
		string PerRecipient { get; }
		string AddWidgetButton { get; }
		string UnlimitedWidgetLicenses { get; }
		/// <summary>
		/// Used count first, total second; UnlimitedWidgetLicenses above takes no counts.
		/// </summary>
		string UsedWidgetLicenses(object used, object total);
		string WidgetAvailabilityStateEnabled { get; }
		string WidgetAvailabilityStateDisabled { get; }
		string HostDomains { get; }
		string Editable { get; }
		string AttachFileButton { get; }
		string UpTo1Gb { get; }
		string NotInternalUserEmail { get; }
		string NotLicensedUserEmail { get; }
		string JavascriptDisabledMessage { get; }
		/// <summary>
		/// Reasons a widget can't be used: unavailable, wrong company, disabled, not allowed for
		/// the domain, or not licensed.
		/// </summary>
		string WidgetUnavaliableTitle { get; }
		string WidgetUnavaliableMessage { get; }
		string WidgetInvalidCompany { get; }
		string WidgetDisabled { get; }
		string WidgetUnavailableForDomain { get; }
		string WidgetNotLicensed { get; }
		string ConfirmDeleteWidget { get; }
		string CreationDate { get; }
		string MessageDetails { get; }
		string FromName { get; }
		string FromEmail { get; }
		string Attachments { get; }
		string UpTo1GbNice { get; }
		string MaxDownloadsSimple { get; }
		string MessageSent { get; }
		string SendNewMessage { get; }
		string ErrorUploadingFile { get; }
		string ErrorRemovingFile { get; }
		string RemovingFile { get; }
		string UploadingFile { get; }
		string Options { get; }
	}

	/// <summary>
	/// Strings for the rule list and rule wizard: notification options, conditions, exceptions,
	/// wizard steps, comparison modes, units, sensitivity, priority and validation errors.
	/// </summary>
	public interface IRulesLocalization : ILocalization
	{
		string UnitDownloads { get; }
		string UnitDays { get; }
		string SendDownloadNotification { get; }
		string SendUploadNotification { get; }
		string RuleAffects { get; }
		
		string Condition { get; }
		string Exception { get; }

		string DeleteConfirmation { get; }
		string DownloadAuthenticationModeStandardAuthentication { get; }
		string DownloadAuthenticationModeAdvancedAuthentication { get; }
		string AttachmentType { get; }
		string DownloadNotificationMode { get; }
		string FailNotificationOption { get; }
		string SuccessNotificationOption { get; }

		// conditions
		string ConditionTypePriority { get; }
		string ConditionTypeSensitivity { get; }
		string ConditionTypeAttachmentSize { get; }
		string ConditionTypeAttachmentCount { get; }
		string SumAttachmentSizes { get; }

		/// <summary>
		/// Conditions and exceptions each offer a three-way choice: none, match any, match all.
		/// </summary>
		string TriggerOnMetConditions { get; }
		string NoConditions { get; }
		string MatchAnyCondition { get; }
		string MatchAllConditions { get; }
		string RuleAppliesTo { get; }
		string OnlyFollowingMessages { get; }
		string AllMessages { get; }
		string DontTriggerOnMetExceptions { get; }
		string NoExceptions { get; }
		string MatchAnyException { get; }
		string MatchAllExceptions { get; }

		string Name { get; }
		/// <summary>
		/// Redeclares the root Description with the same type, hiding it through this interface.
		/// One public property on an implementing class satisfies both.
		/// </summary>
		string Description { get; }

		string MorePriotiry { get; }
		string LessPriority { get; }

		string AddRule { get; }

		string AllUsers { get; }
		string SelectedUsers { get; }

		string Create { get; }
		string Edit { get; }

		// wizard steps
		string WizardStepInvalid { get; }
		/// <summary>
		/// Step labels from general through action, plus two Invalid entries.
		/// </summary>
		string WizardStepGeneral { get; }
		string WizardStepUser { get; }
		string WizardStepDirection { get; }
		string WizardStepCondition { get; }
		string WizardStepException { get; }
		string WizardStepAction { get; }
		string WizardStepInvalidHigh { get; }

		// misc
		string IsEnabled { get; }
		/// <summary>
		/// Five comparison labels: equal, greater, less, between and not between.
		/// </summary>
		string SizeModeEqualTo { get; }
		string SizeModeGreaterThan { get; }
		string SizeModeLessThan { get; }
		string SizeModeBetween { get; }
		string SizeModeNotBetween { get; }

		// units
		string FileSizeUnitB { get; }
		/// <summary>
		/// Size unit labels from bytes to gigabytes.
		/// </summary>
		string FileSizeUnitKB { get; }
		string FileSizeUnitMB { get; }
		string FileSizeUnitGB { get; }

		// sensitivity
		string SensitivityNormal { get; }
		string SensitivityPersonal { get; }
		string SensitivityPrivate { get; }
		string SensitivityConfidential { get; }

		// priority
		string PriorityHigh { get; }
		string PriorityNormal { get; }
		string PriorityLow { get; }

		// errors
		string DirectionNotSpecified { get; }
		string InvalidValue { get; }
		string ContitionsEnabledButNotSpecified { get; }
		string ExceptionsEnabledButNotSpecified { get; }

		string ExpirationRequired { get; }
		string InvalidExpiration { get; }
		string MaxDownloadsPerRecipient { get; }
		string InvalidMaxDownloads { get; }
		string MaxDownloadsRequired { get; }
		string NameRequired { get; }
		string DescriptionRequired { get; }
		string Enabled { get; }
		string Disabled { get; }
		string NumberOfAttachmentsIs { get; }
		string AttachmentSizeIs { get; }
	}

	/// <summary>
	/// Strings for the first-run setup. The numbered Line and Members properties are separate
	/// pieces of the completion text, so the page decides their order.
	/// </summary>
	public interface ISetupLocalization : ILocalization
	{
		string AccountDetailsTitle { get; }
		string AccountDetails { get; }
		string LeaveBlankToKeepOldAnswer { get; }
		string ApplicationSetupTitle { get; }
		string SetupCompleteTitle { get; }
		string IfUsingActiveDirectory { get; }
		string ConfigureActiveDirectoryLink { get; }
		string SetupInProgressTitle { get; }
		string SetupInProgressRequirements { get; }
		string SetupSmtp { get; }
		string SetupAdminAccount { get; }
		string ConfigureSmtpSettings { get; }
		string ConfigureSmtpTitle { get; }
		string SetupCompleteLine1 { get; }
		string SetupCompleteLine2 { get; }
		string SetupCompleteMembers1 { get; }
		string SetupCompleteMembers2 { get; }
		string SetupCompleteMembers3 { get; }
		string SetupCompleteLine3 { get; }
		string EnterPortal { get; }
		string SetupTitle { get; }
		string ConfigureRequired { get; }
		string ClickNext { get; }
	}

	/// <summary>
	/// Strings for the email template editor. MergeField properties name the fields that can be
	/// inserted into a template, and the TooLong properties are length errors for body, subject,
	/// sender and text body.
	/// </summary>
	public interface ITemplateLocalization : ILocalization
	{
		string MergeFieldToName { get; }
		string MergeFieldToNameGeneric { get; }
		string MergeFieldDownloadedByName { get; }
		string MergeFieldFromName { get; }
		string MergeFieldInitialSenderName { get; }
		string MergeFieldDateAndTime { get; }
		string MergeFieldFileName { get; }
		string MergeFieldFileList { get; }
		string MergeFieldOptionalFileList { get; }
		string MergeFieldIpAddress { get; }
		string MergeFieldMessage { get; }
		string MergeFieldOptionalMessage { get; }
		string MergeFieldCreateAccountLink { get; }
		string MergeFieldResetPasswordLink { get; }
		string MergeFieldTransferSubject { get; }
		string MergeFieldActivationLink { get; }
		string MergeFieldFromEmail { get; }
		string MergeFieldUserName { get; }
		string Notification { get; }
		string HtmlBody { get; }
		string Preview { get; }
		string ResetConfirmation { get; }
		string WasResetToDefault { get; }
		string WasSaved { get; }
		string BodyTooLong { get; }
		string SubjectTooLong { get; }
		string SenderTooLong { get; }
		string TextBodyTooLong { get; }
		string MessageBodyPlain { get; }
		string EditorNote1 { get; }
		string EditorNote2 { get; }
		string MergeFieldSignature { get; }
		string RichTextVersion { get; }
		string PlainTextVersion { get; }
		string MergeFieldDownloadAuthenticationMode { get; }
		string MergeFieldDaysUntilTransferExpiration { get; }
		string MergeFieldExpiryDatesForEveryAttachment { get; }
		string MergeFieldDateWhenTransferExpires { get; }
		string MergeFieldFileExpirationDate { get; }
		string MergeFieldRemainingDownloads { get; }
		string InsertField { get; }
	}

	public interface ITemplatesLocalization : ILocalization
	{
		/// <summary>
		/// One label per email template type.
		/// </summary>
		string TemplateTypeSuccessfulUpload { get; }
		string TemplateTypeSuccessfulDownload { get; }
		string TemplateTypeFailedUpload { get; }
		string TemplateTypeInvitation { get; }
		string TemplateTypePasswordReset { get; }
		string TemplateTypeSuccessfulDownloadAnonymous { get; }
		string TemplateTypeActivation { get; }
		string TemplateTypeReceiveFiles { get; }
		string TemplateTypeSignature { get; }
	}

	/// <summary>
	/// Strings for the transfer settings page.
	/// </summary>
	public interface ITransferSettingsLocalization : ILocalization
	{
		string SendUploadNotification { get; }
		string SettingsUpdated { get; }
		string TransferSettingsDescription { get; }
	}

	/// <summary>
	/// Strings for the update check page. NewAvailableVersion follows the root's singular, plural
	/// and counted pattern.
	/// </summary>
	public interface IUpdatesLocalization : ILocalization
	{
		string NewAvailableVersion { get; }
		string NewAvailableVersions { get; }
		string NewAvailableVersion_s(object howMany);

		/// <summary>
		/// Labels for the application and agent version listing.
		/// </summary>
		string AppName { get; }
		string AppUpToDate { get; }
		string ApplicationVersion { get; }
		string Agents { get; }
		string Version { get; }
	}
}
