/*
 * Supplies the English wording for account screens: registration and activation, password changes,
 * contacts and user invitations, user licensing and security questions. Each text can be read in
 * two ways. One is through a named property or method of the account localization interface. The
 * other is by passing a key to FromKey, whose switch repeats the same literals for the
 * parameterless properties. Keys the switch does not recognise go to the inherited FromKey, so
 * this class adds account wording on top of the general English set, and the methods that take
 * arguments build their sentence by concatenation and have no switch counterpart.
 */
using System.Linq;

namespace PRILEVEX.Localization
{
	/// <summary>
	/// Each member returns a literal or a concatenation and holds no state. Most literals appear
	/// again as a case in FromKey, so a text edited in one place but not the other makes the
	/// property lookup and the key lookup return different wording.
	/// </summary>
	public class AccountLocalizationEn : LocalizationEn, IAccountLocalization
	{
		public string AlreadyCreatedMessageTitle { get { return "Account already created"; } }
		/// <summary>
		/// Concatenation turns status into text with ToString, so an enum value prints its member
		/// name, and a null status leaves nothing after "now ". For example, a status of "Active"
		/// gives "Your account is now Active".
		/// </summary>
		public string YourAccountIsNow(object status) { return "Your account is now " + status; }

		public string CreatedMessageTitle { get { return "Account created"; } }
		public string CreatedMessage { get { return "Your account has been set up. An activation link was sent to your email address. Please check your mailbox for the activation email and follow the activation instructions."; } }

		public string NotActivatedMessageTitle { get { return "Account not yet active"; } }
		public string NotActivatedMessage { get { return "You have been registered but your account was not activated yet. Please check your inbox for account activation and click the activation link"; } }
		public string ResendActivationLink { get { return "Resend activation link"; } }

		public string ActivatedMessageTitle { get { return "Account activated"; } }
		/// <summary>
		/// The trailing space is part of the text and is repeated exactly in the matching FromKey
		/// case, so both paths return the same string.
		/// </summary>
		public string ActivatedMessage { get { return "Your account is now active. "; } }

		public string AlreadyActivatedMessageTitle { get { return "Already Activated"; } }
		public string AlreadyActivatedMessage { get { return "Your account is already active."; } }

		public string CannotActivateMessageTitle { get { return "Cannot Activate"; } }

		public string ChangePasswordPageTitle { get { return "Change Password"; } }

		public string ManagedByActiveDirectory { get { return "Your account is managed by Active Directory"; } }

		public string OldPassword { get { return "Old Password"; } }
		public string NewPassword { get { return "New Password"; } }
		public string ConfirmPassword { get { return "Confirm Password"; } }
		public string PasswordRequired { get { return "Password required"; } }
		public string PasswordTooShort { get { return "Password is too short"; } }
		public string PasswordConfirmationRequired { get { return "Password confirmation required"; } }
		public string PasswordMismatch { get { return "Password does not match"; } }
		public string OldPasswordRequired { get { return "Old password is required"; } }

		public string PasswordChangedMessageTitle { get { return "Password Changed"; } }
		public string PasswordChangedMessage { get { return "Your password has been changed"; } }

		public string ContactListingPageTitle { get { return "Manage Contacts"; } }

		public string Name { get { return "Name"; } }
		public string Company { get { return "Company"; } }
		public string EmailAddress { get { return "Email Address"; } }
		/// <summary>
		/// Returns the EmailAddress property rather than its own literal, so the two texts cannot
		/// drift apart. FromKey reaches the same result by calling itself with the key
		/// "EmailAddress".
		/// </summary>
		public string DefaultEmailAddress { get { return EmailAddress; } }

		public string ConflictTitle { get { return "Conflict"; } }
		public string CauseOfConflict { get { return "Cause of conflict"; } }

		public string CreatePageTitle { get { return "Create Account"; } }

		public string InviteContantPageTitle { get { return "Invite Contact"; } }
		public string InviteUserPageTitle { get { return "Invite User"; } }

