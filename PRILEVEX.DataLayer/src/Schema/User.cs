using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Linq;
using System.Security.Cryptography;
using System.Text;
using ObdeRen.DataAccess;
using ObdeRen.LoggingAndExceptions;
using ObdeRen.Util;
using PRILEVEX.DataLayer.Providers;
using PRILEVEX.DataLayer.Schema.Configs;
using PRILEVEX.DataLayer.Schema.Types;
using PRILEVEX.Logging;

namespace PRILEVEX.DataLayer.Schema
{
	public class User : DataAccessAware, RecordFillable, IdAble
	{
		public long Id { get; protected set; }
		public AuthenticationMode AuthenticationMode { set; get; }
		public User SetAuthenticationMode(AuthenticationMode authenticationMode)
		{
			this.AuthenticationMode = authenticationMode;
			return this;
		}
		public string UserName { set; get; }
		public User SetUserName(string userName)
		{
			this.UserName = userName;
			return this;
		}
		public string PasswordHash { set; get; }
		public User SetPasswordHash(string passwordHash)
		{
			this.PasswordHash = passwordHash;
			return this;
		}
		public UserType Type { set; get; }
		public User SetType(UserType type)
		{
			this.Type = type;
			return this;
		}
		public UserStatus Status { set; get; }
		public User SetStatus(UserStatus status)
		{
			this.Status = status;
			return this;
		}
		public long DefaultEmailId { set; get; }
		public User SetDefaultEmailId(long defaultEmailId)
		{
			this.DefaultEmailId = defaultEmailId;
			return this;
		}
		public DateTime CreationDate { set; get; }
		public User SetCreationDate(DateTime creationDate)
		{
			this.CreationDate = creationDate;
			return this;
		}
		public string Guid { set; get; }
		public User SetGuid(string guid)
		{
			this.Guid = guid;
			return this;
		}
		public string FirstName { set; get; }
		public User SetFirstName(string firstName)
		{
			this.FirstName = firstName;
			return this;
		}
		public string Surname { set; get; }
		public User SetSurname(string surname)
		{
			this.Surname = surname;
			return this;
		}
		public string Company { set; get; }
		public User SetCompany(string company)
		{
			this.Company = company;
			return this;
		}
		public string ActivationGuid { set; get; }
		public User SetActivationGuid(string activationGuid)
		{
			this.ActivationGuid = activationGuid;
			return this;
		}
		public SecurityQuestion Question { set; get; }
		public User SetQuestion(SecurityQuestion question)
		{
			this.Question = question;
			return this;
		}
		public string Answer { set; get; }
		public User SetAnswer(string answer)
		{
			this.Answer = answer;
			return this;
		}
		public string PasswordResetGuid { set; get; }
		public User SetPasswordResetGuid(string passwordResetGuid)
		{
			this.PasswordResetGuid = passwordResetGuid;
			return this;
		}
		private const double passwordResetExpirationMinutes = 24 * 60;

		public DateTime PasswordResetExpiration { set; get; }
		public User SetPasswordResetExpiration(DateTime passwordResetExpiration)
		{
			this.PasswordResetExpiration = passwordResetExpiration;
			return this;
		}
		public YesNoByte IsAdManaged { set; get; }
		public User SetIsAdManaged(YesNoByte isAdManaged)
		{
			this.IsAdManaged = isAdManaged;
			return this;
		}
		public string AdGuid { set; get; }
		public User SetAdGuid(string adGuid)
		{
			this.AdGuid = adGuid;
			return this;
		}
		public DateTime LastAdChange { set; get; }
		public User SetLastAdChange(DateTime lastAdChange)
		{
			this.LastAdChange = lastAdChange;
			return this;
		}
		public string AdLogonName { set; get; }
		public User SetAdLogonName(string adLogonName)
		{
			this.AdLogonName = adLogonName;
			return this;
		}
		public string RawConflict { set; get; }
		public User SetRawConflict(string rawConflict)
		{
			this.RawConflict = rawConflict;
			return this;
		}
		#region NonSchemaFields

		/// <summary>
		/// Loaded after filling.
		/// </summary>
        public string DefaultEmailAddress { set; get; }
        public NameValueCollectionString<ConflictField> conflict = new NameValueCollectionString<ConflictField>();
		public enum ConflictField
		{
			Title,
			CauseOfConflict,
		}

		public string GeneratePasswordReset()
		{
			PasswordResetGuid = System.Guid.NewGuid().ToString("N");
			PasswordResetExpiration = DateTime.Now.AddMinutes(passwordResetExpirationMinutes);
			return PasswordResetGuid;
		}

