using System;
using System.Collections.Generic;
using System.Data.SqlClient;
using System.Linq;
using PRILEVEX.DataLayer.Schema;
using ObdeRen.DataAccess;
using PRILEVEX.DataLayer.Schema.Types;

namespace PRILEVEX.DataLayer.Providers
{
	/// <summary>
	/// Implementation of the top-level data handling methods for @class PRILEVEX.DataLayer.Schema.User.
	/// This implementation requires an active database connection for all operations.
	/// <para>If the Tst_User table extents or get extended in the future the corresponding methods of the provider will be extended as well.</para>
	/// </summary>
	[CLSCompliant(true)]
	public class UserProvider : DataAccessAware
	{
		public UserProvider(DataAccessProvider dataProvider) : 
			base(dataProvider) 
		{
		}

		/// <summary>
		/// Get the object with the corresponding Id. This is a direct Id query, independant from any parameter.
		/// </summary>
		///<param name="id">Primary key to look for.</param>
		/// <returns>SqlUser or null if row not found.</returns>
		public virtual User GetById(long id)
		{
			return User.GetById(id, base.underlyingDataAccessProvider);
		}

		/// <summary>
		/// Get all objects from the table.
		/// </summary>
		public virtual List<User> GetAll()
		{
			return User.GetAll(base.underlyingDataAccessProvider);
		}

		/// <summary>
		/// Deletes by id.
		/// </summary>
		///<param name="id">Primary key to look for.</param>
		public virtual void Delete(int id)
		{
			User.Delete(id, base.underlyingDataAccessProvider);
		}
		
		/// <summary>
		/// Creates a new User with default values and returns it.
		/// </summary>
		/// <returns>A new User.</returns>
		public virtual User Create()
		{
			return new User(base.underlyingDataAccessProvider);
		}

		/// <summary>Instantiates a new User with the object values.</summary>
		public virtual User Create(AuthenticationMode authenticationMode, string userName, string passwordHash, UserType type, UserStatus status, 
			long defaultEmailId, DateTime creationDate, string guid, string firstName, string surname, string company, string activationGuid, 
			SecurityQuestion question, string answer, string passwordResetGuid, DateTime passwordResetExpiration, YesNoByte isAdManaged, 
			string adGuid, System.DateTime lastAdChange, string adLogonName, string rawConflict)
		{
			// Id 0 marks an unsaved user; all other values are stored exactly as passed.
			return new User(0, authenticationMode, userName, passwordHash, type, status, defaultEmailId, creationDate, guid, firstName, surname, company, activationGuid, question, answer, passwordResetGuid, passwordResetExpiration, isAdManaged, adGuid, lastAdChange, adLogonName, rawConflict, base.underlyingDataAccessProvider);
		}