		public string FirstName { get { return "First Name"; } }
		public string Surname { get { return "Last Name"; } }
		public string CompanyName { get { return "Company"; } }
		public string UserName { get { return "Username"; } }

		public string CustomMessage { get { return "Message"; } }

		public string FirstNameTooLong { get { return "First name is too long"; } }
		public string SurnameTooLong { get { return "Last name is too long"; } }
		public string EmailAddressRequired { get { return "Email address is required"; } }
		public string EmailAddressInvalid { get { return "Invalid email address"; } }
		public string EmailAddressTooLong { get { return "Email address is too long"; } }
		public string SuggestedUsername { get { return "Suggested user name"; } }
		public string UserNameTooLong { get { return "User name is too long"; } }
		public string CompanyTooLong { get { return "Company is too long"; } }
		public string SubjectRequired { get { return "Subject is required"; } }


		public string WhatRolesForUser { get { return "What role should the person have?"; } }

		public string InvitationsTipTitle { get { return "Tip: Invitations"; } }
		/// <summary>
		/// userType is placed between "a new" and "to your account". With "Contact" the sentence
		/// speaks of inviting a new Contact, and a null argument leaves the gap empty.
		/// </summary>
		public string InvitationsTip(object userType) { return "Each time you invite a new " + userType + " to your account, MFT will send them an invitation with further instructions."; }
		/// <summary>
		/// The arguments go in order as the item to open and the area that contains it. For
		/// example, templates "Templates" and settings "Settings" end the sentence with "go to
		/// Templates within Settings."
		/// </summary>
		public string InvitationsTipContinuedForAdministrators(object templates, object settings) { return "To adjust the the instructions go to " + templates + " within " + settings + "."; }

		public string Answer { get { return "Answer"; } }

		public string SecurityQuestionPetName { get { return "Pet name"; } }
		public string SecurityQuestionPrivatePlanetName { get { return "Private planet"; } }

		public string Question { get { return "Question"; } }

		public string PendingContactInvitationsTitle { get { return "Pending Contact Invitations"; } }
		public string PendingUserInvitationsTitle { get { return "Pending User Invitations"; } }

		public string ResendActivationTitle { get { return "Resend Activation"; } }
		public string ActivationLinkSentToYou { get { return "An activation link was sent to your email address"; } }
		public string ActivationCheckEmail { get { return "Please check your mailbox for the activation email and follow the activation instructions"; } }

		public string ManageUsersTitle { get { return "Manage Users"; } }

		public string ManageActiveUsers { get { return "Active Users"; } }
		public string ManageUnlicensedUsers { get { return "Unlicensed Users"; } }
		public string ManageDisabledUsers { get { return "Disabled Users"; } }

		/// <summary>
		/// These three descriptions match the active, unlicensed and disabled user lists above.
		/// Each has a FromKey case under the same name.
		/// </summary>
		public string DisabledUserDescription { get { return "User won't be able to login"; } }
		public string UnlicensedUserDescription { get { return "User can login and access old files, but cannot send/receive new messages"; } }
		public string LicensedUserDescription { get { return "User receives license and can send/receive messages"; } }

		public string UnlimitedUserLicenses { get { return "You have unlimited user licenses"; } }
		/// <summary>
		/// Both counts are inserted as given, and nothing checks that used is at most total.
		/// UsedUserLicenses(3, 10) returns "You are using 3 out of the 10 available user licenses".
		/// UnlimitedUserLicenses is the text for when there is no total to show.
		/// </summary>
		public string UsedUserLicenses(object used, object total) { return "You are using " + used + " out of the " + total + " available user licenses"; }

		public string User { get { return "User"; } }
		public string Administrator { get { return "Administrator"; } }
		public string ComplianceOfficer { get { return "Compliance Officer"; } }
		public string Contact { get { return "Contact"; } }

		public string UsernameOrEmail { get { return "Username or Email Address"; } }
		public string UsernameRequired { get { return "Username required"; } }

		public string SecurityQuestionPageTitle { get { return "Security Question"; } }

