using System;
using System.Collections.Generic;
using System.Data;
using ObdeRen.DataAccess;
using ObdeRen.LoggingAndExceptions;
using PRILEVEX.DataLayer.Schema.Types;
using PRILEVEX.Logging;

namespace PRILEVEX.DataLayer.Schema
{
    /// <summary>
    /// An e-mail address record, read and written only through the mftEmail stored procedures;
    /// saving it refreshes search data for transfers that use it.
    /// </summary>
    public class Email : DataAccessAware, RecordFillable, IdAble
    {
        /// <summary>
        /// Gets all file transfers in which this email is sender
        /// </summary>
        /// <returns>List of filestransfers</returns>
        public List<FilesTransfer> GetAllFilesTransfers()
        {
            return GetDataProvider().FilesTransferProvider.GetBySenderEmailId(this.Id);
        }

        /// <summary>
        /// get all files trasfers of this email with a particular available state
        /// </summary>
        /// <param name="availabilityState">Availability State of the filestransfre to be returned</param>
        /// <returns>A lis of filesstrasfers</returns>
        public List<FilesTransfer> GetFilesTransfersByAvailabilityState(AvailabilityState availabilityState)
        {
            return GetDataProvider().FilesTransferProvider.GetBySenderEmailIdAndAvailabilityState(this.Id, availabilityState);
        }

        #region NOT FILLED IN FROM DB

        public virtual User User
        {
            // Queries the user on every access.
            get { return User.GetById(UserId, this.underlyingDataAccessProvider); }
        }
        #endregion

        #region CUSTOM CODE
        private static void OnAfterUpdate(long id, DataAccessProvider daProvider = null)
        {
            // Update search data for all related files transfers and recipients
            UpdateSearch(id, daProvider);
        }
        #endregion

        #region CUSTOM METHODS
        internal static void UpdateSearch(long id, DataAccessProvider daProvider)
        {
            // Reloads the record so search data is rebuilt from what was saved, not from the
            // caller's object.
            Email email = Email.GetById(id, daProvider);
            email.UpdateSearch();
        }

        internal void UpdateSearch()
        {
            // FileTransfers which contain the changed email
            GetAllFilesTransfers().ForEach(
                (FilesTransfer transfer) => Search.SmartUpdate(transfer.Id, underlyingDataAccessProvider));

            // FileTransfers which contain the changed string in Recipients
            Recipient.GetByRecipientEmailId(Id, underlyingDataAccessProvider).ForEach(
                (Recipient recipient) => Search.SmartUpdate(recipient.FilesTransferId, underlyingDataAccessProvider));
        }
        #endregion

        /// <summary>
        /// Takes the text after the first '@'; an address without '@' throws, and "a@b@c" gives
        /// "b".
        /// </summary>
        public string DomainPart { get { return this.EmailAddress.Split("@".ToCharArray())[1]; } }

		public Int64 Id { get; protected set; }
		
		public String EmailAddress { get; set; }

		/// <summary>
		/// This is a 'fluent interface' kind of setter with no logic that 
		/// allows getter chaining, like this:
		///		new File().SetEmailAddress(emailAddress);
		/// instead of this:
		///		File file = new File();
		///		file.EmailAddress = emailAddress;
		/// </summary>
		/// <param name="emailAddress">Value to set</param>
		/// <returns>'this'</returns>
		public Email SetEmailAddress(String emailAddress)
		{
			EmailAddress = emailAddress;
			return this;
		}

		public String Alias { get; set; }

		/// <summary>
		/// This is a 'fluent interface' kind of setter with no logic that 
		/// allows getter chaining, like this:
		///		new File().SetAlias(alias);
		/// instead of this:
		///		File file = new File();
		///		file.Alias = alias;
		/// </summary>
		/// <param name="alias">Value to set</param>
		/// <returns>'this'</returns>
		public Email SetAlias(String alias)
		{
			Alias = alias;
			return this;
		}

		public EntityType Type { get; set; }

		/// <summary>
		/// This is a 'fluent interface' kind of setter with no logic that 
		/// allows getter chaining, like this:
		///		new File().SetType(type);
		/// instead of this:
		///		File file = new File();
		///		file.Type = type;
		/// </summary>
		/// <param name="type">Value to set</param>
		/// <returns>'this'</returns>
		public Email SetType(EntityType type)
		{
			Type = type;
			return this;
		}