		public User GetManager()
		{
			var managerRelations = UserRelation.GetByChildIdAndType(Id, UserRelationType.Manager, UnderlyingDataAccessProvider);
			if (managerRelations.Count > 0)
			{
				return managerRelations[0].Parent;
			}
			return null;
		}

		public bool CanAccess(PermissionArea area)
		{
			return (new PermissionProvider(underlyingDataAccessProvider)).UserCanAccess(this, (string)(Stringable)area);
		}

		/// <summary>
		/// Returns true when this <see cref="User"/> has permission to access
		/// the given pair of controller/action on the given section.
		/// If the section is not set or is null, no specific section is needed.
		/// </summary>
		/// <param name="controller"></param>
		/// <param name="action"></param>
		/// <param name="section"></param>
		/// <returns></returns>
		public bool CanAccess(string controller, string action, string section=null)
		{
			return (new PermissionProvider(underlyingDataAccessProvider)).UserCanAccess(this, controller, action, section);
		}
        #endregion

		#region Invitation stuff

		public void ConvertInvitationToContact()
        {
            if (!Type.IsInvitation()) throw MftContext.ForDataLayer.UserIsNotInvitation().ToDataLayerException();
            try
            {
                StoredProcedure storedProcedure = underlyingDataAccessProvider.PrepareStoredProcedure("mftMergeInvitationsToContact");
                storedProcedure.AddParam("acceptedInvitationId", DbType.Int64, Id);
                storedProcedure.ExecuteNonQuery();
            }
            catch (DataAccessException e)
            {
                throw MftContext.ForDataLayer.FailedToExecuteStoredProcedure("mftMergeInvitationsToContact", e).ToDataLayerException();
            }
        }

		/// <summary>
		/// Returns true if this <see cref="User"/> has already sent an
		/// invitation to the supllied <paramref name="email"/>.
		/// </summary>
		/// <param name="email"></param>
		/// <returns></returns>
		public bool AlreadySentInvitationTo(Email email)
		{
			return GetByDefaultEmailIdAndType(email.Id, UserType.Invitation.Add(UserType.Contact),
				underlyingDataAccessProvider).Any(
				invitation =>
				UserRelation.GetByParentIdAndChildIdAndType(Id, invitation.Id, UserRelationType.Manager,
				                                            underlyingDataAccessProvider).Count() > 0);
		}

		#endregion
        #region OnAction interceptor logic

		/// <summary>
		/// Executes business logic that applies before a <see cref="User"/> is
		/// inserted.<p />
		/// Guarantees that all inserts are treated uniformely.<p />
		/// Updates the install setup if needed.<p />
		/// Verifies that the new username is unique, excluding invitation users.
		/// </summary>
		private void OnBeforeInsert()
        {
            if (!CanInsert())
            {
                throw MftContext.ForDataLayer.CannotCreateTakenUser().ToDataLayerRuleException();
            }
			UpdateInstallSetup();
			UpdateConflictString();
        }

    	/// <summary>
		/// Updates the install setup if needed.
		/// </summary>
		private void UpdateInstallSetup()
		{
			//it is an administrator (or higher)
			if (Type.IsAtLeast(UserType.Administrator))
			{
				InstallSetup installSetupConfig = Config.GetInstallSetupConfig(UnderlyingDataAccessProvider).Properties;
				if (!installSetupConfig.IsSetupComplete && !string.IsNullOrEmpty(Answer))
				{
					installSetupConfig.IsAdminQuestionSet = true;
					installSetupConfig.Update();
				}
			}
		}

        private void OnBeforeUpdate()
        {
            if (!CanUpdate())
            {
                throw MftContext.ForDataLayer.CannotUpdateTakenUser().ToAgentException();
            }
			UpdateInstallSetup();
			UpdateConflictString();
        }

        /// <summary>
        /// Verifies that a the username is already taken by a non-invitation user, and ignores the case.
        /// </summary>
        /// <returns></returns>
        public bool CanInsert()
        {
            return UserName.Length == 0 || Type.IsInvitation() ||
                   GetAll(underlyingDataAccessProvider).All(user => !user.UserName.ToLower().Equals(UserName.ToLower()));
        }

        /// <summary>
        /// Verifies that the username is already taken by a non-invitation user, other than the object being updated, and ignores the case. 
        /// </summary>
        /// <returns></returns>
        public bool CanUpdate()
        {
            return UserName.Length == 0 || Type.IsInvitation() || 
				GetAll(underlyingDataAccessProvider).All(user => !user.UserName.ToLower().Equals(UserName.ToLower()) || user.Id == this.Id);
        }

