/*
 * Database operations the directory sync needs: reading and saving users, their email addresses
 * and group memberships, and creating users and groups.
 */
using System.Collections.Generic;
using PRILEVEX.DataLayer.Schema;
using PRILEVEX.DataLayer.Schema.Types;
using QuariTo.Common;
using System;

namespace PRILEVEX.AdSync
{
	public interface ISyncUserDal
	{
		List<User> GetAllUsers();
		User GetUserWithAdGuid(string guid);
		Email GetEmail(string strEmail);
		List<Email> GetEmailsForDbUser(long userId);
		List<User> GetGroupsForUser(long userId);
		void UpdateUser(User user);
		void InsertUser(User user);
		User CreateUser();
		Email AddEmail(IEmailAddress email, long userId);
		Email UpdateEmail(Email email);
		void RemoveEmailFromUser(long emailId);
		/// <summary>
		/// Note the argument order: user then group here, but group then user in
		/// RemoveGroupFromUser.
		/// </summary>
		void LinkUserToGroup(long userId, long groupId);
		void RemoveGroupFromUser(long groupId, long userId);
		User CreateGroup(UserType type, string name, Guid guid);
	}
}