		public Int64 UserId { get; set; }

		/// <summary>
		/// This is a 'fluent interface' kind of setter with no logic that 
		/// allows getter chaining, like this:
		///		new File().SetUserId(userId);
		/// instead of this:
		///		File file = new File();
		///		file.UserId = userId;
		/// </summary>
		/// <param name="userId">Value to set</param>
		/// <returns>'this'</returns>
		public Email SetUserId(Int64 userId)
		{
			UserId = userId;
			return this;
		}


		// No-arg constructor
		public Email() : base(null) { }

		// Custom constructor, that passes a provider
		public Email(DataAccessProvider dataProvider) : base(dataProvider) { }

		// Custom constructor, that populates all properties
		internal Email(Int64 id, String emailAddress, String alias, EntityType type, Int64 userId, DataAccessProvider dataProvider) : base(dataProvider)
		{
			Id = id;
			EmailAddress = emailAddress;
			Alias = alias;
			Type = type;
			UserId = userId;
		}

		public Int64 Insert(Boolean keepOldId = false)
		{
			try
			{
                StoredProcedure sp = underlyingDataAccessProvider.PrepareStoredProcedure("mftEmailInsert");
				sp.AddParam("emailAddress", DbType.String, EmailAddress);
				sp.AddParam("alias", DbType.String, Alias);
				sp.AddParam("type", DbType.Int32, Type);
				sp.AddParam("userId", DbType.Int64, UserId);

				// The procedure returns the new id. With keepOldId the id is returned but Id keeps
				// its old value.
				Int64 id = sp.ExecuteScalarToLong();
				if (!keepOldId)
				{
					Id = id;
				}

				return id;
			}
            catch (DataAccessException e)
            {
                throw MftContext.ForDataLayer
						.FailedToExecuteStoredProcedure("mftEmailInsert", e)
					.ToDataLayerException();
            }
		}

		public virtual void Update()
		{
			try
			{
                StoredProcedure sp = underlyingDataAccessProvider.PrepareStoredProcedure("mftEmailUpdate");
				sp.AddParam("emailId", DbType.Int64, Id);
				sp.AddParam("emailAddress", DbType.String, EmailAddress);
				sp.AddParam("alias", DbType.String, Alias);
				sp.AddParam("type", DbType.Int32, Type);
				sp.AddParam("userId", DbType.Int64, UserId);

				Int32 rowsAffected = sp.ExecuteNonQuery();

				// Search data is refreshed before the row count is checked, so it runs even when
				// the update then throws for a wrong count; UpdateSearch reloads by Id, which
				// fails if no row matched.
				OnAfterUpdate(Id, underlyingDataAccessProvider);
				if (rowsAffected != 1)
				{
					throw MftContext.ForDataLayer
							.WrongNumberOfRowsAffectedByStoredProcedure("mftEmailUpdate", rowsAffected)
						.ToDataLayerException();
				}
			}
            catch (DataAccessException e)
            {
                throw MftContext.ForDataLayer
						.FailedToExecuteStoredProcedure("mftEmailUpdate", e)
					.ToDataLayerException();
            }
		}

		public virtual Email Reload()
		{
			// Replaces every field except Id with the stored values, discarding unsaved changes.
			Email reloadedEmail = GetById(Id, underlyingDataAccessProvider);
			EmailAddress = reloadedEmail.EmailAddress;
			Alias = reloadedEmail.Alias;
			Type = reloadedEmail.Type;
			UserId = reloadedEmail.UserId;
			return this;
		}

		public void Delete()
		{
			Delete(Id, underlyingDataAccessProvider);
		}

		internal static void Delete(Int64 id, DataAccessProvider daProvider)
		{
			try
			{
                StoredProcedure sp = daProvider.PrepareStoredProcedure("mftEmailDelete");
				sp.AddParam("emailId", DbType.Int64, id);

				Int32 rowsAffected = sp.ExecuteNonQuery();

				if (rowsAffected != 1)
				{
					throw MftContext.ForDataLayer
							.WrongNumberOfRowsAffectedByStoredProcedure("mftEmailDelete", rowsAffected)
						.ToDataLayerException();
				}
			}
            catch (DataAccessException e)
            {
                throw MftContext.ForDataLayer
						.FailedToExecuteStoredProcedure("mftEmailDelete", e)
					.ToDataLayerException();
            }
		}