		/// <summary>
		/// Gets all the user ids that are members of this user,
		/// when this user is of type <see cref="UserType.Group"/>.
		/// </summary>
		/// <returns></returns>
		public List<long> GetUserIdsInGroup()
		{
			return UserRelation.GetByParentIdAndType(Id, UserRelationType.UserGroup, UnderlyingDataAccessProvider)
				.Select(
				item => item.ChildId).ToList();
		}

		/// <summary>
		/// Gets all the users that are members of this user,
		/// when this user is of type <see cref="UserType.Group"/>.
		/// </summary>
		/// <returns></returns>
		public List<User> GetUsersInGroup()
		{
			return UserRelation.GetByParentIdAndType(Id, UserRelationType.UserGroup, UnderlyingDataAccessProvider)
				.Select(
				item => item.Child).ToList();
		}

		public void ConvertPasswordToHash()
		{
			PasswordHash = Microsoft.Samples.GZipEncoder.ContentEncryption.HashMd5(PasswordHash);
		}

    	#endregion

		#region Schema generated

		public User() : base((DataAccessProvider) null)
		{
		}

		public User(DataAccessProvider dataProvider)
            : base(dataProvider)
        {
        }


    	internal User(
			long id, 
			AuthenticationMode authenticationMode, 
			string userName, 
			string passwordHash, 
			UserType type, 
			UserStatus status, 
			long defaultEmailId, 
			DateTime creationDate, 
			string guid, 
			string firstName, 
			string surname, 
			string company, 
			string activationGuid, 
			SecurityQuestion question, 
			string answer, 
			string passwordResetGuid, 
			DateTime passwordResetExpiration, 
			YesNoByte isAdManaged, 
			string adGuid, 
			DateTime lastAdChange,
			string adLogonName,
			string rawConflict,
    		DataAccessProvider dataProvider)
            : base(dataProvider)
        {
			Id = id;
			AuthenticationMode = authenticationMode;
			UserName = userName;
			PasswordHash = passwordHash;
			Type = type;
			Status = status;
			DefaultEmailId = defaultEmailId;
			CreationDate = creationDate;
			Guid = guid;
			FirstName = firstName;
			Surname = surname;
			Company = company;
			ActivationGuid = activationGuid;
			Question = question;
			Answer = answer;
			PasswordResetGuid = passwordResetGuid;
			PasswordResetExpiration = passwordResetExpiration;
			IsAdManaged = isAdManaged;
			AdGuid = adGuid;
			LastAdChange = lastAdChange;
			AdLogonName = adLogonName;
            RawConflict = rawConflict;
        }

		/// <summary>
		/// Inserts this <see cref="User"/> into the DB.
		/// </summary>
		/// <param name="keepOldId">Do not set the new id to the Id.</param>
		public long Insert(bool keepOldId=false)
		{
			try
			{
				StoredProcedure storedProcedure = underlyingDataAccessProvider.PrepareStoredProcedure("mftUserInsert");
				OnBeforeInsert();
				storedProcedure.AddParam("authenticationMode", DbType.Int32, AuthenticationMode);
				storedProcedure.AddParam("userName", DbType.String, UserName);
				storedProcedure.AddParam("passwordHash", DbType.String, PasswordHash);
				storedProcedure.AddParam("type", DbType.Int32, Type);
				storedProcedure.AddParam("status", DbType.Int32, Status);
				storedProcedure.AddParam("defaultEmailId", DbType.Int64, DefaultEmailId);
				storedProcedure.AddParam("creationDate", DbType.DateTime, CreationDate);
				storedProcedure.AddParam("guid", DbType.String, Guid);
				storedProcedure.AddParam("firstName", DbType.String, FirstName);
				storedProcedure.AddParam("surname", DbType.String, Surname);
				storedProcedure.AddParam("company", DbType.String, Company);
				storedProcedure.AddParam("activationGuid", DbType.String, ActivationGuid);
				storedProcedure.AddParam("question", DbType.Int32, Question);
				storedProcedure.AddParam("answer", DbType.String, Answer);
				storedProcedure.AddParam("passwordResetGuid", DbType.String, PasswordResetGuid);
				storedProcedure.AddParam("passwordResetExpiration", DbType.DateTime, PasswordResetExpiration);
				storedProcedure.AddParam("isAdManaged", DbType.Byte, IsAdManaged);
				storedProcedure.AddParam("adGuid", DbType.String, AdGuid);
				storedProcedure.AddParam("lastAdChange", DbType.DateTime, LastAdChange);
				storedProcedure.AddParam("adLogonName", DbType.String, AdLogonName);
                storedProcedure.AddParam("rawConflict", DbType.String, RawConflict);
				long lastId = storedProcedure.ExecuteScalarToLong();
				OnAfterAnyWrite(lastId, underlyingDataAccessProvider);
				if (!keepOldId)
				{
					Id = lastId;
				}
				return lastId;
			}
			catch (DataAccessException e)
			{
				throw MftContext.ForDataLayer.FailedToExecuteStoredProcedure("mftUserInsert", e)
					.ToDataLayerException();
			}
		}