		/// <summary>
		/// Each of these ten question properties has a FromKey case with the identical name. A key
		/// equal to one of these names therefore resolves to the full question text.
		/// </summary>
		public string SecurityQuestionCityNameWhereSpouseWasMet { get { return "In what city did you meet your spouse/significant other?"; } }
		public string SecurityQuestionFavoritePetName { get { return "What is the name of your favorite pet?"; } }
		public string SecurityQuestionOldestChildMiddleName { get { return "What is the middle name of your oldest child?"; } }
		/// <summary>
		/// The trailing space inside this question is repeated in its FromKey case, so both lookups
		/// return the same string.
		/// </summary>
		public string SecurityQuestionBestHighSchoolFriendName { get { return "What is the name of your best friend in high school? "; } }
		public string SecurityQuestionOldestSiblingMiddleName { get { return "What is your oldest sibling's middle name?"; } }
		public string SecurityQuestionMotherMaidenName { get { return "What is your maternal grandmother's maiden name?"; } }
		public string SecurityQuestionCityNameOfFirstJob { get { return "In what city or town was your first job?"; } }
		public string SecurityQuestionSpouseMotherMaidenName { get { return "What is your spouse's mother's maiden name?"; } }
		public string SecurityQuestionFavoriteTeacherName { get { return "What is the name of your favorite childhood teacher?"; } }
		public string SecurityQuestionFirstCarMakeAndModel { get { return "What was the make and model of your first car?"; } }

		/// <summary>
		/// With userType "User" the result is "You already invited this User". A null argument
		/// leaves the sentence ending after "this ".
		/// </summary>
		public string AlreadyInvited(object userType) { return "You already invited this " + userType; }

		public string RoleRequired { get { return "Please check a role for the account"; } }
		public string InvitationSent { get { return "Invitation sent"; } }
		public string QuestionAndAnswerRequired { get { return "Question and answer required"; } }
		public string AccountUpdated { get { return "Your account information has been updated"; } }
		public string ChangePasswordFromAD { get { return "You are AD managed. To change your password please go to Active Directory."; } }
		public string WrongOldPassword { get { return "Your old password is incorrect"; } }
		public string InvitationDeleted { get { return "Invitation deleted"; } }
		public string CannotDisableYourself { get { return "You cannot disable yourself"; } }
		public string CannotEnableYourself { get { return "You cannot enable yourself"; } }
		public string CannotLicenseYourself { get { return "You cannot license yourself"; } }
		public string CannotUnlicenseYourself { get { return "You cannot unlicense yourself"; } }

		public string FirstNameRequired { get { return "First name is required"; } }
		public string SurnameRequired { get { return "Last Name is required"; } }
		public string AnswerRequired { get { return "Answer is required"; } }
		public string AnswerTooLong { get { return "Answer is too long"; } }

		public string Type { get { return "Type"; } }
		public string InvitationHasBeenSent { get { return "The invitation has been sent"; } }

		public string InviteSuccessTitle { get { return "Invite Success"; } }

