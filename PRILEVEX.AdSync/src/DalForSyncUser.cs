/*
 * Gives the directory sync its database access for users, emails and group memberships through
 * three injected providers. Changes call Update, Insert or Delete on the entity itself, and
 * membership is an IsMemberOf relation with the group as parent and the user as child.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using PRILEVEX.DataLayer.Providers;
using PRILEVEX.DataLayer.Schema;
using PRILEVEX.DataLayer.Schema.Types;
using QuariTo.Common;

namespace PRILEVEX.AdSync
{
	public class DalForSyncUser : ISyncUserDal
	{
		private readonly UserRelationProvider userRelationProvider;
		private readonly UserProvider userProvider;
		private readonly EmailProvider emailProvider;

		public DalForSyncUser(UserProvider userProvider, EmailProvider emailProvider, UserRelationProvider userRelationProvider)
		{
			this.userRelationProvider = userRelationProvider;
			this.userProvider = userProvider;
			this.emailProvider = emailProvider;
		}

		public List<User> GetAllUsers()
		{
			return userProvider.GetAll();
		}

		public User GetUserWithAdGuid(string guid)
		{
			// Null when no user has this guid; further matches are ignored.
			User user = userProvider.GetByAdGuid(guid).FirstOrDefault();
			return user;
		}

		public Email GetEmail(string strEmail)
		{
			Email email = emailProvider.GetByEmailAddress(strEmail).FirstOrDefault();
			return email;
		}

		public List<Email> GetEmailsForDbUser(long userId)
		{
			return emailProvider.GetByUserId(userId);
		}

		public List<User> GetGroupsForUser(long userId)
		{
			return userRelationProvider.GetByChildIdAndType(userId, UserRelationType.IsMemberOf).Select(ur => ur.Parent).ToList();
		}

		public void UpdateUser(User user)
		{
			user.Update();
		}

		public void InsertUser(User user) 
		{
			user.Insert(false);
		}
		
		public User CreateUser()
		{
			// Builds an active, Windows-authenticated AdSynced user with a fresh random guid in
			// "N" form (32 hex digits, no hyphens); it is not inserted here, so callers pass it to
			// InsertUser.
			User user = userProvider.Create(AuthenticationMode.Windows, string.Empty, "", UserType.AdSynced, UserStatus.Active, -1, DateTime.Now, Guid.NewGuid().ToString("N"),
				string.Empty,string.Empty, "", "", SecurityQuestionExtensions.Default, "", "", DateTime.MinValue, YesNoByte.Yes, string.Empty, DateTime.MinValue, string.Empty, string.Empty);
			return user;
		}

		public Email AddEmail(IEmailAddress email, long userId)
		{
			Email ppEmail = emailProvider.Create(email.Address, string.Empty, EntityType.None, userId);
			// Unlike CreateUser, the email row is inserted at once and then returned.
			ppEmail.Insert(false);
				return ppEmail;
		}

		public Email UpdateEmail(Email email)
		{
			email.Update();
			return email;
		}

		public void RemoveEmailFromUser(long emailId)
		{
			var email = emailProvider.GetById(emailId);
			// Detaches the address by setting its owner to -1 and saving, keeping the email record
			// itself.
			email.UserId = -1;
			email.Update();
		}

		public void LinkUserToGroup(long userId, long groupId)
		{
			UserRelation ur = userRelationProvider.Create(UserRelationType.IsMemberOf, userId, groupId);
			ur.Insert(false);
		}
		
		/// <summary>
		/// Takes the group id first, the reverse of LinkUserToGroup; a missing membership is
		/// skipped without error.
		/// </summary>
		public void RemoveGroupFromUser(long groupId, long userId)
		{
			var userRelation = userRelationProvider.GetByParentIdAndChildIdAndType(groupId, userId, UserRelationType.IsMemberOf).FirstOrDefault();
			if (userRelation != null)
				userRelation.Delete();
		}

		public User CreateGroup(UserType type, string name, Guid guid)
		{
			User user = userProvider.CreateGroup(type, name, guid.ToString("N"));
			return user;
		}
	}
}