		internal static Email GetById(Int64 id, DataAccessProvider daProvider)
		{
			try
			{
                StoredProcedure sp = daProvider.PrepareStoredProcedure("mftEmailSelectById");
				sp.AddParam("emailId", DbType.Int64, id);

				return sp.ExecuteReaderToOne<Email, FillerFromRecord<Email>>();
			}
            catch (DataAccessException e)
            {
                throw MftContext.ForDataLayer
						.FailedToExecuteStoredProcedure("mftEmailSelectById", e)
					.ToDataLayerException();
            }
		}

		internal static List<Email> GetByEmailAddress(String EmailAddress, DataAccessProvider daProvider)
		{
			try
			{
                StoredProcedure sp = daProvider.PrepareStoredProcedure("mftEmailSelectByEmailAddress");
				sp.AddParam("emailAddress", DbType.String, EmailAddress);

				return sp.ExecuteReaderTo<Email, FillerFromRecord<Email>>();
			}
			catch (DataAccessException)
			{
				// Some stored procs want to return a 'no rows' error instead of returning an empty list;
				// This provides the empty list behavior while avoiding massive code duplication
				return new List<Email>();
			}
		}

		internal static List<Email> GetByUserId(Int64 UserId, DataAccessProvider daProvider)
		{
			try
			{
                StoredProcedure sp = daProvider.PrepareStoredProcedure("mftEmailSelectByUserId");
				sp.AddParam("userId", DbType.Int64, UserId);

				return sp.ExecuteReaderTo<Email, FillerFromRecord<Email>>();
			}
			catch (DataAccessException)
			{
				// Some stored procs want to return a 'no rows' error instead of returning an empty list;
				// This provides the empty list behavior while avoiding massive code duplication
				return new List<Email>();
			}
		}

		internal static List<Email> GetAll(DataAccessProvider daProvider)
		{
			try
			{
                StoredProcedure sp = daProvider.PrepareStoredProcedure("mftEmailSelectAll");

				return sp.ExecuteReaderTo<Email, FillerFromRecord<Email>>();
			}
            catch (DataAccessException e)
            {
                throw MftContext.ForDataLayer
						.FailedToExecuteStoredProcedure("mftEmailSelectAll", e)
					.ToDataLayerException();
            }
		}

		void RecordFillable.FillFromRecord(IDataRecord dataRecord)
		{
			// Columns are checked by position and exact name, so a change to the column order or
			// names in the procedure fails here.
			if (dataRecord.FieldCount < 5)
			{
				throw MftContext.ForDataLayer
						.UnexpectedColumnCountFromStoredProcedure("Email", "5", dataRecord.FieldCount.ToString())
					.ToDataLayerException();
			}
			if (dataRecord.GetName(0) != "emailId" ||
				dataRecord.GetName(1) != "emailAddress" ||
				dataRecord.GetName(2) != "alias" ||
				dataRecord.GetName(3) != "type" ||
				dataRecord.GetName(4) != "userId")
			{
				throw MftContext.ForDataLayer
						.UnexpectedColumnNameFromStoredProcedure("Email")
					.ToDataLayerException();
			}

			Id = dataRecord[0] == DBNull.Value ? 0 : dataRecord.GetInt64(0);
			// Null text columns stay null, so DomainPart would throw for a null address.
			EmailAddress = dataRecord[1] == DBNull.Value ? null : dataRecord.GetString(1);
			Alias = dataRecord[2] == DBNull.Value ? null : dataRecord.GetString(2);
			// A null type becomes the EntityType member with value 0, and a null user id becomes
			// 0.
			Type = (EntityType)(dataRecord[3] == DBNull.Value ? 0 : dataRecord.GetInt32(3));
			UserId = dataRecord[4] == DBNull.Value ? 0 : dataRecord.GetInt64(4);
		}

		public Int64 GetId()
		{
			return Id;
		}
	}
}
