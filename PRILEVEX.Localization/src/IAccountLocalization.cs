/*
 * Declares the account-area texts the UI reads: account creation and activation, password change,
 * contact and user invitations, security questions, and managing users and their licenses. Most
 * members are read-only string properties. The five methods take one or two object arguments, so
 * callers can pass counts, enums or strings without converting them first.
 */
using System;
using System.Linq.Expressions;

namespace PRILEVEX.Localization
{
    /// <summary>
    /// Because it inherits ILocalization and ILocalizationBase, an implementing class must also
    /// supply every member of both of those interfaces.
    /// </summary>
    public interface IAccountLocalization : ILocalization, ILocalizationBase
    {
        // GENERATED CODE //
			
        string AlreadyCreatedMessageTitle { get; }
        /// <summary>
        /// Typed as System.Object rather than with the object keyword; both are the same type, and
        /// the using System directive at the top is what lets this spelling compile.
        /// </summary>
        string YourAccountIsNow(Object status);
        string CreatedMessageTitle { get; }
        string CreatedMessage { get; }
        string NotActivatedMessageTitle { get; }
        string NotActivatedMessage { get; }
        string ResendActivationLink { get; }
        string ActivatedMessageTitle { get; }
        string ActivatedMessage { get; }
        string AlreadyActivatedMessageTitle { get; }
        string AlreadyActivatedMessage { get; }
        string CannotActivateMessageTitle { get; }
        string ChangePasswordPageTitle { get; }
        string ManagedByActiveDirectory { get; }
        string OldPassword { get; }
        string NewPassword { get; }
        string ConfirmPassword { get; }
        string PasswordRequired { get; }
        string PasswordTooShort { get; }
        string PasswordConfirmationRequired { get; }
        string PasswordMismatch { get; }
        string OldPasswordRequired { get; }
        string PasswordChangedMessageTitle { get; }
        string PasswordChangedMessage { get; }
        string ContactListingPageTitle { get; }
        string Name { get; }
        string Company { get; }
        string EmailAddress { get; }
        string DefaultEmailAddress { get; }
        string ConflictTitle { get; }
        string CauseOfConflict { get; }
        string CreatePageTitle { get; }
        string InviteContantPageTitle { get; }
        string InviteUserPageTitle { get; }
        string FirstName { get; }
        string Surname { get; }
        string CompanyName { get; }
        string UserName { get; }
        string CustomMessage { get; }
        string FirstNameTooLong { get; }
        string SurnameTooLong { get; }
        string EmailAddressRequired { get; }
        string EmailAddressInvalid { get; }
        string EmailAddressTooLong { get; }
        string SuggestedUsername { get; }
        string UserNameTooLong { get; }
        string CompanyTooLong { get; }
        string SubjectRequired { get; }
        string WhatRolesForUser { get; }
        string InvitationsTipTitle { get; }
        string InvitationsTip(object userType);
        /// <summary>
        /// Argument order matters here: templates comes before settings. Both are object, so the
        /// compiler will not catch them being swapped.
        /// </summary>
        string InvitationsTipContinuedForAdministrators(object templates, object settings);
        string Answer { get; }
        string SecurityQuestionPetName { get; }
        string SecurityQuestionPrivatePlanetName { get; }
        string Question { get; }
        string PendingContactInvitationsTitle { get; }
        string PendingUserInvitationsTitle { get; }
        string ResendActivationTitle { get; }
        string ActivationLinkSentToYou { get; }
        string ActivationCheckEmail { get; }
        string ManageUsersTitle { get; }
        string ManageActiveUsers { get; }
        string ManageUnlicensedUsers { get; }
        string ManageDisabledUsers { get; }
        string DisabledUserDescription { get; }
        string UnlicensedUserDescription { get; }
        string LicensedUserDescription { get; }
        string UnlimitedUserLicenses { get; }
        /// <summary>
        /// used comes before total; both are object, so passing them the other way round still
        /// compiles.
        /// </summary>
        string UsedUserLicenses(object used, object total);
        /// <summary>
        /// Contact is also declared by IAgentButtonLocalization, and Name by IAgentLocalization; a
        /// class implementing both interfaces with one public property supplies the same text to
        /// both, unless it uses explicit implementation.
        /// </summary>
        string User { get; }
        string Administrator { get; }
        string ComplianceOfficer { get; }
        string Contact { get; }
        string UsernameOrEmail { get; }
        string UsernameRequired { get; }
        string SecurityQuestionPageTitle { get; }
        /// <summary>
        /// These ten SecurityQuestion properties are separate members from SecurityQuestionPetName
        /// and SecurityQuestionPrivatePlanetName declared earlier, and each needs its own
        /// implementation.
        /// </summary>
        string SecurityQuestionCityNameWhereSpouseWasMet { get; }
        string SecurityQuestionFavoritePetName { get; }
        string SecurityQuestionOldestChildMiddleName { get; }
        string SecurityQuestionBestHighSchoolFriendName { get; }
        string SecurityQuestionOldestSiblingMiddleName { get; }
        string SecurityQuestionMotherMaidenName { get; }
        string SecurityQuestionCityNameOfFirstJob { get; }
        string SecurityQuestionSpouseMotherMaidenName { get; }
        string SecurityQuestionFavoriteTeacherName { get; }
        string SecurityQuestionFirstCarMakeAndModel { get; }
        /// <summary>
        /// Takes the same kind of userType argument as InvitationsTip.
        /// </summary>
        string AlreadyInvited(object userType);
        string RoleRequired { get; }
        string InvitationSent { get; }
        string QuestionAndAnswerRequired { get; }
        string AccountUpdated { get; }
        string ChangePasswordFromAD { get; }
        string WrongOldPassword { get; }
        string InvitationDeleted { get; }
        string CannotDisableYourself { get; }
        string CannotEnableYourself { get; }
        string CannotLicenseYourself { get; }
        string CannotUnlicenseYourself { get; }
        string FirstNameRequired { get; }
        string SurnameRequired { get; }
        string AnswerRequired { get; }
        string AnswerTooLong { get; }
        string Type { get; }
        string InvitationHasBeenSent { get; }
        string InviteSuccessTitle { get; }
    }
}