		/// <summary>
		/// Updates this <see cref="User"/> on the database. 
		/// </summary>
		public virtual void Update()
		{
			try
			{
				StoredProcedure storedProcedure = underlyingDataAccessProvider.PrepareStoredProcedure("mftUserUpdate");
				OnBeforeUpdate();
				storedProcedure.AddParam("userId", DbType.Int64, Id);
				storedProcedure.AddParam("authenticationMode", DbType.Int32, AuthenticationMode);
				storedProcedure.AddParam("userName", DbType.String, UserName);
				storedProcedure.AddParam("passwordHash", DbType.String, PasswordHash);
				storedProcedure.AddParam("type", DbType.Int32, Type);
				storedProcedure.AddParam("status", DbType.Int32, Status);
				storedProcedure.AddParam("defaultEmailId", DbType.Int64, DefaultEmailId);
				storedProcedure.AddParam("creationDate", DbType.DateTime, CreationDate);
				storedProcedure.AddParam("guid", DbType.String, Guid);
				storedProcedure.AddParam("firstName", DbType.String, FirstName);
				storedProcedure.AddParam("surname", DbType.String, Surname);
				storedProcedure.AddParam("company", DbType.String, Company);
				storedProcedure.AddParam("activationGuid", DbType.String, ActivationGuid);
				storedProcedure.AddParam("question", DbType.Int32, Question);
				storedProcedure.AddParam("answer", DbType.String, Answer);
				storedProcedure.AddParam("passwordResetGuid", DbType.String, PasswordResetGuid);
				storedProcedure.AddParam("passwordResetExpiration", DbType.DateTime, PasswordResetExpiration);
				storedProcedure.AddParam("isAdManaged", DbType.Byte, IsAdManaged);
				storedProcedure.AddParam("adGuid", DbType.String, AdGuid);
				storedProcedure.AddParam("lastAdChange", DbType.DateTime, LastAdChange);
				storedProcedure.AddParam("adLogonName", DbType.String, AdLogonName);
                storedProcedure.AddParam("rawConflict", DbType.String, RawConflict);
				int affectedRows = storedProcedure.ExecuteNonQuery();
                OnAfterAnyWrite(Id, underlyingDataAccessProvider);
				if (affectedRows != 1)
				{
					throw MftContext.ForDataLayer.WrongNumberOfRowsAffectedByStoredProcedure("mftUserUpdate",
						affectedRows).ToDataLayerException();
				}
			}
			catch (DataAccessException e)
			{
				throw MftContext.ForDataLayer.FailedToExecuteStoredProcedure("mftUserUpdate", e)
					.ToDataLayerException();
			}
		}
		
		/// <summary>
		/// Reloads this <see cref="User"/> from the database,
		/// using the underlying data provider, 
		/// filling this object and returning it.
		/// </summary>
		public virtual User Reload()
		{
			User loaded = GetById(Id, this.underlyingDataAccessProvider);
			AuthenticationMode = loaded.AuthenticationMode;
			UserName = loaded.UserName;
			PasswordHash = loaded.PasswordHash;
			Type = loaded.Type;
			Status = loaded.Status;
			DefaultEmailId = loaded.DefaultEmailId;
			CreationDate = loaded.CreationDate;
			Guid = loaded.Guid;
			FirstName = loaded.FirstName;
			Surname = loaded.Surname;
			Company = loaded.Company;
			ActivationGuid = loaded.ActivationGuid;
			Question = loaded.Question;
			Answer = loaded.Answer;
			PasswordResetGuid = loaded.PasswordResetGuid;
			PasswordResetExpiration = loaded.PasswordResetExpiration;
			IsAdManaged = loaded.IsAdManaged;
			AdGuid = loaded.AdGuid;
			LastAdChange = loaded.LastAdChange;
			AdLogonName = loaded.AdLogonName;
            RawConflict = loaded.RawConflict;
			return this;
		}
		
