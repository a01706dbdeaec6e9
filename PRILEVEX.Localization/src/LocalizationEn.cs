/*
 * Maps fixed English text to named properties and to string keys. Plural nouns are chosen from how
 * a count prints, and whole email templates carry merge markers. Callers either read a property,
 * read a section property that builds a fresh sub-object, or pass any object to FromKey. FromKey
 * drops null and empty keys, hands braced or bracketed text to FromKeyedString, passes spaced text
 * through, and matches everything else against one switch, with enum values prefixed by their type
 * name. This class declares no fields, and each property returns a literal or a new object, so
 * calls need no particular order.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace PRILEVEX.Localization
{
	/// <summary>
	/// English texts, served both as named properties and through the string switch in FromKey.
	/// Several keys there repeat a property's text as a literal instead of reading the property, so
	/// a changed property text does not change what FromKey returns for that key.
	/// </summary>
	public class LocalizationEn : LocalizationBase, ILocalization, ILocalizationBase
	{
		/// <summary>
		/// Read back by FromKey's "Sender" case, so editing this text changes the keyed result too.
		/// The "From" key returns its own "Sender" literal and does not follow an edit here.
		/// </summary>
		public string Sender
		{
			get { return "Sender"; }
		}

		/// <summary>
		/// FromKey's "Recipient" case returns this property. The "To" case returns the same word as
		/// a separate literal, so only the former follows a change made here.
		/// </summary>
		public string Recipient
		{
			get { return "Recipient"; }
		}

		/// <summary>
		/// FromKey's "Subject" case reads this property, so the property and the key "Subject"
		/// always give the same text.
		/// </summary>
		public string Subject
		{
			get { return "Subject"; }
		}

		/// <summary>
		/// Returned by User_s when the count prints as "1", and by FromKey for the key "User". The
		/// keys "WizardStepUser", "UserLicense" and "UserTypeUser" hold their own "User" literals
		/// and do not change when this one does.
		/// </summary>
		public string User
		{
			get { return "User"; }
		}

		/// <summary>
		/// Returned by User_s for every count that does not print as "1", and by FromKey for
		/// "Users". The "UserLicenses" key returns its own "Users" literal.
		/// </summary>
		public string Users
		{
			get { return "Users"; }
		}

		/// <summary>
		/// The count is compared by its string form, so only a value that prints exactly as "1"
		/// gives the singular. 1 and 1.0 both print "1"; 0, 2, "01", " 1" and null (which prints as
		/// "") all give the plural.
		/// </summary>
		public string User_s(object howMany)
		{
			// A string argument "1" matches directly, and a long 1L also prints "1", so both give
			// the singular. A decimal 1.0m keeps its scale when printed, so it does not print as
			// "1" and falls through to the plural.
			if (Convert.ToString(howMany) == "1")
				return User;
			// Reached for every other printed form, including negative values such as -1 and true,
			// which prints "True".
			return Users;
		}

		/// <summary>
		/// FromKey's "Contact" case reads this property. The enum-backed key "UserTypeContact"
		/// returns the same word through its own literal.
		/// </summary>
		public string Contact
		{
			get { return "Contact"; }
		}

		/// <summary>
		/// Neither FromKey's "Filename" case nor its "MergeFieldFileName" case reads this property.
		/// Both return their own "Filename" literal, so an edit here reaches neither key.
		/// </summary>
		public string Filename
		{
			get { return "Filename"; }
		}

		/// <summary>
		/// Read by FromKey's "Size" case. This is the only place the word "Size" is defined for
		/// that key.
		/// </summary>
		public string Size
		{
			get { return "Size"; }
		}

		public string Actions
		{
			get { return "Actions"; }
		}

		public string Reorder
		{
			get { return "Reorder"; }
		}

		/// <summary>
		/// FromKey's "Status" case reads this property. The "AvailabilityState" key returns its own
		/// "Status" literal and is not tied to it.
		/// </summary>
		public string Status
		{
			get { return "Status"; }
		}

		public string ExpireDate
		{
			get { return "Expiration Date"; }
		}

		/// <summary>
		/// Read by FromKey's "Received" case. No other key returns this word.
		/// </summary>
		public string Received
		{
			get { return "Received"; }
		}

		/// <summary>
		/// Chosen by File_s and by CheckedFilesAndTransfers when a count prints as "1", and
		/// returned by FromKey for "File".
		/// </summary>
		public string File
		{
			get { return "File"; }
		}

		/// <summary>
		/// Chosen whenever a count does not print as "1". For example File_s(0) and File_s(2) both
		/// give "Files".
		/// </summary>
		public string Files
		{
			get { return "Files"; }
		}

		/// <summary>
		/// Same rule as User_s: the singular only when the count prints exactly as "1", otherwise
		/// the plural.
		/// </summary>
		public string File_s(object howMany)
		{
			// For howMany = 0 this test fails and Files is returned. A string "1" passes it, the
			// same as the number 1.
			if (Convert.ToString(howMany) == "1")
				return File;
			return Files;
		}

		/// <summary>
		/// The text equals the key name with no space, and FromKey's matching cases read this pair
		/// of properties. The key and its displayed text therefore stay identical unless the text
		/// is changed here.
		/// </summary>
		public string FilesTransfer
		{
			get { return "FilesTransfer"; }
		}

		public string FilesTransfers
		{
			get { return "FilesTransfers"; }
		}

		/// <summary>
		/// Same rule as User_s: the singular only when the count prints exactly as "1", otherwise
		/// the plural.
		/// </summary>
		public string FilesTransfer_s(object howMany)
		{
			// For the long value 1L, Convert.ToString gives "1" and the singular is returned. Any
			// other count returns FilesTransfers.
			if (Convert.ToString(howMany) == "1")
				return FilesTransfer;
			return FilesTransfers;
		}

		public string Source
		{
			get { return "Source"; }
		}

		/// <summary>
		/// Not read by FromKey. Both the "RemainingDownloads" case and the
		/// "MergeFieldRemainingDownloads" case return their own copy of this text.
		/// </summary>
		public string RemainingDownloads
		{
			get { return "Remaining Downloads"; }
		}

		/// <summary>
		/// Read by FromKey's "NoItemsSelected" case. The text contains spaces, so passing it back
		/// into FromKey returns it unchanged rather than looking it up again.
		/// </summary>
		public string NoItemsSelected
		{
			get { return "No items selected"; }
		}

		/// <summary>
		/// Each count is printed as given and chooses its own noun by the same "1" rule. For
		/// example, (2, 1) gives "2 Files and 1 FilesTransfer selected". A null count concatenates
		/// as an empty string, so its noun becomes the plural with no number before it.
		/// </summary>
		public string CheckedFilesAndTransfers(object fileCount, object filesTransferCount)
		{
			// Example (1, 3) gives "1 File and 3 FilesTransfers selected". The nouns come from the
			// properties, so editing File, Files, FilesTransfer or FilesTransfers changes this
			// sentence too. The fixed words " and " and " selected" stay in English here.
			return fileCount + " " + ((Convert.ToString(fileCount) == "1") ? File : Files) + " and " + filesTransferCount + " " + ((Convert.ToString(filesTransferCount) == "1") ? FilesTransfer : FilesTransfers) +" selected";
		}

		public string Please
		{
			get { return "Please"; }
		}

		public string Description
		{
			get { return "Description"; }
		}

		/// <summary>
		/// This and the three page-not-found properties after it are each read back by a FromKey
		/// case of the same name near the end of the switch, so the properties are the single
		/// source of those texts.
		/// </summary>
		public string PageNotFoundTitle
		{
			get { return "Page Not Found"; }
		}

		public string PageNotFoundOrNotAvailableYet
		{
			get { return "The page you are looking for does not exist or is not available yet"; }
		}

		public string PageNotFound
		{
			get { return "The page you are looking for does not exist"; }
		}

		public string PageNotFoundOrNotEnoughPermissions
		{
			get { return "The page you are looking for does not exist or you do not have permissions to access it"; }
		}

		/// <summary>
		/// This and every section property below build a new instance on each read. Callers that
		/// read one repeatedly get distinct objects, not a shared one.
		/// </summary>
		public ISmtpLocalization Smtp
		{
			get { return new SmtpLocalizationEn(); }
		}

		public IFolderLocalization Folder
		{
			get { return new FolderLocalizationEn(); }
		}

		/// <summary>
		/// FromKey's button keys, such as "Send" and "Cancel", return literals held in its own
		/// switch and never go through the object built here.
		/// </summary>
		public IButtonLocalization Button
		{
			get { return new ButtonLocalizationEn(); }
		}

		public IAgentButtonLocalization AgentButton
		{
			get { return new AgentButtonLocalizationEn(); }
		}

		public IMasterLocalization Master
		{
			get { return new MasterLocalizationEn(); }
		}

		public IMenuLocalization Menu
		{
			get { return new MenuLocalizationEn(); }
		}

		/// <summary>
		/// FromKey's "Login" key returns the literal "Login" and does not use this section object.
		/// </summary>
		public ILoginLocalization Login
		{
			get { return new LoginLocalizationEn(); }
		}

		public IAccountLocalization Account
		{
			get { return new AccountLocalizationEn(); }
		}

		public IAgentLocalization Agent
		{
			get { return new AgentLocalizationEn(); }
		}

		public IWidgetLocalization Widget
		{
			get { return new WidgetLocalizationEn(); }
		}

		public IUploadLocalization Upload
		{
			get { return new UploadLocalizationEn(); }
		}

		public ISetupLocalization Setup
		{
			get { return new SetupLocalizationEn(); }
		}

		public IMessageLocalization Message
		{
			get { return new MessageLocalizationEn(); }
		}

		/// <summary>
		/// FromKey's "License" key returns the literal "License", independent of this section
		/// object.
		/// </summary>
		public ILicenseLocalization License
		{
			get { return new LicenseLocalizationEn(); }
		}

		/// <summary>
		/// FromKey's "Expiration" key returns the literal "Expiration" and does not consult this
		/// object.
		/// </summary>
		public IExpirationLocalization Expiration
		{
			get { return new ExpirationLocalizationEn(); }
		}

		public IRulesLocalization Rules
		{
			get { return new RulesLocalizationEn(); }
		}

		public ITransferSettingsLocalization TransferSettings
		{
			get { return new TransferSettingsLocalizationEn(); }
		}

		public IRuleDescriptionLocalization RuleDescription
		{
			get { return new RuleDescriptionLocalizationEn(); }
		}

		/// <summary>
		/// FromKey's "ActiveDirectory" key returns the literal "Active Directory" rather than
		/// anything from this object.
		/// </summary>
		public IActiveDirectoryLocalization ActiveDirectory
		{
			get { return new ActiveDirectoryLocalizationEn(); }
		}

		/// <summary>
		/// FromKey's "Updates" key returns the literal "Updates" and does not use this section
		/// object.
		/// </summary>
		public IUpdatesLocalization Updates
		{
			get { return new UpdatesLocalizationEn(); }
		}

		public IQuickStartLocalization QuickStart
		{
			get { return new QuickStartLocalizationEn(); }
		}

		public ITemplateLocalization Template
		{
			get { return new TemplateLocalizationEn(); }
		}

		public ITemplatesLocalization Templates
		{
			get { return new TemplatesLocalizationEn(); }
		}

		public IApplicationUrlLocalization ApplicationUrl
		{
			get { return new ApplicationUrlLocalizationEn(); }
		}

		/// <summary>
		/// Template texts such as "InvitationSubject" are also reachable through FromKey's switch,
		/// which holds its own literals for them.
		/// </summary>
		public IDefaultTemplatesLocalization DefaultTemplates
		{
			get { return new DefaultTemplatesLocalizationEn(); }
		}

		public IRetentionPolicyLocalization RetentionPolicy
		{
			get { return new RetentionPolicyLocalizationEn(); }
		}

		/// <summary>
		/// Resolves a key to display text. Null or an empty string gives null. Braces or brackets
		/// go to FromKeyedString. Text containing a space is returned unchanged. Anything else goes
		/// through the switch, and an unmatched key returns a visible missing-resource marker
		/// instead of throwing.
		/// </summary>
		public override string FromKey(object key)
		{
			// A null key, or an empty string key, returns null rather than the missing-resource
			// marker. An empty string reaching the switch would otherwise fall to the default
			// case.
			if (key == null || (key.GetType() == typeof (string) && String.IsNullOrEmpty((string) key)))
				return null;

			// An enum value is looked up as its type name followed by its value name. For example,
			// value WebUi of a type named AgentType becomes "AgentTypeWebUi". Those prefixed case
			// labels are why enum-backed entries carry the type name. Other keys use their plain
			// ToString().
			var enumKey = (key.GetType().IsEnum) ? key.GetType().Name + key.ToString() : key.ToString();

			// This test and the space test below look at the raw ToString(), not the prefixed enum
			// key. It runs before the space test, so a key such as "[x] y" is handed to
			// FromKeyedString rather than returned as it is.
			if (key.ToString().Contains("{") || key.ToString().Contains("["))
				return FromKeyedString(key.ToString());

			// A key with an inner space is taken to be finished text and passed through
			// untranslated. Surrounding whitespace is trimmed only for the test; the untrimmed
			// string is what is returned.
			if (key.ToString().Trim().Contains(' '))
				return key.ToString();
			
			// The match is exact and case-sensitive, which is why both "Username" and "UserName"
			// appear below. C# rejects duplicate case labels, so every new key must be unique
			// across all the sections. The section comments only group the keys; they do not scope
			// them.
			switch (enumKey)
			{
				//Common
				case "Username":
					// Three keys give this word, each through its own literal: "Username",
					// "UserName" and "MergeFieldUserName". Editing one leaves the other two
					// unchanged.
					return "Username";

				// From here to "Description", most cases return the property of the same name, so
				// those keys and properties cannot drift apart. The exceptions are "Username",
				// "Filename", "ExpireDate", "RemainingDownloads", "ConfirmDeleteMessage" and
				// "Domain", which return literals.
				case "Sender":
					return Sender;

				case "Recipient":
					return Recipient;

				case "Subject":
					return Subject;

				case "User":
					return User;

				case "Users":
					return Users;

				case "Contact":
					return Contact;

				// Returns a literal rather than the Filename property, so both must be edited
				// together to keep the same text.
				case "Filename":
					return "Filename";

				case "Size":
					return Size;

				case "Actions":
					return Actions;

				case "Reorder":
					return Reorder;

				case "Status":
					return Status;

				// This returns a literal rather than the ExpireDate property, so both must be
				// edited together to stay the same.
				case "ExpireDate":
					return "Expiration Date";

				case "Received":
					return Received;

				case "File":
					return File;

				case "Files":
					return Files;

				case "FilesTransfer":
					return FilesTransfer;

				case "FilesTransfers":
					return FilesTransfers;

				case "Source":
					return Source;

				// This returns a literal rather than the RemainingDownloads property, so both must
				// be edited together to stay the same.
				case "RemainingDownloads":
					return "Remaining Downloads";

				// No property holds this confirmation, so FromKey is the only way to reach it in
				// this class.
				case "ConfirmDeleteMessage":
					return "Are you sure you want to delete selected items";

				case "NoItemsSelected":
					return NoItemsSelected;

				case "Please":
					return Please;

				case "Description":
					return Description;

				case "Domain":
					return "Domain";

				//Smtp
				case "PageTitle":
					// The bare key "PageTitle" resolves to the SMTP page title. Keys are global,
					// so no other page can use "PageTitle" for a different text.
					return "SMTP Settings";

				case "Host":
					return "Host";

				case "Port":
					return "Port";

				case "EnableSsl":
					return "Enable SSL";

				case "Password":
					return "Password";

				// This text contains spaces, so feeding the returned sentence back into FromKey
				// returns it unchanged instead of matching any case.
				case "BottomNoteAboutEmailConfirmation":
					return "If the configuration is correct, a confirmation email will be sent to your email address.";

				//Button
				case "Send":
					// Button labels are plain literals. The Button section property builds a
					// separate object and plays no part here.
					return "Send";

				case "Cancel":
					return "Cancel";

				case "Finish":
					return "Finish";

				case "Next":
					return "Next";

				case "Delete":
					return "Delete";

				case "Enable":
					return "Enable";

				case "Disable":
					return "Disable";

				case "ResendActivation":
					return "Resend Activation";

				case "Create":
					return "Create";

				case "Invite":
					return "Invite";

				case "ResendInvitation":
					return "Resend Invitation";

				// The switch sees only strings, so this key gives the button word "License"
				// regardless of the License section property of the same name.
				case "License":
					return "License";

				case "Unlicense":
					return "Unlicense";

				case "Add":
					return "Add";

				case "Remove":
					return "Remove";

				case "Login":
					return "Login";

				// Gives "Expiration". The "ExpirationTab" key returns the same word through its
				// own literal.
				case "Expiration":
					return "Expiration";

				case "Edit":
					return "Edit";

				case "NextStep":
					return "Next step";

				case "PreviousStep":
					return "Previous step";

				case "Save":
					return "Save";

				case "Update":
					return "Update";

				case "Connect":
					return "Connect";

				case "Disconnect":
					return "Disconnect";

				case "Reconnect":
					return "Reconnect";

				case "Register":
					return "Register";

				//Master.Menu
				case "InviteNewContact":
					return "Invite New Contact";

				case "ViewPendingInvitations":
					return "View Pending Invitations";

				case "ManageContacts":
					return "Manage Contacts";

				case "Settings":
					return "Settings";

				// Both "Settings" and "SettingsSection" give "Settings", each from its own
				// literal, so changing one leaves the other as it was.
				case "SettingsSection":
					return "Settings";

				// The key "Smtp" gives upper-case "SMTP". Matching is case-sensitive, so a caller
				// passing "SMTP" as the key misses this case and gets "[missing resource: SMTP]".
				case "Smtp":
					return "SMTP";

				case "ActiveDirectory":
					return "Active Directory";

				case "Updates":
					return "Updates";

				case "Licenses":
					return "Licenses";

				case "Widgets":
					return "Widgets";

				case "EmailTemplates":
					return "Email Templates";

				case "EmailImageReplacement":
					return "Email Image Replacement";

				case "ExchangeAgentsSection":
					return "Exchange Agents";

				case "ManageAgents":
					return "Manage Agents";

				case "ManageRules":
					return "Manage Rules";

				case "MyAccountSection":
					return "My Account";

				case "MyInformation":
					return "My Information";

				case "ChangePassword":
					return "Change Password";

				case "Logout":
					return "Logout";

				//Master.UI
				case "Inbox":
					// The bare keys "Inbox", "Outbox", "Drafts" and "Deleted" and the enum-backed
					// keys "UiBoxInbox" to "UiBoxDeleted" give the same words from separate
					// literals.
					return "Inbox";

				case "Outbox":
					return "Outbox";

				case "Drafts":
					return "Drafts";

				case "Deleted":
					return "Deleted";

				//Master.Source
				case "UnableToDeleteFiles":
					return "Unable to delete the following files:";

				// Matched exactly, so the key "download" in lower case does not reach this case
				// and falls to the default marker.
				case "Download":
					return "download";

				//Master.UI.Actions
				case "ConfirmRestore":
					return "Are you sure you want to restore selected items?";

				case "ConfirmPhysicallyRemove":
					// The doubled backslash leaves a literal backslash followed by n in the text,
					// not a line break. Whatever displays this text receives those two characters.
					return "Are you sure you want to physically remove selected items?\\nThere will be no way to get them back";

				case "ConfirmDeleteDraft":
					return "Are you sure you want to delete this draft?";

				case "DateSent":
					return "Date Sent";

				//Master.AgentType
				case "AgentTypeWebUi":
					return "Portal";

				case "AgentTypeWidget":
					// The shown text does not repeat the value name: Widget shows as "Web" and
					// ExchangeAgent shows as "Email".
					return "Web";

				case "AgentTypeExchangeAgent":
					return "Email";

				//Master.ExpirationStatus
				case "ExpirationStatusNotExpired":
					// An enum type named ExpirationStatus with value NotExpired reaches this case
					// as "ExpirationStatusNotExpired". The plain string "NotExpired" matches
					// nothing here and gives the missing-resource marker.
					return "Active";

				case "ExpirationStatusExpired":
					return "Expired";

				case "ExpirationStatusExpiresSoon":
					return "Expires soon";

				case "ExpirationStatusPartiallyExpired":
					return "Partially expired";

				//Login
				case "LogonLink":
					return "Log On";

				case "AlreadyCreatedMessageTitle":
					return "Account already created";

				case "CreatedMessageTitle":
					return "Account created";

				case "CreatedMessage":
					return "Your account has been set up. An activation link was sent to your email address. Please check your mailbox for the activation email and follow the activation instructions.";

				case "NotActivatedMessageTitle":
					return "Account not yet active";

				case "NotActivatedMessage":
					return "You have been registered but your account was not activated yet. Please check your inbox for account activation and click the activation link";

				case "ResendActivationLink":
					return "Resend activation link";

				case "ActivatedMessageTitle":
					return "Account activated";

				// The returned text ends with a space after the period, and it is returned exactly
				// as written.
				case "ActivatedMessage":
					return "Your account is now active. ";

				case "AlreadyActivatedMessageTitle":
					return "Already Activated";

				case "AlreadyActivatedMessage":
					return "Your account is already active.";

				case "CannotActivateMessageTitle":
					return "Cannot Activate";

				//ChangePassword
				case "ChangePasswordPageTitle":
					// Same text as the "ChangePassword" menu key, but held as a separate literal.
					return "Change Password";

				case "ManagedByActiveDirectory":
					return "Your account is managed by Active Directory";

				case "OldPassword":
					return "Old Password";

				case "NewPassword":
					return "New Password";

				case "ConfirmPassword":
					return "Confirm Password";

				case "PasswordRequired":
					return "Password required";

				case "PasswordTooShort":
					return "Password is too short";

				case "PasswordConfirmationRequired":
					return "Password confirmation required";

				case "PasswordMismatch":
					return "Password does not match";

				case "OldPasswordRequired":
					return "Old password is required";

				case "PasswordChangedMessageTitle":
					return "Password Changed";

				case "PasswordChangedMessage":
					return "Your password has been changed";

				//Contacts
				case "ContactListingPageTitle":
					return "Manage Contacts";

				case "Name":
					return "Name";

				case "Company":
					return "Company";

				// The "DefaultEmailAddress" case calls FromKey again with this key. That is one
				// level of recursion, ending in this literal, so editing this text changes both
				// keys.
				case "EmailAddress":
					return "Email Address";

				case "DefaultEmailAddress":
					// This resolves through the EmailAddress entry, so it always shows the same
					// text as that entry.
					return FromKey("EmailAddress");

				case "ConflictTitle":
					return "Conflict";

				case "CauseOfConflict":
					return "Cause of conflict";

				//Create
				case "CreatePageTitle":
					return "Create Account";

				// The key is matched exactly as spelled here, so callers must pass
				// "InviteContantPageTitle" character for character.
				case "InviteContantPageTitle":
					return "Invite Contact";

				case "InviteUserPageTitle":
					return "Invite User";

				case "FirstName":
					return "First Name";

				// The key "Surname" gives "Last Name". "SurnameTooLong" and "SurnameRequired" are
				// separate entries with their own wording.
				case "Surname":
					return "Last Name";

				case "CompanyName":
					return "Company";

				case "UserName":
					return "Username";

				case "CustomMessage":
					return "Message";

				case "FirstNameTooLong":
					return "First name is too long";

				case "SurnameTooLong":
					return "Last name is too long";

				case "EmailAddressRequired":
					return "Email address is required";

				case "EmailAddressInvalid":
					return "Invalid email address";

				case "EmailAddressTooLong":
					return "Email address is too long";

				case "SuggestedUsername":
					return "Suggested user name";

				case "UserNameTooLong":
					return "User name is too long";

				case "CompanyTooLong":
					return "Company is too long";

				case "SubjectRequired":
					return "Subject is required";

				case "WhatRolesForUser":
					return "What role should the person have?";

				case "InvitationsTipTitle":
					return "Tip: Invitations";

				case "Answer":
					return "Answer";

				case "SecurityQuestionPetName":
					// These short labels are separate from the full questions kept under the
					// "SecurityQuestion…" keys near the end of the switch.
					return "Pet name";

				case "SecurityQuestionPrivatePlanetName":
					return "Private planet";

				case "Question":
					return "Question";

				//Invite
				case "PendingContactInvitationsTitle":
					return "Pending Contact Invitations";

				case "PendingUserInvitationsTitle":
					return "Pending User Invitations";

				//ResendActivation
				case "ResendActivationTitle":
					return "Resend Activation";

				case "ActivationLinkSentToYou":
					return "An activation link was sent to your email address";

				case "ActivationCheckEmail":
					return "Please check your mailbox for the activation email and follow the activation instructions";

				//ManageUsers
				case "ManageUsersTitle":
					return "Manage Users";

				case "ManageActiveUsers":
					return "Active Users";

				case "ManageUnlicensedUsers":
					return "Unlicensed Users";

				case "ManageDisabledUsers":
					return "Disabled Users";

				case "DisabledUserDescription":
					return "User won't be able to login";

				case "UnlicensedUserDescription":
					return "User can login and access old files, but cannot send/receive new messages";

				case "LicensedUserDescription":
					return "User receives license and can send/receive messages";

				case "UnlimitedUserLicenses":
					return "You have unlimited user licenses";

				case "Administrator":
					// The same words come back for "UserTypeAdministrator" and
					// "UserTypeComplianceOfficer", each from its own literal.
					return "Administrator";

				case "ComplianceOfficer":
					return "Compliance Officer";

				//Update
				case "UsernameOrEmail":
					return "Username or Email Address";

				case "AccountDetailsTitle":
					return "Enter your account details";

				case "AccountDetails":
					return "In order to complete installation please fill in all your user details:";

				case "LeaveBlankToKeepOldAnswer":
					return "(leave blank to keep old answer)";

				//Complete
				case "ApplicationSetupTitle":
					return "Application Setup";

				case "SetupCompleteTitle":
					return "Application is now set up";

				case "IfUsingActiveDirectory":
					return "If you are using Active Directory you should now";

				case "ConfigureActiveDirectoryLink":
					return "configure Active Directory settings";

				//SetupInProgress
				case "SetupInProgressTitle":
					return "Welcome to MFT";

				case "SetupInProgressRequirements":
					return "In order to complete the setup you must do the following:";

				case "SetupSmtp":
					return "Setup SMTP";

				case "SetupAdminAccount":
					return "Setup your administrator account";

				//Address
				case "Address":
					// An empty string is a deliberate result here. It differs from the null
					// returned for a null key, and from the missing-resource marker.
					return "";

				//Master.LicenseUsage
				case "UnlimitedLicenses":
					// This and the agent counts that follow sit beside the user and widget
					// "Unlimited…" texts, each with its own key.
					return "You have unlimited agent licenses";

				case "RegisteredAgents":
					return "Registered Agents";

				case "KnownAgents":
					return "Known Agents";

				//Download
				case "FileNotAvailableYetTitle":
					return "File not available";

				case "FileNotAvailableYet":
					return "The file you are trying to access is not available yet. Please try again later.";

				case "FileExpiredTitle":
					return "File Expired";

				case "FileExpired":
					return "The file you are looking for is no longer available.";

				//LicenseKeyGroup
				case "AvailableLicensesTitle":
					return "You are licensed for:";

				case "ExchangeAgentLicense":
					// Singular and plural license labels come in pairs. No method in this class
					// chooses between them the way User_s does, so the caller picks the key.
					return "Exchage Agent";

				case "ExchangeAgentLicenses":
					return "Exchage Agents";

				case "WidgetLicense":
					return "Widget";

				case "WidgetLicenses":
					return "Widgets";

				case "UserLicense":
					// Gives "User", the same text as the User property, but as an independent
					// literal.
					return "User";

				case "UserLicenses":
					return "Users";

				//License
				case "AlreadyInstalled":
					return "License already installed";

				case "AddNew":
					return "Add License";

				case "ConfirmRemoval":
					return "Are you sure you want to remove this license?";

				case "Key":
					return "Key";

				case "Type":
					return "Type";

				case "NoError":
					// The no-error state maps to empty text, so it shows nothing rather than a
					// message.
					return "";

				case "InvalidLicense":
					return "Invalid License";

				case "WrongApplication":
					return "License is incompatible with this application";

				case "WrongApplicationVersion":
					return "License is incompatible with this version";

				case "ExpiredLicense":
					return "License is expired";

				//Password
				case "ForgotPasswordPageTitle":
					return "Forgot your password?";

				case "ForgotPasswordDetails":
					return "If you are having difficulty logging in, you can reset your password by typing the email address that you log in with. You will receive an email with instructions on how to reset your password.";

				case "CompanyRequired":
					return "Company is required";

				//Reset
				case "UsernameRequired":
					return "Username required";

				case "UsernameInvalid":
					return "Username is invalid";

				case "UsernameOrEmailInvalid":
					return "Invalid username or email address";

				//Secure
				case "BackToLoginPage":
					// The « is a non-ASCII character stored directly in the literal. The source
					// file's encoding must keep it intact for the text to show correctly.
					return "« Login";

				//Standard
				case "LoginPageTitle":
					return "Login";

				//Tenant
				case "ChangeCompany":
					// Returns lower-case "change", unlike the capitalised labels around it.
					return "change";

				//UI
				case "LoginToYourAccount":
					return "Login to your account";

				case "ForgotPasswordLink":
					return "I forgot my password";

				case "PasswordResetPageTitle":
					return "Password Reset";

				case "PasswordResetLinkSentToYou":
					return "A password reset link was sent to your email address.";

				case "SecurityQuestionPageTitle":
					return "Security Question";

				case "SecurityQuestionPageDescription":
					return "In order to reset your password please answer the security question below:";

				case "EnterNewPasswordMessage":
					return "Please use this form to change your password";

				//UI.Errors
				case "InvalidUsernameOrPassword":
					return "Invalid username or password";

				case "AccountIsDisabled":
					return "This account is disabled";

				case "YouMustActivateFirst":
					return "Please first activate your account using the activation link in your email.";

				case "AccountIsDisabledContactAdmin":
					return "Your account has been disabled. Please contact the system administrator.";

				case "UsernameDoesntExist":
					return "The user name you provided does not exist";

				case "CannotResetPasswordForThirdPartyLogin":
					return "We cannot reset your password because your password is managed by a third party";

				case "AccountNotEnabled":
					return "This account is not enabled";

				case "WrongAnswer":
					return "Your answer is incorrect";

				case "ResetExpiredTitle":
					return "Reset Expired";

				case "ResetExpiredMessage":
					return "This reset password link has expired. In order to get a new one please go to login page, click forgot password and follow the instructions.";

				case "ToResetFirstActivate":
					return "In order to reset your password you first need to activate your account. Please check your email for the activation link.";

				case "ContinueToPortal":
					return "Continue to Portal.";

				//Expiration.Messages
				case "FilesInTransferHave":
					// Several expiration entries are lower-case sentence fragments, such as
					// "each", "anymore" and "estimated". This method returns each one singly and
					// joins none of them.
					return "The files in this transfer have";

				case "FileInTransferHas":
					return "The file in this transfer has";

				case "Each":
					return "each";

				case "PerRecipient":
					return "per recipient";

				case "OneFileCannotBeDownloaded":
					return "One file cannot be downloaded";

				case "Anymore":
					return "anymore";

				case "ByOneRecipient":
					return "by one recipient";

				case "NoFileCanBeDownloaded":
					return "No file can be downloaded anymore";

				case "FileCannotBeDownloaded":
					return "The file cannot be downloaded anymore";

				case "Estimated":
					return "estimated";

				// Singular and plural time units are separate keys. This class has no count-based
				// chooser for them, unlike User_s.
				case "Day":
					return "day";

				case "Days":
					return "days";

				case "Hour":
					return "hour";

				case "Hours":
					return "hours";

				case "Minute":
					return "minute";

				case "Minutes":
					return "minutes";

				case "OneFileAlreadyExpired":
					return "One file already expired";

				case "AllFilesExpired":
					return "All files in this transfer have expired";

				case "DownloadsPerRecipient":
					return "downloads per recipient";

				//Expiration.UI
				case "AvailableDownloads":
					return "Available Downloads";

				// The word "(estimated)" is part of this text itself and is separate from the
				// stand-alone "Estimated" key, which gives lower-case "estimated".
				case "AvailableDownloadsPerRecipient":
					return "Available Downloads Per Recipient (estimated)";

				case "ChangeExpirationDateTo":
					return "Change expiration date to";

				case "RemainingTime":
					return "Remaining Time";

				case "Expired":
					return "Expired";

				//Expiration.ExpireDateEnum
				case "ExpireDateOptionsEnumExpireDateOn":
					// Enum-backed key: the ExpireDateOptionsEnum type name followed by the value
					// name.
					return "… expire on …";

				// The … here is a single ellipsis character on each side, not three periods, and
				// it is returned as stored.
				case "ExpireDateOptionsEnumExpireDateIn":
					return "… expire in …";

				case "ExpireDateOptionsEnumExpireDateExtendBy":
					return "… extend by …";

				//Rules
				case "ExpirationTab":
					return "Expiration";

				case "UnitDownloads":
					return "downloads";

				// Gives "days", the same text as the "Days" key, but as a separate literal.
				case "UnitDays":
					return "days";

				case "SendDownloadNotification":
					return "Send download notification to sender";

				// This text ends with a colon, whereas "SendDownloadNotification" above ends
				// without one.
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

				// Enum-backed pair: a type named DownloadAuthenticationMode with the values
				// StandardAuthentication and AdvancedAuthentication reaches these two cases.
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

				// A type named ConditionType with the values Priority, Sensitivity, AttachmentSize
				// and AttachmentCount maps to these four cases. Any other value gives the marker.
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

				//Rules.UI
				case "IsEnabled":
					return "Is enabled";

				case "AppliesTo":
					return "This rule applies to";

				case "AndChecks":
					return "and checks";

				// These direction texts are lower case and carry no end punctuation. A
				// RuleDirection enum value reaches them by the usual type-name prefix.
				case "RuleDirectionInternallySent":
					return "internally sent";

				case "RuleDirectionInternallyReceived":
					return "internally received";

				case "RuleDirectionExternallySent":
					return "externally sent";

				case "RuleDirectionExternallyReceived":
					return "externally received";

				case "RuleDirectionAllInternal":
					return "internal";

				case "RuleDirectionAllExternal":
					return "external";

				case "RuleDirectionAllSent":
					return "sent";

				case "RuleDirectionAllReceived":
					return "received";

				case "RuleDirectionAll":
					return "all";

				// Connective words for rule descriptions are single entries. "When" and "Except
				// if" are capitalised, while "and", "or" and "messages" are not.
				case "Messages":
					return "messages";

				case "And":
					return "and";

				case "When":
					return "When";

				case "Or":
					return "or";

				case "ExceptIf":
					return "Except if";

				case "ThenItReplaces":
					return "Then it replaces";

				//Rules.UI.Actions
				case "RuleAttachmentTypeAllAttachments":
					// A type named RuleAttachmentType reaches these cases. Its value names end in
					// AllAttachments, InlineAttachmentsOnly and StandardAttachmentsOnly.
					return "all attachments";

				case "RuleAttachmentTypeInlineAttachmentsOnly":
					return "inline attachments";

				case "RuleAttachmentTypeStandardAttachmentsOnly":
					return "standard attachments";

				case "WithLinksSoThat":
					return "with links so that";

				case "Anyone":
					return "anyone";

				case "AuthenticatedRecipients":
					return "authenticated recipients";

				case "CanDownloadThemUpTo":
					return "can download them up to";

				case "TimesOverTheNext":
					return "times over the next";

				case "WithNoNotifications":
					return "with no notification";

				case "WithSenderNotificationsFor":
					return "with the sender receiving notifications on";

				//Rules.UI.Actions.DownloadNotification
				case "DownloadNoticeNone":
					// The none option maps to empty text, so the rule description adds no
					// notification wording for it.
					return "";

				// Same texts as the "FirstDownload" and "EveryDownload" keys further down, each
				// held as its own literal.
				case "DownloadNoticeFirstDownload":
					return "first download";

				case "DownloadNoticeEveryDownload":
					return "every download";

				//Rules.UI.Actions.UploadNotification
				case "UploadFailure":
					return "upload failure";

				case "UploadSuccess":
					return "upload success";

				//Rules.NotificationDescription
				case "EditableField":
					return "Editable field";

				case "NonEditableFiled":
					// Empty text here means non-editable fields carry no label.
					return "";

				//Rules.YesNoEnum
				case "YesNoByteYes":
					// Enum-backed key: the YesNoByte type name followed by the value name.
					return "Yes";

				case "YesNoByteNo":
					return "No";

				//Rules.Validation
				case "UploadSuccessNotification":
					return "Upload Success Notification";

				case "UploadFailureNotification":
					return "Upload Failure Notification";

				//Shared
				case "HostDomain":
					return "Host Domain(s)";

				// The '*' inside the text is a quoted asterisk character shown to the user, not a
				// pattern used by this method.
				case "HostDomainRequired":
					return "Host domains is required. If you want to allow all domains enter '*'";

				case "HostDomainTooLong":
					return "Host domains too long";

				case "Availability":
					return "Availability";

				case "ExpireAfter":
					return "Expire after (days)";

				case "ExpirationRequired":
					return "Expiration required";

				case "InvalidExpiration":
					return "Invalid expiration";

				// Same text as "MaxDownloadsPerRecipient" further down. The two are separate
				// literals.
				case "MaxDownloads":
					return "Max downloads per recipient";

				case "InvalidMaxDownloads":
					return "Invalid max downloads";

				// Same text as "MaxDownloadsRequired" further down, held separately.
				case "MaxLimitRequired":
					return "Max limit required";

				case "SendDownloadNotice":
					return "Send download notice";

				case "AuthenticationMode":
					return "Download authentication mode";

				//Transfer.Messages
				case "RecipientRequired":
					return "Recipient required";

				// This text starts with "is", so it is a fragment meant to follow an address
				// supplied by the caller.
				case "IsInvalidRecipientAddress":
					return "is an invalid recipient address";

				case "NotCorrectlyConfigured":
					return "The server is not correctly configured";

				//UI (Active Directory)
				case "SyncRunning":
					return "Active Directory synchronization is running.";

				case "SyncNotRunning":
					return "Active Directory synchronization is not running.";

				case "AutomaticallyLicenseAdUsers":
					return "Automatically license users from Active Directory MFT user groups";

				case "EnableSynchronization":
					return "Enable Synchronization";

				//UI (Image Replacement)
				case "ServerAddress":
					return "Server Address";

				case "ImageReplaceInEmailPageTitle":
					return "Email Replaced Image";

				case "ImageReplaceDescription":
					return "When inline images are extracted from emails, they will be replaced with the following image:";

				case "ImageReplaceDescriptionSecondary":
					return "If you cannot see the preview above then your URL might be broken and you should specify a new image URL.";

				case "ImageUrlLabel":
					return "Update Image URL";

				//UI (SMTP).
				case "ConfigureSmtpSettings":
					return "In order to complete installation please configure the SMTP settings below:";

				case "ConfigureSmtpTitle":
					return "Configure your SMTP settings";

				case "TestEmail":
					return "Test Email";

				case "TestEmailDetails":
					return "Send a test email to verify SMTP setting and routing are properly configured.";

				case "SenderRequired":
					return "Sender Required";

				// Returns "Sender", the same as the Sender property, but as its own literal, so
				// editing the property does not change this key.
				case "From":
					return "Sender";

				// Returns "Recipient" as a literal, independent of the Recipient property.
				case "To":
					return "Recipient";

				//Update
				case "NewAvailableVersion":
					return "New version available";

				case "NewAvailableVersions":
					return "New versions available";

				// Other keys that show the application name, such as "SetupTitle" and
				// "TestMessageTitle", hold it in their own literals and do not read this entry.
				case "AppName":
					return "Policy Patrol Managed File Transfer";

				case "AppUpToDate":
					return "Your application is up to date.";

				//QuickStart
				case "Welcome":
					return "Welcome";

				// The apostrophe in this text is the typographic ’ character, not an ASCII quote.
				case "Intro":
					return "This Quick Guide will get you familiar with some of MFT’s features. You can access it anytime from your MFT settings.";

				case "NewTransfer":
					return "New Transfer";

				case "NewTransferDetails":
					return "Just tap the New Transfer button at any time to start a new file transfer.";

				case "InviteUsers":
					return "Invite Users";

				case "InviteUsersDetails":
					return "Click on the Invite New User link in the Users tab to invite a new users";

				case "StepTwo":
					return "Who do you want to send files to?";

				case "AddMessage":
					return "Add a message";

				case "Optional":
					return "optional";

				case "AdjustTransferSettings":
					return "Adjust Transfer Settings";

				//Templates.Editor.FirstTab
				case "Notification":
					return "Notification";

				case "HtmlBody":
					return "HTML Body";

				//Templates.Editor.SecondTab.Fields
				case "MergeFieldToName":
					// Each MergeField key's suffix is the name used inside markers in the template
					// texts below. For example, MergeFieldFileName pairs with [%]FileName[%] in
					// SuccessfulDownloadSubject, and MergeFieldDownloadedByName pairs with
					// [%]DownloadedByName[%].
					return "To Name";

				case "MergeFieldToNameGeneric":
					return "To Name Generic";

				case "MergeFieldDownloadedByName":
					return "Downloaded By";

				case "MergeFieldFromName":
					return "From Name";

				case "MergeFieldInitialSenderName":
					return "Initial Sender Name";

				case "MergeFieldDateAndTime":
					return "Date and Time";

				case "MergeFieldFileName":
					return "Filename";

				case "MergeFieldFileList":
					return "File List";

				case "MergeFieldOptionalFileList":
					return "Optional File List";

				case "MergeFieldIpAddress":
					return "IP Address";

				case "MergeFieldMessage":
					return "Message";

				case "MergeFieldOptionalMessage":
					return "Optional Message";

				case "MergeFieldCreateAccountLink":
					return "Create Account Link";

				case "MergeFieldResetPasswordLink":
					return "Reset Password Link";

				case "MergeFieldTransferSubject":
					return "Transfer Subject";

				case "MergeFieldActivationLink":
					return "Activation Link";

				case "MergeFieldFromEmail":
					return "From Email";

				// Shows "Username", while the marker in PasswordResetHtmlBody is [%]UserName[%],
				// matching this key's suffix with a capital N.
				case "MergeFieldUserName":
					return "Username";

				//Templates.Editor.Buttons
				case "Preview":
					return "Preview";

				case "ResetToDefault":
					return "Reset to default";

				case "ResetConfirmation":
					return "Are you sure you want to reset this template? All changes will be lost.";

				case "ClosePreview":
					return "Close Preview";

				//UI
				case "CreateWidget":
					return "Create Widget";

				case "EditWidget":
					return "Edit Widget";

				//UI.Messages
				case "AvailabilityState":
					return "Status";

				case "HtmlSnippet":
					return "HTML Snippet";

				case "AddWidgetButton":
					return "Add Widget";

				case "UnlimitedWidgetLicenses":
					return "You have unlimited widget licenses";

				//AvailabilityStateEnum
				case "WidgetAvailabilityStateEnabled":
					// The key prefix is WidgetAvailabilityState, so an enum value reaches these
					// cases only if its type carries exactly that name.
					return "Enabled";

				case "WidgetAvailabilityStateDisabled":
					return "Disabled";

				case "HostDomains":
					return "Host Domains";

				//WidgetItem
				case "Editable":
					return "Editable";

				//WidgetItem.Messages
				case "Contacts":
					return "Contacts";

				case "ChangeUrl":
					return "Change URL";

				//Account
				case "AccountInformation":
					return "Account Information";

				case "AccountType":
					return "Account Type";

				case "Storage":
					return "Storage";

				case "Unlimited":
					return "Unlimited";

				case "WebSite":
					return "Web Site";

				case "Resources":
					return "Resources";

				case "InviteNewUser":
					return "Invite New User";

				//UserType
				case "UserTypeSimpleRecipient":
					// Enum-backed: a type named UserType with the value Administrator gives
					// "Administrator", the same text as the plain "Administrator" key.
					return "Simple Recipient";

				case "UserTypeInvitation":
					return "Invitation";

				case "UserTypeAcceptedInvitation":
					return "Accepted Invitation";

				case "UserTypeContact":
					return "Contact";

				case "UserTypeBilling":
					return "Billing";

				case "UserTypeUser":
					return "User";

				case "UserTypeAdministrator":
					return "Administrator";

				case "UserTypeComplianceOfficer":
					return "Compliance Officer";

				//UiBox
				case "UiBoxInbox":
					// Enum-backed counterparts of the bare "Inbox" to "Deleted" keys earlier in
					// the switch, for a type named UiBox.
					return "Inbox";

				case "UiBoxOutbox":
					return "Outbox";

				case "UiBoxDrafts":
					return "Drafts";

				case "UiBoxDeleted":
					return "Deleted";

				//Transfer.UI
				case "NewTransferTitle":
					// Same text as the "NewTransfer" key, but as a separate literal.
					return "New Transfer";

				case "AttachFileButton":
					return "Attach a file";

				case "ExpirationSettings":
					return "Expiration Settings";

				case "UploadingFile":
					return "Uploading File…";

				// Same text as "ErrorUploadingFile" further down. The two literals are
				// independent.
				case "FileUploadError":
					return "Error uploading file";

				case "Submit":
					return "Submit";

				case "RemovingFile":
					return "Removing File…";

				//TransferDropZone
				case "SelectFilesTitle":
					return "Select files you want to send";

				// The 1GB figure exists here only as text. Nothing in this class enforces a file
				// size, and "UpTo1GbNice" repeats the figure in its own literal.
				case "UpTo1Gb":
					return "Up to 1GB per file";

				//ModalButtonType
				case "ModalButtonTypeCancel":
					// Enum-backed entries for a type named ModalButtonType with the values Cancel,
					// Save and Done.
					return "Cancel";

				case "ModalButtonTypeSave":
					return "Save";

				case "ModalButtonTypeDone":
					return "Done";

				//ApplicationVersion
				case "ApplicationVersion":
					return "Application Version";

				case "Agents":
					return "Agents";

				case "Version":
					return "version";

				//Template Types
				case "TemplateTypeSuccessfulUpload":
					// These enum-backed names match the template groups further down. For example,
					// TemplateTypeFailedUpload goes with the FailedUploadSubject,
					// FailedUploadHtmlBody and FailedUploadPlainBody keys.
					return "Successful Upload";

				case "TemplateTypeSuccessfulDownload":
					return "Successful Download";

				case "TemplateTypeFailedUpload":
					return "Failed Upload";

				case "TemplateTypeInvitation":
					return "Invitation";

				case "TemplateTypePasswordReset":
					return "Password Reset";

				case "TemplateTypeSuccessfulDownloadAnonymous":
					return "Successful Download Anonymous";

				case "TemplateTypeActivation":
					return "Activation";

				case "TemplateTypeReceiveFiles":
					return "Receive Files";

				//Controller Messages
				//AdSettingsController
				case "FailedToCreateGroups":
					return "Unable to create mandatory MFT groups into Active Directory. Please try using a user with higher privileges.";

				case "UnableToConnect":
					return "Unable to connect to Active Directory";

				case "SettingsUpdated":
					return "Active Directory settings have been updated";

				//SmtpSettingsController
				case "TestEmailSentTo":
					// As above, the doubled backslash leaves a literal backslash followed by n in
					// the text, not a newline.
					return "Email sent\\nAn email message has been sent to";

				//Security Question
				case "SecurityQuestionCityNameWhereSpouseWasMet":
					// Enum-backed questions for a type named SecurityQuestion. Each value name
					// follows that prefix, as in CityNameWhereSpouseWasMet.
					return "In what city did you meet your spouse/significant other?";

				case "SecurityQuestionFavoritePetName":
					return "What is the name of your favorite pet?";

				case "SecurityQuestionOldestChildMiddleName":
					return "What is the middle name of your oldest child?";

				// The returned question ends with a space after the question mark, and it is
				// returned exactly so.
				case "SecurityQuestionBestHighSchoolFriendName":
					return "What is the name of your best friend in high school? ";

				case "SecurityQuestionOldestSiblingMiddleName":
					return "What is your oldest sibling's middle name?";

				case "SecurityQuestionMotherMaidenName":
					return "What is your maternal grandmother's maiden name?";

				case "SecurityQuestionCityNameOfFirstJob":
					return "In what city or town was your first job?";

				case "SecurityQuestionSpouseMotherMaidenName":
					return "What is your spouse's mother's maiden name?";

				case "SecurityQuestionFavoriteTeacherName":
					return "What is the name of your favorite childhood teacher?";

				case "SecurityQuestionFirstCarMakeAndModel":
					return "What was the make and model of your first car?";

				//Change Url
				case "ApplicationUrlTitle":
					return "Change the application URL";

				case "UrlChangeWarning":
					return "If you change this url the old links for the files sent will not work any more.";

				case "Url":
					return "URL";

				//SizeModeEnum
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

				//FileSizeUnit
				case "FileSizeUnitB":
					// Only the values B, KB, MB and GB have entries. Any other FileSizeUnit value
					// reaches the default marker.
					return "B";

				case "FileSizeUnitKB":
					return "KB";

				case "FileSizeUnitMB":
					return "MB";

				case "FileSizeUnitGB":
					return "GB";

				//MessageSensitivity
				case "SensitivityNormal":
					return "Normal";

				case "SensitivityPersonal":
					return "Personal";

				case "SensitivityPrivate":
					return "Private";

				case "SensitivityConfidential":
					return "Confidential";

				//MessagePriority
				case "PriorityHigh":
					return "High";

				// Both "PriorityNormal" and "SensitivityNormal" give "Normal" from separate
				// literals.
				case "PriorityNormal":
					return "Normal";

				case "PriorityLow":
					return "Low";

				//Tenant
				case "MftInstanceName":
					// "CompanyInvalid" further down shows "Invalid instance name", wording that
					// goes with this label rather than the word company.
					return "MFT Instance Name";

				case "HostRequired":
					return "Host required";
				
				// Splitting the return over two lines changes nothing. The text is identical to
				// "DownloadNoticeFirstDownload".
				case "FirstDownload":
					return
					"first download";
				
				case "EveryDownload":
					return
					"every download";

				case "CompanyInvalid":
					return "Invalid instance name";

				//URL Validator
				case "InvalidUrlProtocol":
					return "The protocol is invalid. The URL must start with 'http' or 'https'";

				// The text ends after "with", and nothing in this method appends the required
				// start of the address.
				case "TenantUrlHasFixedFormat":
					return "You can't change the name of your tenant. The URL must always start with";

				case "DomainRequired":
					return "Please specify your domain.";

				//URL Validator Errors
				case "InvalidUrl":
					return "The remote server has thrown an internal error. URL is not valid";

				case "ServerCertificateNotValidated":
					return "Warning: The server certificate could not be validated.";

				// The "401 Access Denied" inside this text is literal wording, not a status this
				// method checks.
				case "ProtocolLevelError":
					return "The response received from the server was complete but indicated a protocol-level error. For example, an HTTP protocol error such as 401 Access Denied would use this status.";

				case "UrlRequired":
					return "URL is required";
				
				// Like "IsInvalidRecipientAddress", these two texts start with "is" and are
				// fragments meant to follow an address.
				case "NotInternalUserEmail":
					return "is not an internal user's address";
				
				case "NotLicensedUserEmail":
					return "is not a licensed user's address";

				case "JavascriptDisabledMessage":
					return "The widget cannot be loaded because your browser does not support JavaScript.";

				case "WidgetUnavaliableTitle":
					return "Widget unavailable";

				case "WidgetUnavaliableMessage":
					return "This widget is invalid";

				case "WidgetInvalidCompany":
					return "This widget is unavailable because the company is invalid";

				case "WidgetDisabled":
					return "This widget is disabled";

				case "WidgetUnavailableForDomain":
					return "Widget is not available for this domain";

				case "WidgetNotLicensed":
					return "Widget is not available because there are not enough licenses";

				case "FileAddedSuccessfully":
					return "added successfully";

				// These four cases read the properties defined at the top, unlike most entries in
				// this part of the switch.
				case "PageNotFoundTitle":
					return PageNotFoundTitle;

				case "PageNotFoundOrNotAvailableYet":
					return PageNotFoundOrNotAvailableYet;

				case "PageNotFound":
					return PageNotFound;

				case "PageNotFoundOrNotEnoughPermissions":
					return PageNotFoundOrNotEnoughPermissions;

				//Templates Controller Messages
				case "WasResetToDefault":
					return "Template was reset to default";

				case "WasSaved":
					return "Template saved";

				//Template Editor Messages
				case "BodyTooLong":
					// The four "…TooLong" template messages name no limit. Any length check
					// happens outside this method.
					return "Please use a shorter HTML body template";

				case "SubjectTooLong":
					return "Please use a shorter subject template";

				case "SenderTooLong":
					return "Please use a shorter sender template";

				case "TextBodyTooLong":
					return "Please use a shorter text body template";

				//ApplicationUrlController
				case "UrlUpdated":
					return "The application url has been updated successfully.";

				//Account Controller Messages
				case "TestMessageTitle":
					// Subject and body of the SMTP test email. Each names the application in its
					// own literal.
					return "PolicyPatrol MFT SMTP Test";

				case "TestMessageBody":
					return "This is a confirmation that SMTP is correctly configured in PRILEVEX";

				case "DirectionNotSpecified":
					// As above, the doubled backslash leaves a literal backslash followed by n in
					// the text, not a newline.
					return "You have chosen to use specific directions but haven't specified any.\\nPlease either check a direction or choose not to use specific directions.";

				case "InvalidValue":
					return "You have entered an invalid value";

				// This text also holds a literal backslash followed by n rather than a line break,
				// in the same way as "DirectionNotSpecified".
				case "ContitionsEnabledButNotSpecified":
					return "You have chosen to use conditions but haven't specified any.\\nPlease either check a condition or choose not to use conditions";

				case "ExceptionsEnabledButNotSpecified":
					return "You have chosen to use exceptions but haven't specified any.\\nPlease either check an exception or choose not to use exceptions";

				// The numbered lines and members are separate keys, so a caller must request each
				// one by number. Nothing here iterates over them.
				case "SetupCompleteLine1":
					return "Policy Patrol MFT Setup is now complete.";

				case "SetupCompleteLine2":
					return "Next, you must configure Policy Patrol MFT Users by adding members to the following Active Directory groups:";

				case "SetupCompleteMembers1":
					return "Policy Patrol MFT Users";

				case "SetupCompleteMembers2":
					return "Policy Patrol MFT Administrators";

				case "SetupCompleteMembers3":
					return "Policy Patrol MFT Compliance Officers";

				case "SetupCompleteLine3":
					return "Alternatively, you can add Policy Patrol MFT Users by going to Users > Invite New User in the Policy Patrol MFT portal.";

				case "EnterPortal":
					return "Enter portal";

				case "SetupTitle":
					return "Policy Patrol MFT Setup";

				case "ConfigureRequired":
					return "To complete the setup, you must configure your account and SMTP settings.";

				case "ClickNext":
					return "Click 'Next' to continue.";

				//AgentController
				case "CommandRefused":
					// Agent command outcomes are kept as separate keys. "UnknownError" is a
					// general fallback text, not the missing-resource marker.
					return "The agent refused the command";

				case "NotResponding":
					return "The agent does not respond";

				case "UnableToContact":
					return "Unable to contact the agent";

				case "UnknownError":
					return "Unknown error";

				//ContactsController
				case "RoleRequired":
					return "Please check a role for the account";

				case "InvitationSent":
					return "Invitation sent";

				case "QuestionAndAnswerRequired":
					return "Question and answer required";

				case "AccountUpdated":
					return "Your account information has been updated";

				case "ChangePasswordFromAD":
					return "You are AD managed. To change your password please go to Active Directory.";

				case "WrongOldPassword":
					return "Your old password is incorrect";

				case "InvitationDeleted":
					return "Invitation deleted";

				case "CannotDisableYourself":
					return "You cannot disable yourself";

				case "CannotEnableYourself":
					return "You cannot enable yourself";

				case "CannotLicenseYourself":
					return "You cannot license yourself";

				case "CannotUnlicenseYourself":
					return "You cannot unlicense yourself";

				// Lower-case fragments such as "attachment count is" are meant to be followed by a
				// value supplied by the caller.
				case "AttachmentCountIs":
					return "attachment count is";

				case "SizeOfAllAttachmentsIs":
					return "size of all attachments is";

				case "SizeOfAnyAttachmentIs":
					return "size of any attachment is";

				case "MustCheckOption":
					return "You must check at least one option";

				case "MessagePriorityIs":
					return "message priority is";

				case "MessageSensitivityIs":
					return "message sensitivity is";

				case "ExpiresOn":
					return "expires on";

				case "Valid":
					return "Valid";

				case "ExpireAfterSimple":
					return "Expire After:";

				case "IsAnInvalid":
					return "is an invalid";

				case "MessageRequired":
					return "Message is required";

				case "MessageBodyPlain":
					return "Message Body (plain text version)";

				case "EditorNote1":
					return "Note: The email will be sent in both HTML and plain text so that all email clients can render it correctly.";

				case "EditorNote2":
					return "However, you can choose to leave the plain text version empty. In that case only the HTML version will be sent.";

				case "Culture":
					// A culture name, not display text. Changing it changes a locale identifier
					// rather than a label.
					return "en-GB";

				case "FirstNameRequired":
					return "First name is required";

				case "SurnameRequired":
					return "Last Name is required";

				case "AnswerRequired":
					return "Answer is required";

				case "AnswerTooLong":
					return "Answer is too long";

				//Folder
				case "Restore":
					return "Restore";

				case "Purge":
					return "Purge";

				//Master.UI
				case "SearchForFiles":
					return "Search for files…";

				case "QuickStartGuide":
					return "Quick Start guide";

				case "Support":
					return "Support";

				//RulesController
				case "Apply":
					return "Apply";

				// Same text as "MaxDownloads" earlier, held as a separate literal.
				case "MaxDownloadsPerRecipient":
					return "Max downloads per recipient";

				// Gives "Max limit required", the same text as "MaxLimitRequired", from its own
				// literal.
				case "MaxDownloadsRequired":
					return "Max limit required";

				case "NameRequired":
					return "Name required";

				case "DescriptionRequired":
					return "Description required";

				case "Enabled":
					return "Enabled";

				case "Disabled":
					return "Disabled";

				//Agent
				case "CommunicationStateUnavailable":
					// Enum-backed entries for the types CommunicationState and AgentState. A value
					// with no case here shows the missing-resource marker carrying only its value
					// name.
					return "Unavailable";

				case "CommunicationStateAvailable":
					return "Available";

				case "AgentStateActive":
					return "Active";

				case "AgentStateInactive":
					return "Inactive";

				case "AgentStateKnown":
					return "Known";

				case "AgentStateDisconnected":
					return "Disconnected";

				case "AgentStateConnected":
					return "Connected";

				case "AgentStateDisconnecting":
					return "Disconnecting";

				case "AgentStateUninstalled":
					return "Uninstalled";

				case "Loading":
					return "loading…";

				case "Unregister":
					return "Unregister";

				case "ConfirmDeleteWidget":
					return "Are you sure you want to delete this widget?";

				case "CreationDate":
					return "Creation date";

				case "RecipientTooLong":
					return "List of recipients is too long";

				case "NameTooLong":
					return "Name is too long";

				case "MessageDetails":
					return "Message details";

				case "FromName":
					return "From (name)";

				case "FromEmail":
					return "From (email)";

				case "Attachments":
					return "Attachments";

				// Repeats the 1GB figure from "UpTo1Gb" in its own literal, so both must change
				// together if the figure changes.
				case "UpTo1GbNice":
					return "Please attach files up to 1GB each";

				case "Discard":
					return "Discard";

				case "MaxDownloadsSimple":
					return "Max downloads";

				case "MessageSent":
					return "Thank you. Your message has been sent.";

				case "SendNewMessage":
					return "Send a new message";

				case "ErrorUploadingFile":
					return "Error uploading file";

				case "ErrorRemovingFile":
					return "Error removing file";

				//Signature
				case "TemplateTypeSignature":
					return "Signature";

				case "MergeFieldSignature":
					return "Signature";

				//SuccessfulUpload
				case "SuccessfulUploadSubject":
					// Email templates use merge markers of the form [%]Name[%]. The names match
					// the MergeField* keys without their prefix. A marker whose name no longer
					// matches a merge field is not filled in, so rename both together.
					return
						 "[%]TransferSubject[%] uploaded successfully";

				case "SuccessfulUploadHtmlBody":
					// The doubled apostrophes are two literal apostrophe characters, not a C#
					// escape. The HTML and plain-text bodies carry the same wording and markers,
					// so edit them as a pair.
					return
						"<p>Hi [%]InitialSenderName[%],</p><p>Files for message ''[%]TransferSubject[%]'' have been uploaded successfully at [%]DateAndTime[%]:<br />[%]FileList[%]</p><p>[%]Signature[%]<br /></p><p></p>";

				case "SuccessfulUploadPlainBody":
					// The plain bodies use CRLF line breaks, and \r\n\r\n between blocks gives one
					// blank line.
					return
						"Hi [%]InitialSenderName[%],\r\n\r\nFiles for message ''[%]TransferSubject[%]'' have been uploaded successfully at [%]DateAndTime[%]:\r\n[%]FileList[%]\r\n\r\n[%]Signature[%]";
				
				//Successful download
				case "SuccessfulDownloadSubject":
					// The two markers here match MergeFieldFileName and MergeFieldDownloadedByName
					// through their suffixes.
					return "File [%]FileName[%] downloaded by [%]DownloadedByName[%]";

				case "SuccessfulDownloadHtmlBody":
					return "<p>Hi [%]InitialSenderName[%],</p><p>File <strong>[%]FileName[%]</strong> was downloaded by [%]DownloadedByName[%] at [%]DateAndTime[%].</p><p>[%]Signature[%]<br /></p>";

				case "SuccessfulDownloadPlainBody":
					return "Hi [%]InitialSenderName[%],\r\n\r\nFile [%]FileName[%] was downloaded by [%]DownloadedByName[%] at [%]DateAndTime[%].\r\n\r\n[%]Signature[%]";

				//Failed Upload
				case "FailedUploadSubject":
					return "Upload failed for [%]TransferSubject[%]";

				// The HTML body wraps its later blocks in div elements. The plain version gives
				// each block its own paragraph, separated by a blank line.
				case "FailedUploadHtmlBody":
					return "<p>Dear [%]InitialSenderName[%],</p><p>Your message [%]TransferSubject[%] was not sent correctly because the file [%]FileName[%] failed to upload.</p><div><p>Please try uploading your file again.</p></div><div><p>If you are still having problems, please do not hesitate to contact us.</p></div><div>[%]Signature[%]<br /></div>";

				case "FailedUploadPlainBody":
					return "Dear [%]InitialSenderName[%],\r\n\r\nYour message [%]TransferSubject[%] was not sent correctly because the file [%]FileName[%] failed to upload.\r\n\r\nPlease try uploading your file again.\r\n\r\nIf you are still having problems, please do not hesitate to contact us.\r\n\r\n[%]Signature[%]";

				//Invitation
				case "InvitationSubject":
					return "Invitation from [%]FromName[%]";

				case "InvitationHtmlBody":
					// Some markers take a second part after [#], as in
					// [%]ToNameGeneric[#]Sir/Madam[%]. The two-part markers are nested here, so
					// the count of [%] and [#] tokens must stay balanced when this text is edited.
					return "<p>Dear [%]ToNameGeneric[#]Sir/Madam[%],</p><p>[%]FromName[%] invited you to [%]CreateAccountLink[#]create an account[%] for secure file transfer.</p><p>[%]OptionalMessage[#][%]FromName[%] also sent you this message:<br />[%]</p><div>[%]Signature[%]<br /></div>";

				// Worked count: the HTML and plain invitation bodies each hold twelve [%] tokens
				// and three [#] tokens. Recounting after an edit shows whether both still match.
				case "InvitationPlainBody":
					// This must keep the same marker structure as InvitationHtmlBody, with line
					// breaks in place of tags.
					return "Dear [%]ToNameGeneric[#]Sir/Madam[%],\r\n\r\n[%]FromName[%] invited you to [%]CreateAccountLink[#]create an account[%] for secure file transfer.\r\n\r\n[%]OptionalMessage[#][%]FromName[%] also sent you this message:\r\n[%]\r\n\r\n[%]Signature[%]";

				//Password Reset
				case "PasswordResetSubject":
					// This subject has no merge markers, so it is the same for every recipient.
					return "Password reset";

				case "PasswordResetHtmlBody":
					return "<p>Dear [%]ToName[%],</p><p>A password reset was requested for your account. Your username is [%]UserName[%].</p><p>You can [%]ResetPasswordLink[#]reset your password[%].</p><p>Thanks</p><div>[%]Signature[%]<br /></div>";

				case "PasswordResetPlainBody":
					return "Dear [%]ToName[%],\r\n\r\nA password reset was requested for your account. Your username is [%]UserName[%].\r\n\r\nYou can [%]ResetPasswordLink[#]reset your password[%].\r\n\r\nThanks\r\n\r\n[%]Signature[%]";

				//Successful Download Anonymous
				case "SuccessfulDownloadAnonymousSubject":
					// Unlike the named download template, this one has no DownloadedByName marker
					// in its subject or bodies.
					return "File [%]FileName[%] downloaded";

				case "SuccessfulDownloadAnonymousHtmlBody":
					return "<p>Hi [%]InitialSenderName[%],</p><p>File <strong>[%]FileName[%]</strong> was downloaded at [%]DateAndTime[%].</p><div>[%]Signature[%]<br /></div>";

				case "SuccessfulDownloadAnonymousPlainBody":
					return "Hi [%]InitialSenderName[%],\r\n\r\nFile [%]FileName[%] was downloaded at [%]DateAndTime[%].\r\n\r\n[%]Signature[%]";

				//Activation
				case "ActivationSubject":
					return "Account activation";

				case "ActivationHtmlBody":
					return "<p>Dear [%]ToNameGeneric[#]Sir/Madam[%],</p><p>Your account has been created. You need to activate your account in order to use it.</p><p>Please [%]ActivationLink[#]activate your account[%].</p><div>[%]Signature[%]<br /></div>";

				case "ActivationPlainBody":
					return "Dear [%]ToNameGeneric[#]Sir/Madam[%],\r\n\r\nYour account has been created. You need to activate your account in order to use it.\r\n\r\nPlease [%]ActivationLink[#]activate your account[%].\r\n\r\n[%]Signature[%]";

				//Receive Files
				case "ReceiveFilesSubject":
					// The whole subject is the single TransferSubject marker, so the subject line
					// is whatever value fills that marker.
					return "[%]TransferSubject[%]";

				case "ReceiveFilesHtmlBody":
					// Each optional block opens with a two-part marker and is closed by the lone
					// [%] after its content. Keep every block's tokens paired.
					return "<p>Hello,</p><p>[%]OptionalMessage[#][%]FromName[%] sent you a message:<br />[%]</p><p>[%]OptionalFileList[#][%]FromName[%] attached the following files:<br />[%]</p><div>[%]Signature[%]<br /></div>";

				// Worked count: the HTML and plain receive-files bodies each hold ten [%] tokens
				// and two [#] tokens, with two optional blocks and a signature.
				case "ReceiveFilesPlainBody":
					return "Hello,\r\n\r\n[%]OptionalMessage[#][%]FromName[%] sent you a message:\r\n[%]\r\n\r\n[%]OptionalFileList[#][%]FromName[%] attached the following files:\r\n[%]\r\n\r\n[%]Signature[%]";
				// Global Consts
				case "CopyrightShort":
					return "Copyright &copy; 2013 Fabrikam Inc. All rights reserved";

				case "RichTextVersion":
					return "Rich Text Version:";

				case "PlainTextVersion":
					return "Plain Text Version:";

				// Common things
				case "Options":
					return "Options";

				case "UnhandledStatus":
					return "Unhandled status";

				case "CouldNotTestUrl":
					return "Could not test URL";

				case "ReturnedForUrl":
					return "returned for URL";

				case "ExceptionIs":
					return "The exception mesage is";

				case "NumberOfAttachmentsIs":
					return "Number of attachments is";

				case "AttachmentSizeIs":
					return "Attachment size is";

				case "NameResolutionFailure":
					return "Make sure you update your dns records and add the new url to the IIS Bindings for the MFT Site";

				// "The URL" and "could not be reached" are separate fragments. This method does
				// not place any URL between them.
				case "TheUrl":
					return "The URL";

				case "CouldNotBeReached":
					return "could not be reached";

				case "DownloadLimitTab":
					return "Download Limit";

				case "InvitationHasBeenSent":
					return "The invitation has been sent";

				case "InviteSuccessTitle":
					return "Invite Success";

				// The key "TransferSettings" gives "Default Transfer Settings". The switch matches
				// only the string, so the section property of the same name is not involved.
				case "TransferSettings":
					return "Default Transfer Settings";

				//Transfer Merge Fields
				case "MergeFieldDownloadAuthenticationMode":
					return "Download Authentication Mode";

				case "MergeFieldDaysUntilTransferExpiration":
					return "Days Until Transfer Expiration";
					
				case "MergeFieldExpiryDatesForEveryAttachment":
					return "Expiry Dates For Every Attachment";

				case "MergeFieldDateWhenTransferExpires":
					return "Date When Transfer Expires";

				case "MergeFieldFileExpirationDate":
					return "File Expiration Date";

				case "MergeFieldRemainingDownloads":
					return "Remaining Downloads";

				case "RetentionPolocy":
					return "Retention Policy";

				// Enum-backed units for a type named TimeUnit with the values Days, Months and
				// Years. Any other value reaches the default marker.
				case "TimeUnitDays":
					return "Days";
					
				case "TimeUnitMonths":
					return "Months";

				case "TimeUnitYears":
					return "Years";

				case "ValueRequired":
					return "Value required";

				case "OptionsDescription":
					return "Select your retention policy:";

				case "PhysicallyDeleted":
					return "Removed from System";

				// "FileIsPurged" gives the short status "Purged", while its two download variants
				// give a separate title and message.
				case "FileIsPurged":
					return "Purged";

				case "FileIsPurgedDownloadInfo":
					return "The file is no longer available";

				case "FileIsPurgedDownloadTitle":
					return "Unavailable";

				case "TransferSettingsDescription":
					return "These settings will be used as the default settings when sending new transfers through the portal.";

				case "IgnoreCertificate":
					return "Ignore Certificate Warnings";

				case "InsertField":
					return "Insert Field";

				// For the string key "Foo" the result is "[missing resource: Foo]". A key that
				// reached here had no inner space and no brace or bracket.
				default:
					// The marker shows the raw key. For an enum this is only the value name, not
					// the type-prefixed form the switch was searched with. The marker is returned
					// as text and never throws, so missing entries show up on screen.
					return "[missing resource: " + key + "]";
			}
		}
	}
}
