/*
 * Form model for a user's profile and credentials, validated with data annotations and Foolproof's
 * EqualTo. It can be filled from an existing User. UpgradeInvitationToContactOrUser then writes
 * the form values into an invitation user, folds in other users that share its default email, and
 * saves the result.
 */
using System;
using System.ComponentModel;
using System.ComponentModel.DataAnnotations;
using System.Linq;
using Foolproof;
using PRILEVEX.DataLayer.Schema;
using PRILEVEX.DataLayer.Schema.Types;
using PRILEVEX.WebUI.Helpers;
using Microsoft.Samples.GZipEncoder;

namespace PRILEVEX.WebUI.Models
{
	/// <summary>
	/// User model
	/// </summary>
	public class UserModel
	{
		/// <summary>
		/// Parameterless constructor, to make the model gettable from body.
		/// This constructor does not do any initialization
		/// </summary>
		public UserModel()
		{
		}

		/// <summary>
		/// This constructor initializes the fields using the passed in user object
		/// </summary>
		/// <param name="user"></param>
		public UserModel(User user)
		{
			// Answer is set empty and both password fields stay null, so a form built from this
			// model starts without them. user.DefaultEmail must not be null.
			FirstName = user.FirstName;
			Surname = user.Surname;
			Email = user.DefaultEmail.EmailAddress;
			Guid = user.Guid;
			Company = user.Company;
			UserName = user.UserName;
			Question = user.Question;
			Answer = "";
		}

		[Required(ErrorMessage = "[FirstNameRequired]")]
		[StringLength(50, ErrorMessage="[FirstNameTooLong]")]
		[DisplayName("[FirstName]")]
		public string FirstName { get; set; }

		[Required(ErrorMessage = "[SurnameRequired]")]
		[StringLength(50, ErrorMessage = "[SurnameTooLong]")]
		[DisplayName("[Surname]")]
		public string Surname { get; set; }

		[StringLength(255, ErrorMessage="[EmailAddressTooLong]")]
		[DisplayName("[EmailAddress]")]
		public string Email { get; set; }

		[StringLength(200, ErrorMessage = "Company is too long")]
		public string Company { get; set; }

		public string Guid { get; set; }
		
		[Required(ErrorMessage = "[UsernameRequired]")]
		[StringLength(255, ErrorMessage="[UserNameTooLong]")]
		[DisplayName("[UserName]")]
		public string UserName { get; set; }

		/// <summary>
		/// The accepted length is 5 to 50 characters; shorter input gets the "too short" message.
		/// </summary>
		[Required(ErrorMessage = "[PasswordRequired]")]
		[StringLength(50, ErrorMessage="[PasswordTooShort]", MinimumLength = 5)]
		public string Password { get; set; }

		[Required(ErrorMessage = "[PasswordConfirmationRequired]")]
		[EqualTo("Password", ErrorMessage="[PasswordMismatch]")]
		[DisplayName("[ConfirmPassword]")]
		public string PasswordConfirmation { get; set; }

		[DisplayName("[SecurityQuestionPageTitle]")]
		public SecurityQuestion Question { get; set; }

		[Required(ErrorMessage = "[AnswerRequired]")]
		[StringLength(200, ErrorMessage="[AnswerTooLong]")]
		public string Answer { get; set; }

		/// <summary>
		/// Throws unless the user's type equals Invitation. The first Update runs before UserName,
		/// PasswordHash and Status are set, so those reach storage only through the final Update.
		/// ActivationGuid is a fresh Guid formatted as 32 hex digits without hyphens.
		/// </summary>
		internal bool UpgradeInvitationToContactOrUser(User user)
		{
			if (!user.Type.IsEqualTo(UserType.Invitation))
			{
				throw new Exception(string.Format("userToUpgrade.Type={0} not an invitation", (int)user.Type));
			}

			user.Company = Company;
			user.FirstName = FirstName;
			user.Surname = Surname;
			user.ActivationGuid = System.Guid.NewGuid().ToString("N");
			user.Question = Question;
			user.SetPlainTextAnswer(Answer);
			user.Update();
			user.UserName = UserName;
			user.PasswordHash = ContentEncryption.HashMd5(Password);
			user.Status = UserStatus.Invited;

			//Add the typeof all invites to this user
			if (user.Type.Is(UserType.SystemUser))
				user.Type |= user.Provider.UserProvider.GetByDefaultEmailId(user.DefaultEmailId).Select(item => item.Type).Aggregate((accu, item) => accu | item);

			//Remove the invites
			user.Provider.UserProvider.GetByDefaultEmailId(user.DefaultEmailId).Where(invitation => invitation.Id != user.Id).ToList().ForEach(invitation =>
				{
					//...and relations to other users
					user.Provider.UserRelationProvider.GetByChildId(invitation.Id).ForEach(rel => rel.SetChildId(user.Id).Update());
					invitation.Delete();
				});

			// The Invitation flag is removed only after the merge, because the merged types may
			// include it again.
			user.Type = user.Type.Remove(UserType.Invitation);

			// Returns false without the second Update when CanUpdate fails. By then the first
			// Update and the invitation deletions have already happened.
			if (user.CanUpdate())
			{
				user.Update();
				return true;
			}
			return false;
		}
	}
}