		/// <summary>
		/// Deletes this <see cref="User"/> from the database.
		/// </summary>
		public void Delete()
		{
			Delete(Id, this.underlyingDataAccessProvider);
		}

		/// <summary>
		/// Deletes the given <see cref="User"/> from the database.
		/// </summary>
		internal static void Delete(long id,
			DataAccessProvider daProvider)
		{
			try
			{
				StoredProcedure storedProcedure = daProvider.PrepareStoredProcedure("mftUserDelete");
				storedProcedure.AddParam("userId", DbType.Int64, id);
				int affectedRows = storedProcedure.ExecuteNonQuery();
				OnAfterAnyWrite(id, daProvider);
				if (affectedRows != 1)
				{
					throw MftContext.ForDataLayer.WrongNumberOfRowsAffectedByStoredProcedure("mftUserDelete",
						affectedRows).ToDataLayerException();
				}
			}
			catch (DataAccessException e)
			{
				throw MftContext.ForDataLayer.FailedToExecuteStoredProcedure("mftUserDelete", e)
					.ToDataLayerException();
			}
		}
		
		/// <summary>
		/// Returns a <see cref="User"/> loaded from the database given the <paramref name="id" />.<p />
		/// On error throws a data layer exception.
		/// </summary>
		/// <param name="id"></param>
		internal static User GetById(long id,
			DataAccessProvider daProvider)
		{
			try
			{
				StoredProcedure storedProcedure = daProvider.PrepareStoredProcedure("mftUserSelectById");
				storedProcedure.AddParam("userId", DbType.Int64, id);
				return storedProcedure.ExecuteReaderToOne<User, FillerFromRecord<User>>();
			}
			catch (DataAccessException e)
			{
				throw MftContext.ForDataLayer.FailedToExecuteStoredProcedure("mftUserSelectById", e)
					.ToDataLayerException();
			}
		}
		
		/// <summary>
		/// Returns a <see cref="User"/> or list of <see cref="User"/> items loaded from the database.<p />
		/// On error returns an empty list.
		/// </summary>
		/// <param name="UserName"></param>
		internal static List<User> GetByUserName(
			string UserName,
			DataAccessProvider daProvider)
		{
			try
			{
				StoredProcedure storedProcedure = daProvider.PrepareStoredProcedure("mftUserSelectByUserName");
				storedProcedure.AddParam("userName", DbType.String, UserName);
				return storedProcedure.ExecuteReaderTo<User, FillerFromRecord<User>>();
			}
			catch (DataAccessException)
			{
				return new List<User>();
			}
		}

		internal static List<User> GetByUserNameAndPasswordHash(
			string UserName,
			string PasswordHash,
			DataAccessProvider daProvider)
		{
			try
			{
				StoredProcedure storedProcedure = daProvider.PrepareStoredProcedure("mftUserSelectByUserNameAndPasswordHash");
				storedProcedure.AddParam("userName", DbType.String, UserName);
				storedProcedure.AddParam("passwordHash", DbType.String, PasswordHash);
				return storedProcedure.ExecuteReaderTo<User, FillerFromRecord<User>>();
			}
			catch (DataAccessException)
			{
				return new List<User>();
			}
		}
		
		/// <summary>
		/// Returns a <see cref="User"/> or list of <see cref="User"/> items loaded from the database.<p />
		/// On error returns an empty list.
		/// </summary>
		/// <param name="Type"></param>
		internal static List<User> GetByType(
			UserType Type,
			DataAccessProvider daProvider)
		{
			try
			{
				StoredProcedure storedProcedure = daProvider.PrepareStoredProcedure("mftUserSelectByType");
				storedProcedure.AddParam("type", DbType.Int32, Type);
				return storedProcedure.ExecuteReaderTo<User, FillerFromRecord<User>>();
			}
			catch (DataAccessException)
			{
				return new List<User>();
			}
		}
		
		/// <summary>
		/// Returns a <see cref="User"/> or list of <see cref="User"/> items loaded from the database.<p />
		/// On error returns an empty list.
		/// </summary>
		/// <param name="DefaultEmailId"></param>
		internal static List<User> GetByDefaultEmailId(
			long DefaultEmailId,
			DataAccessProvider daProvider)
		{
			try
			{
				StoredProcedure storedProcedure = daProvider.PrepareStoredProcedure("mftUserSelectByDefaultEmailId");
				storedProcedure.AddParam("defaultEmailId", DbType.Int64, DefaultEmailId);
				return storedProcedure.ExecuteReaderTo<User, FillerFromRecord<User>>();
			}
			catch (DataAccessException)
			{
				return new List<User>();
			}
		}