		/// <summary>
		/// Retrieve a set of User corresponding to the userName userName.
		/// </summary>
		/// <param name="userName">Parameter to use for the look up.</param>
		/// <returns>A list of <see cref="User"/> corresponding to the given parameter or an empty list.</returns>
		public virtual List<User> GetByUserName(string userName)
		{
			return User.GetByUserName(userName, base.underlyingDataAccessProvider);
		}
		/// <summary>
		/// Retrieve a set of User corresponding to the userName userName and the passwordHash passwordHash.
		/// </summary>
		/// <param name="userName">Parameter to use for the look up.</param>
		/// <param name="passwordHash">Parameter to use for the look up.</param>
		/// <returns>A list of <see cref="User"/> corresponding to the given parameter or an empty list.</returns>
		public virtual List<User> GetByUserNameAndPasswordHash(string userName, string passwordHash)
		{
			// Matches on the stored hash, so the caller must supply an already hashed value.
			return User.GetByUserNameAndPasswordHash(userName, passwordHash, base.underlyingDataAccessProvider);
		}
		/// <summary>
		/// Retrieve a set of User corresponding to the type type.
		/// </summary>
		/// <param name="type">Parameter to use for the look up.</param>
		/// <returns>A list of <see cref="User"/> corresponding to the given parameter or an empty list.</returns>
		public virtual List<User> GetByType(PRILEVEX.DataLayer.Schema.Types.UserType type)
		{
			return User.GetByType(type, base.underlyingDataAccessProvider);
		}
		/// <summary>
		/// Retrieve a set of User corresponding to the defaultEmailId defaultEmailId.
		/// </summary>
		/// <param name="defaultEmailId">Parameter to use for the look up.</param>
		/// <returns>A list of <see cref="User"/> corresponding to the given parameter or an empty list.</returns>
		public virtual List<User> GetByDefaultEmailId(long defaultEmailId)
		{
			return User.GetByDefaultEmailId(defaultEmailId, base.underlyingDataAccessProvider);
		}
		/// <summary>
		/// Retrieve a set of User corresponding to the defaultEmailId defaultEmailId and the type type.
		/// </summary>
		/// <param name="defaultEmailId">Parameter to use for the look up.</param>
		/// <param name="type">Parameter to use for the look up.</param>
		/// <returns>A list of <see cref="User"/> corresponding to the given parameter or an empty list.</returns>
		public virtual List<User> GetByDefaultEmailIdAndType(long defaultEmailId, PRILEVEX.DataLayer.Schema.Types.UserType type)
		{
			return User.GetByDefaultEmailIdAndType(defaultEmailId, type, base.underlyingDataAccessProvider);
		}
		/// <summary>
		/// Retrieve a set of User corresponding to the guid guid.
		/// </summary>
		/// <param name="guid">Parameter to use for the look up.</param>
		/// <returns>A list of <see cref="User"/> corresponding to the given parameter or an empty list.</returns>
		public virtual List<User> GetByGuid(string guid)
		{
			return User.GetByGuid(guid, base.underlyingDataAccessProvider);
		}
		/// <summary>
		/// Retrieve a set of User corresponding to the adGuid adGuid.
		/// </summary>
		/// <param name="adGuid">Parameter to use for the look up.</param>
		/// <returns>A list of <see cref="User"/> corresponding to the given parameter or an empty list.</returns>
		public virtual List<User> GetByAdGuid(string adGuid)
		{
			return User.GetByAdGuid(adGuid, base.underlyingDataAccessProvider);
		}
		/// <summary>
		/// Retrieve a set of User corresponding to the activationGuid activationGuid.
		/// </summary>
		/// <param name="activationGuid">Parameter to use for the look up.</param>
		/// <returns>A list of <see cref="User"/> corresponding to the given parameter or an empty list.</returns>
		public virtual List<User> GetByActivationGuid(string activationGuid)
		{
			return User.GetByActivationGuid(activationGuid, base.underlyingDataAccessProvider);
		}
		/// <summary>
		/// Retrieve a set of User corresponding to the passwordResetGuid passwordResetGuid.
		/// </summary>
		/// <param name="passwordResetGuid">Parameter to use for the look up.</param>
		/// <returns>A list of <see cref="User"/> corresponding to the given parameter or an empty list.</returns>
		public virtual List<User> GetByPasswordResetGuid(string passwordResetGuid)
		{
			return User.GetByPasswordResetGuid(passwordResetGuid, base.underlyingDataAccessProvider);
		}
		/// <summary>
		/// Retrieve a set of User corresponding to the type type and the adGuid adGuid.
		/// </summary>
		/// <param name="type">Parameter to use for the look up.</param>
		/// <param name="adGuid">Parameter to use for the look up.</param>
		/// <returns>A list of <see cref="User"/> corresponding to the given parameter or an empty list.</returns>
		public virtual List<User> GetByTypeAndAdGuid(PRILEVEX.DataLayer.Schema.Types.UserType type, string adGuid)
		{
			return User.GetByTypeAndAdGuid(type, adGuid, base.underlyingDataAccessProvider);
		}

		/// <summary>
		/// Creates a user and its default Email, and inserts both.
		/// </summary>
		public User CreateAndInsertInvitation(Email to, User from, string guid, UserType invitationType,
			string userName = "", string firstName = "", string lastName = "", string company = "")
		{
			// The invited user gets database authentication, an empty password hash and Disabled
			// status, and points at the given Email as its default. The reset and directory dates
			// are DateTime.MinValue.
			User invitedUser = Create(AuthenticationMode.Database, userName, "", invitationType, UserStatus.Disabled,
				to.Id, DateTime.Now, guid, firstName, lastName, company, "", SecurityQuestionExtensions.Default, "", "",
				DateTime.MinValue, 0, "", DateTime.MinValue, "", "");

			// Insert must run first so invitedUser.Id holds the generated key before the Email and
			// the relation refer to it.
			invitedUser.Insert();

			// Links the Email back to the new user. Without this update the address stays unowned
			// even though the user names it as its default.
			to.UserId = invitedUser.Id;
			to.Update();

			// With no inviting user only the user and the Email are stored. Otherwise the inviter
			// becomes the Manager parent of the invited child.
			if (from != null)
				new UserRelation(0L, UserRelationType.Manager, invitedUser.Id, from.Id, UnderlyingDataAccessProvider)
					.Insert();

			return invitedUser;
		}

		/// <summary>
		/// Builds but does not insert a group record. It uses Active Directory mode, is Disabled,
		/// has default email id -1 and is marked as AD managed with the given adGuid.
		/// </summary>
		public virtual User CreateGroup(UserType groupType, string groupName, string adGuid)
		{
			return Create(AuthenticationMode.ActiveDirectory, groupName, "", groupType, UserStatus.Disabled, -1,
				DateTime.Now, "", "", "", "", "", SecurityQuestionExtensions.Default, "", "", DateTime.MinValue, YesNoByte.Yes, adGuid,
				DateTime.MinValue, "", "");
		}

		/// <summary>
		/// Tries the value as a user name first and only then as an email address. Returns null
		/// when neither matches; with several matches only the first row is used.
		/// </summary>
		public User GetByUsernameOrEmail(string value)
		{
			// A user name match takes precedence, so an account whose name equals another user's
			// email address is returned instead of that address's owner.
			User user = User.GetByUserName(value, UnderlyingDataAccessProvider).FirstOrDefault();

			if (user == null)
			{
				Email email = Email.GetByEmailAddress(value, UnderlyingDataAccessProvider).FirstOrDefault();

				// Uses the user attached to the first matching Email, which may itself be null.
				if (email != null) user = email.User;
			}

			return user;
		}
	}
}