		/// <summary>
		/// Resolves a key to display text in a fixed order. A null or empty string gives null, and
		/// text with a brace or bracket goes to FromKeyedString. Text with an inner space is
		/// returned as it is. Only after these checks is the computed name looked up in the switch,
		/// with unknown names sent to the base implementation. Because the early checks run on
		/// key.ToString(), a key such as "{Name}" never reaches the switch, even though a case
		/// would match "Name".
		/// </summary>
		public override string FromKey(object key)
		{
			// The empty test applies only to keys of type string. A string of spaces is not empty
			// and has no inner space after trimming. It therefore reaches the switch untrimmed,
			// matches no case and ends in the base lookup.
			if (key == null || (key.GetType() == typeof(string) && string.IsNullOrEmpty( (string)key ))) { return null; }

			// Enum keys are named by their type name followed by the member name, while other keys
			// use ToString directly. For example, an enum type Manage with member ActiveUsers
			// gives "ManageActiveUsers" and matches that case, while the plain string
			// "ActiveUsers" matches nothing here.
			string nameOfKey = key.GetType().IsEnum ? key.GetType().Name + key.ToString() : key.ToString();

			// Tested before the space check, so a key containing both a bracket and a space is
			// passed to FromKeyedString rather than returned unchanged. The test reads ToString,
			// not the enum-prefixed name.
			if (key.ToString().Contains("{") || key.ToString().Contains("[")) { return FromKeyedString(key.ToString()); }
			// Trim removes outer spaces before the test, so only a space between words counts.
			// "Old Password" is returned unchanged as ready text. " Name " has no inner space, so
			// it goes on to the switch as " Name ", which matches no case because the switch uses
			// the untrimmed name.
			if (key.ToString().Trim().Contains(' ')) { return key.ToString(); }

			// Case labels must equal the member names exactly, including letter case, since a
			// string switch compares ordinally. "name" or "NAME" match nothing here and fall
			// through to the base lookup.
			switch (nameOfKey)
			{
				// Every case returns the same literal as the property of the same name. A key that
				// matches a case here never reaches the base lookup, so a name defined both here
				// and in the base class resolves to this class's text.
				case "AlreadyCreatedMessageTitle": return "Account already created";
				case "CreatedMessageTitle": return "Account created";
				case "CreatedMessage": return "Your account has been set up. An activation link was sent to your email address. Please check your mailbox for the activation email and follow the activation instructions.";
				case "NotActivatedMessageTitle": return "Account not yet active";
				case "NotActivatedMessage": return "You have been registered but your account was not activated yet. Please check your inbox for account activation and click the activation link";
				case "ResendActivationLink": return "Resend activation link";
				case "ActivatedMessageTitle": return "Account activated";
				case "ActivatedMessage": return "Your account is now active. ";
				case "AlreadyActivatedMessageTitle": return "Already Activated";
				case "AlreadyActivatedMessage": return "Your account is already active.";
				case "CannotActivateMessageTitle": return "Cannot Activate";

				case "ChangePasswordPageTitle": return "Change Password";

				case "ManagedByActiveDirectory": return "Your account is managed by Active Directory";

				case "OldPassword": return "Old Password";
				case "NewPassword": return "New Password";
				case "ConfirmPassword": return "Confirm Password";
				case "PasswordRequired": return "Password required";
				case "PasswordTooShort": return "Password is too short";
				case "PasswordConfirmationRequired": return "Password confirmation required";
				case "PasswordMismatch": return "Password does not match";
				case "OldPasswordRequired": return "Old password is required";

				case "PasswordChangedMessageTitle": return "Password Changed";
				case "PasswordChangedMessage": return "Your password has been changed";

				case "ContactListingPageTitle": return "Manage Contacts";

				case "Name": return "Name";
				case "Company": return "Company";
				case "EmailAddress": return "Email Address";
				// Calls FromKey again with the string "EmailAddress", which passes the early
				// checks and returns "Email Address". This mirrors the DefaultEmailAddress
				// property, which reuses EmailAddress in the same way.
				case "DefaultEmailAddress": return FromKey("EmailAddress");

				case "ConflictTitle": return "Conflict";
				case "CauseOfConflict": return "Cause of conflict";

				case "CreatePageTitle": return "Create Account";

				case "InviteContantPageTitle": return "Invite Contact";
				case "InviteUserPageTitle": return "Invite User";

				case "FirstName": return "First Name";
				case "Surname": return "Last Name";
				case "CompanyName": return "Company";
				case "UserName": return "Username";

				case "CustomMessage": return "Message";

				case "FirstNameTooLong": return "First name is too long";
				case "SurnameTooLong": return "Last name is too long";
				case "EmailAddressRequired": return "Email address is required";
				case "EmailAddressInvalid": return "Invalid email address";
				case "EmailAddressTooLong": return "Email address is too long";
				case "SuggestedUsername": return "Suggested user name";
				case "UserNameTooLong": return "User name is too long";
				case "CompanyTooLong": return "Company is too long";
				case "SubjectRequired": return "Subject is required";

				case "WhatRolesForUser": return "What role should the person have?";

				case "InvitationsTipTitle": return "Tip: Invitations";

				case "Answer": return "Answer";

				case "SecurityQuestionPetName": return "Pet name";
				case "SecurityQuestionPrivatePlanetName": return "Private planet";

				case "Question": return "Question";

				case "PendingContactInvitationsTitle": return "Pending Contact Invitations";
				case "PendingUserInvitationsTitle": return "Pending User Invitations";

				case "ResendActivationTitle": return "Resend Activation";

				case "ActivationLinkSentToYou": return "An activation link was sent to your email address";
				case "ActivationCheckEmail": return "Please check your mailbox for the activation email and follow the activation instructions";

				case "ManageUsersTitle": return "Manage Users";

				case "ManageActiveUsers": return "Active Users";
				case "ManageUnlicensedUsers": return "Unlicensed Users";
				case "ManageDisabledUsers": return "Disabled Users";

				case "DisabledUserDescription": return "User won't be able to login";
				case "UnlicensedUserDescription": return "User can login and access old files, but cannot send/receive new messages";
				case "LicensedUserDescription": return "User receives license and can send/receive messages";

				case "UnlimitedUserLicenses": return "You have unlimited user licenses";

				case "User": return "User";
				case "Administrator": return "Administrator";
				case "ComplianceOfficer": return "Compliance Officer";
				case "Contact": return "Contact";

				case "UsernameOrEmail": return "Username or Email Address";
				case "UsernameRequired": return "Username required";

				case "SecurityQuestionPageTitle": return "Security Question";

				case "SecurityQuestionCityNameWhereSpouseWasMet": return "In what city did you meet your spouse/significant other?";
				case "SecurityQuestionFavoritePetName": return "What is the name of your favorite pet?";
				case "SecurityQuestionOldestChildMiddleName": return "What is the middle name of your oldest child?";
				case "SecurityQuestionBestHighSchoolFriendName": return "What is the name of your best friend in high school? ";
				case "SecurityQuestionOldestSiblingMiddleName": return "What is your oldest sibling's middle name?";
				case "SecurityQuestionMotherMaidenName": return "What is your maternal grandmother's maiden name?";
				case "SecurityQuestionCityNameOfFirstJob": return "In what city or town was your first job?";
				case "SecurityQuestionSpouseMotherMaidenName": return "What is your spouse's mother's maiden name?";
				case "SecurityQuestionFavoriteTeacherName": return "What is the name of your favorite childhood teacher?";
				case "SecurityQuestionFirstCarMakeAndModel": return "What was the make and model of your first car?";

				case "RoleRequired": return "Please check a role for the account";
				case "InvitationSent": return "Invitation sent";
				case "QuestionAndAnswerRequired": return "Question and answer required";
				case "AccountUpdated": return "Your account information has been updated";
				case "ChangePasswordFromAD": return "You are AD managed. To change your password please go to Active Directory.";
				case "WrongOldPassword": return "Your old password is incorrect";
				case "InvitationDeleted": return "Invitation deleted";
				case "CannotDisableYourself": return "You cannot disable yourself";
				case "CannotEnableYourself": return "You cannot enable yourself";
				case "CannotLicenseYourself": return "You cannot license yourself";
				case "CannotUnlicenseYourself": return "You cannot unlicense yourself";

				case "FirstNameRequired": return "First name is required";
				case "SurnameRequired": return "Last Name is required";
				case "AnswerRequired": return "Answer is required";
				case "AnswerTooLong": return "Answer is too long";

				case "Type": return "Type";
				case "InvitationHasBeenSent": return "The invitation has been sent";

				case "InviteSuccessTitle": return "Invite Success";

				// Any name without a case is handed to the inherited FromKey with the original key
				// object, not the computed name. This includes the names of the methods that take
				// arguments, such as UsedUserLicenses or InvitationsTip.
				default: return base.FromKey(key);
			}
		}
	}
}