		/// <summary>
		/// Returns a <see cref="User"/> or list of <see cref="User"/> items loaded from the database.<p />
		/// On error returns an empty list.
		/// </summary>
		/// <param name="DefaultEmailId"></param>
		internal static List<User> GetByDefaultEmailIdAndType(
			long DefaultEmailId, UserType Type,
			DataAccessProvider daProvider)
		{
			try
			{
				StoredProcedure storedProcedure = daProvider.PrepareStoredProcedure("mftUserSelectByDefaultEmailIdAndType");
				storedProcedure.AddParam("defaultEmailId", DbType.Int64, DefaultEmailId);
				storedProcedure.AddParam("type", DbType.Int32, Type);
				return storedProcedure.ExecuteReaderTo<User, FillerFromRecord<User>>();
			}
			catch (DataAccessException)
			{
				return new List<User>();
			}
		}
		
		/// <summary>
		/// Returns a <see cref="User"/> or list of <see cref="User"/> items loaded from the database.<p />
		/// On error returns an empty list.
		/// </summary>
		/// <param name="Guid"></param>
		internal static List<User> GetByGuid(
			string Guid,
			DataAccessProvider daProvider)
		{
			try
			{
				StoredProcedure storedProcedure = daProvider.PrepareStoredProcedure("mftUserSelectByGuid");
				storedProcedure.AddParam("guid", DbType.String, Guid);
				return storedProcedure.ExecuteReaderTo<User, FillerFromRecord<User>>();
			}
			catch (DataAccessException)
			{
				return new List<User>();
			}
		}
		
		/// <summary>
		/// Returns a <see cref="User"/> or list of <see cref="User"/> items loaded from the database.<p />
		/// On error returns an empty list.
		/// </summary>
		/// <param name="AdGuid"></param>
		internal static List<User> GetByAdGuid(
			string AdGuid,
			DataAccessProvider daProvider)
		{
			try
			{
				StoredProcedure storedProcedure = daProvider.PrepareStoredProcedure("mftUserSelectByAdGuid");
				storedProcedure.AddParam("adGuid", DbType.String, AdGuid);
				return storedProcedure.ExecuteReaderTo<User, FillerFromRecord<User>>();
			}
			catch (DataAccessException)
			{
				return new List<User>();
			}
		}

		/// <summary>
		/// Returns a <see cref="User"/> or list of <see cref="User"/> items loaded from the database.<p />
		/// On error returns an empty list.
		/// </summary>
		/// <param name="ActivationGuid"></param>
		internal static List<User> GetByActivationGuid(
			string ActivationGuid,
			DataAccessProvider daProvider)
		{
			try
			{
				StoredProcedure storedProcedure = daProvider.PrepareStoredProcedure("mftUserSelectByActivationGuid");
				storedProcedure.AddParam("activationGuid", DbType.String, ActivationGuid);
				return storedProcedure.ExecuteReaderTo<User, FillerFromRecord<User>>();
			}
			catch (DataAccessException)
			{
				return new List<User>();
			}
		}

		/// <summary>
		/// Returns a <see cref="User"/> or list of <see cref="User"/> items loaded from the database.<p />
		/// On error returns an empty list.
		/// </summary>
		/// <param name="PasswordResetGuid"></param>
		internal static List<User> GetByPasswordResetGuid(
			string PasswordResetGuid,
			DataAccessProvider daProvider)
		{
			try
			{
				StoredProcedure storedProcedure = daProvider.PrepareStoredProcedure("mftUserSelectByPasswordResetGuid");
				storedProcedure.AddParam("passwordResetGuid", DbType.String, PasswordResetGuid);
				return storedProcedure.ExecuteReaderTo<User, FillerFromRecord<User>>();
			}
			catch (DataAccessException)
			{
				return new List<User>();
			}
		}
		
		/// <summary>
		/// Returns a <see cref="User"/> or list of <see cref="User"/> items loaded from the database.<p />
		/// On error returns an empty list.
		/// </summary>
		/// <param name="Type"></param>
		/// <param name="AdGuid"></param>
		internal static List<User> GetByTypeAndAdGuid(
			UserType Type, 
			string AdGuid,
			DataAccessProvider daProvider)
		{
			try
			{
				StoredProcedure storedProcedure = daProvider.PrepareStoredProcedure("mftUserSelectByTypeAndAdGuid");
				storedProcedure.AddParam("type", DbType.Int32, Type);
				storedProcedure.AddParam("adGuid", DbType.String, AdGuid);
				return storedProcedure.ExecuteReaderTo<User, FillerFromRecord<User>>();
			}
			catch (DataAccessException)
			{
				return new List<User>();
			}
		}
		
		
		/// <summary>
		/// Selects all the <see cref="User"/> from the database.
		/// </summary>
		internal static List<User> GetAll(DataAccessProvider daProvider)
		{
			try
			{
				StoredProcedure storedProcedure = daProvider.PrepareStoredProcedure("mftUserSelectAll");
				return storedProcedure.ExecuteReaderTo<User, FillerFromRecord<User>>();
			}
			catch (DataAccessException e)
			{
				throw MftContext.ForDataLayer.FailedToExecuteStoredProcedure("mftUserSelectAll", e)
					.ToDataLayerException();
			}
		}
		
		
		/// <summary>
		/// Receives a <see cref="IDataRecord"/> and fills this instance with the values from the database.<p />
		/// </summary>
		/// <param name="dataRecord"></param>
		void RecordFillable.FillFromRecord(IDataRecord dataRecord)
		{
			if (dataRecord.FieldCount < 22)
			{
				throw MftContext.ForDataLayer.UnexpectedColumnCountFromStoredProcedure("User", "22", dataRecord.FieldCount.ToString()).ToDataLayerException();
			}
			if (dataRecord.GetName(0) != "userId" ||
				dataRecord.GetName(1) != "authenticationMode" ||
				dataRecord.GetName(2) != "userName" ||
				dataRecord.GetName(3) != "passwordHash" ||
				dataRecord.GetName(4) != "type" ||
				dataRecord.GetName(5) != "status" ||
				dataRecord.GetName(6) != "defaultEmailId" || 
				dataRecord.GetName(7) != "creationDate" || 
				dataRecord.GetName(8) != "guid" ||
				dataRecord.GetName(9) != "firstName" ||
				dataRecord.GetName(10) != "surname" ||
				dataRecord.GetName(11) != "company" ||
				dataRecord.GetName(12) != "activationGuid" ||
				dataRecord.GetName(13) != "question" ||
				dataRecord.GetName(14) != "answer" || 
				dataRecord.GetName(15) != "passwordResetGuid" ||
				dataRecord.GetName(16) != "passwordResetExpiration" || 
				dataRecord.GetName(17) != "isAdManaged" ||
				dataRecord.GetName(18) != "adGuid" ||
				dataRecord.GetName(19) != "lastAdChange" ||
				dataRecord.GetName(20) != "adLogonName" ||
				dataRecord.GetName(21) != "rawConflict"
				)
			{
				throw MftContext.ForDataLayer.UnexpectedColumnNameFromStoredProcedure("User").ToDataLayerException();
			}
			Id = dataRecord[0] != DBNull.Value ? dataRecord.GetInt64(0) : default(long);
			AuthenticationMode = dataRecord[1] != DBNull.Value ? (AuthenticationMode)dataRecord.GetInt32(1) : default(AuthenticationMode);
			UserName = dataRecord[2] != DBNull.Value ? dataRecord.GetString(2) : default(string);
			PasswordHash = dataRecord[3] != DBNull.Value ? dataRecord.GetString(3) : default(string);
			Type = dataRecord[4] != DBNull.Value ? (UserType)dataRecord.GetInt32(4) : default(UserType);
			Status = dataRecord[5] != DBNull.Value ? (UserStatus)dataRecord.GetInt32(5) : default(UserStatus);
			DefaultEmailId = dataRecord[6] != DBNull.Value ? dataRecord.GetInt64(6) : default(long);
			CreationDate = dataRecord[7] != DBNull.Value ? dataRecord.GetDateTime(7) : new DateTime(1980, 1, 1);
			Guid = dataRecord[8] != DBNull.Value ? dataRecord.GetString(8) : default(string);
			FirstName = dataRecord[9] != DBNull.Value ? dataRecord.GetString(9) : default(string);
			Surname = dataRecord[10] != DBNull.Value ? dataRecord.GetString(10) : default(string);
			Company = dataRecord[11] != DBNull.Value ? dataRecord.GetString(11) : default(string);
			ActivationGuid = dataRecord[12] != DBNull.Value ? dataRecord.GetString(12) : default(string);
			Question = dataRecord[13] != DBNull.Value ? (SecurityQuestion)dataRecord.GetInt32(13) : default(SecurityQuestion);
			Answer = dataRecord[14] != DBNull.Value ? dataRecord.GetString(14) : default(string);
			PasswordResetGuid = dataRecord[15] != DBNull.Value ? dataRecord.GetString(15) : default(string);
			PasswordResetExpiration = dataRecord[16] != DBNull.Value ? dataRecord.GetDateTime(16) : new DateTime(1980, 1, 1);
			IsAdManaged = (YesNoByte)(dataRecord[17] != DBNull.Value ? dataRecord.GetByte(17) : default(byte));
			AdGuid = dataRecord[18] != DBNull.Value ? dataRecord.GetString(18) : default(string);
			LastAdChange = dataRecord[19] != DBNull.Value ? dataRecord.GetDateTime(19) : new DateTime(1980, 1, 1);
			AdLogonName = dataRecord[20] != DBNull.Value ? dataRecord.GetString(20) : default(string);
            RawConflict = dataRecord[21] != DBNull.Value ? dataRecord.GetString(21) : default(string);
			OnFillComplete();
		}

		public long GetId()
		{
			return this.Id;
		}

		/// <summary>
		/// Updates the licenses once this <param name="id" />
		/// of the user has changed.
		/// </summary>
		private static void OnAfterAnyWrite(long id, DataAccessProvider daProvider)
		{
			new DataLayerProvider(daProvider).LicenseProvider.RecomputeLicencesBasedOnTheirSerials();
			ConfigGeneric<LicenseConfig> licenseConfig = Config.GetLicenseConfig<UserLicense>(daProvider);
			UpdateUsedLicenses(licenseConfig, daProvider);
			if (licenseConfig.Properties.IsOverlicensed)
			{
				User user = GetById(id, daProvider);
				//only a user that still exists and holds a seat (as UpdateUsedLicenses counts) loses it
				if (user != null && user.Status == UserStatus.Enabled && user.Type.IsAtLeast(UserType.User))
				{
					user.Status = UserStatus.Unlicensed;
					user.Update();
				}
			}
		}

		private static void UpdateUsedLicenses(ConfigGeneric<LicenseConfig> licenseConfig, DataAccessProvider daProvider)
		{
			licenseConfig.Properties.Used =
				GetAll(daProvider).Count(
					user =>
					user.Status == UserStatus.Enabled &&
				    user.Type.IsAtLeast(UserType.User)
					);
			licenseConfig.Update();
		}
		#endregion

		/// <summary>
		/// Returns the DefaultEmail.
		/// may return null
		/// </summary>
		public virtual Email DefaultEmail
		{
			get
			{
				return DefaultEmailId <= 0 ? null : new EmailProvider(underlyingDataAccessProvider).GetById(DefaultEmailId);
			}
		}

		public bool IsInConflict
		{
			get { return !string.IsNullOrWhiteSpace(ConflictTitle) || !string.IsNullOrWhiteSpace(ConflictCause); }
		}

		[DisplayName("Conflict Title")]
		public string ConflictTitle
		{
			get { return conflict.GetString(ConflictField.Title); }
			set { conflict.Set(ConflictField.Title, value); }
		}

		[DisplayName("Conflict Cause")]
		public string ConflictCause
		{
			get { return conflict.GetString(ConflictField.CauseOfConflict); }
			set { conflict.Set(ConflictField.CauseOfConflict, value); }
		}

		private void UpdateConflictString()
		{
            RawConflict = "" + conflict;
		}

		private void LoadFromVersionString()
		{
            conflict.LoadFromString(RawConflict);
		}

		private void OnFillComplete()
		{
			LoadFromVersionString();
			if (DefaultEmail != null)
			{
				DefaultEmailAddress = DefaultEmail.EmailAddress;
			}
		}

		public void ConflictInfo(IEnumerable<User> users)
		{
			
		}

		/// <summary>
		/// Sets the answer, after hashing it.
		/// </summary>
		/// <param name="answer"></param>
		public void SetPlainTextAnswer(string answer)
		{
			if (string.IsNullOrEmpty(answer)) //only for password resets
			{
				Answer = "";
				return;
			}
			Answer = Microsoft.Samples.GZipEncoder.ContentEncryption.HashMd5(answer.ToLower());
		}

		public bool IsAnswerCorrect(string answer)
		{
			if(string.IsNullOrEmpty(answer))
			{
				return false;
			}
			return string.Equals(Answer, Microsoft.Samples.GZipEncoder.ContentEncryption.HashMd5(answer.ToLower()));
		}

		public string GetAnswerHash()
		{
			return Answer;
		}

		public bool CanLogin()
		{
			return Status == UserStatus.Enabled || Status == UserStatus.Unlicensed;
		}
	}
}
