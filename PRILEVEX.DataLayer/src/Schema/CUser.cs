namespace PRILEVEX.DataLayer.Schema
{
    using System;
    using System.Data;
    using System.Collections.Generic;

    using PRILEVEX.DataLayer;
    using PRILEVEX.DataLayer.Providers;
    using ObdeRen.LoggingAndExceptions;
    using ObdeRen.Formatting;
    using ObdeRen.Util;
    using ObdeRen.DataAccess;
    using PRILEVEX.Logging;
    using System.Text;
    
	/// <summary>
	/// Class representing table CUser.
	/// </summary>
	public class CUser: DataAccessAware, RecordFillable, IdAble
	{
        #region Fields
		/// <summary>
		/// Id
		/// </summary>
		public int Id { get; protected set; }
		/// <summary>
		/// UserName
		/// </summary>
		public String UserName { get; set; }
        /// <summary>This is the fluent setter for the UserName attribute.</summary>
        public CUser SetUserName( String userName ) { UserName = userName; return this; }
		/// <summary>
		/// PasswordHash
		/// </summary>
		public String PasswordHash { get; set; }
        /// <summary>This is the fluent setter for the PasswordHash attribute.</summary>
        public CUser SetPasswordHash( String passwordHash ) { PasswordHash = passwordHash; return this; }

        #endregion

        #region Constructors
		/// <summary>
		/// Constructor. Sets the underlying data provider to null.
		/// </summary>
		public CUser() : base() {}

        /// <summary>
        /// Constructor. Sets the underlying data provider to the one specified in the argument.
        /// </summary>
		public CUser(DataAccessProvider dataProvider) : base(dataProvider) {}

        /// <summary>
        /// Sets every field directly, including the protected Id, without going through the
        /// database.
        /// </summary>
        internal CUser(int id, String userName, String passwordHash, DataAccessProvider dataProvider) : base(dataProvider)
		{
            Id = id;
            UserName = userName;
            PasswordHash = passwordHash;
		}
        #endregion
        #region Methods
		/// <summary>
		/// Inserts a new record into CUser table.
		/// </summary>
        /// <param name="keepOldId">Used for optimization on a mass insert in a single transaction. If set to true, the Id of this object is left unchanged; otherwise the new Id is set.</param>
        /// <returns>Id of newly created record</returns>
		public int Insert(bool keepOldId = false)
		{
            try {
                StoredProcedure sp = underlyingDataAccessProvider.PrepareStoredProcedure("mftCUserInsert");
                sp.AddParam("userName", DbType.String, UserName );
                sp.AddParam("passwordHash", DbType.String, PasswordHash );
                var lastInsertId = sp.ExecuteScalarToInt();
                // With keepOldId set, the object keeps its previous Id while the new row has
                // another, so Update, Reload and Delete on this instance then address the old Id.
                if(!keepOldId) {Id = lastInsertId;}
                return lastInsertId;
            }
            catch(DataAccessException e) {
                throw MftContext.ForDataLayer.FailedToExecuteStoredProcedure("mftCUserInsert", e).ToDataLayerException();
            }
		}



		/// <summary>
		/// Updates the CUser record represented by this instance in the underlying data storage 
		/// referencing records by id.
		/// </summary>
		public virtual void Update()
		{
            try {
                StoredProcedure sp = underlyingDataAccessProvider.PrepareStoredProcedure("mftCUserUpdate");
                sp.AddParam("id", DbType.Int32, Id );
                sp.AddParam("userName", DbType.String, UserName );
                sp.AddParam("passwordHash", DbType.String, PasswordHash );
                int affected =  sp.ExecuteNonQuery();
                // Anything other than exactly one row, including zero for an unknown Id, is
                // treated as a failure.
                if (affected != 1) { throw MftContext.ForDataLayer.WrongNumberOfRowsAffectedByStoredProcedure("mftCUserUpdate", affected).ToDataLayerException(); }
            }
            catch(DataAccessException e) {
                // The row count exception above is raised inside the try, so it only passes
                // through unwrapped if it is not itself a DataAccessException.
                throw MftContext.ForDataLayer.FailedToExecuteStoredProcedure("mftCUserUpdate", e).ToDataLayerException();
            }
		}


		/// <summary>
		/// Reloads the CUser record represented by this instance from the underlying data storage 
		/// referencing records by id.
		/// </summary>
		/// <returns>Object containing reloaded data</returns>
		public virtual CUser Reload()
		{
		    // GetById throws when the row is missing, so this object is left untouched in that
		    // case; Id itself is never reassigned.
		    CUser r = CUser.GetById(Id, underlyingDataAccessProvider);
                UserName = r.UserName;
                PasswordHash = r.PasswordHash;
            return this;
            }


		/// <summary>
		/// Deletes the CUser record represented by this instance from the underlying 
		/// data storage referencing records by id.
		/// </summary>
		public void Delete()
		{
			CUser.Delete(Id, underlyingDataAccessProvider);        
		}
		#endregion

        #region Static getters and deletters
        /// <summary>
        /// Deletes one record from CUser table referencing records by id.
        /// </summary>
        /// <param name="id"></param>
        /// <param name="daProvider"></param>
        internal static void Delete(int id, DataAccessProvider daProvider)
        {
            try {
                StoredProcedure sp = daProvider.PrepareStoredProcedure("mftCUserDelete");
                sp.AddParam("id", DbType.Int32, id);
                var affected = sp.ExecuteNonQuery();
                // Deleting an Id that no longer exists affects zero rows and therefore throws, so
                // a second Delete on the same record fails.
                if (affected != 1) { throw MftContext.ForDataLayer.WrongNumberOfRowsAffectedByStoredProcedure("mftCUserDelete", affected).ToDataLayerException(); }
            }
            catch (DataAccessException e) {
                throw MftContext.ForDataLayer.FailedToExecuteStoredProcedure("mftCUserDelete", e).ToDataLayerException();
            }
        }

        /// <summary>
        /// Retrieves one record from CUser table referencing records by id.
        /// If given record is not found, an exception is thrown.
        /// </summary>
        /// <param name="id"></param>
        /// <param name="daProvider"></param>
        /// <returns></returns>
        internal static CUser GetById(int id, DataAccessProvider daProvider)
        {
            try {
                StoredProcedure sp = daProvider.PrepareStoredProcedure("mftCUserSelectById");
                sp.AddParam("id", DbType.Int32, id);
                // The single-row read throws when no record exists, which surfaces wrapped as a
                // failed stored procedure.
                return sp.ExecuteReaderToOne<CUser, FillerFromRecord<CUser>>();
            }
            catch (DataAccessException e) {
                throw MftContext.ForDataLayer.FailedToExecuteStoredProcedure("mftCUserSelectById", e).ToDataLayerException();
            }
        }

        /// <summary>
        /// Retrieves zero or more records from CUser table referencing records by UserName and PasswordHash.
        /// </summary>
        /// <param name="UserName"></param>
        /// <param name="PasswordHash"></param>
        /// <param name="daProvider"></param>
        /// <returns></returns>
        internal static List<CUser> GetByUserNameAndPasswordHash(String UserName, String PasswordHash, DataAccessProvider daProvider)
        {
            try {
                StoredProcedure sp = daProvider.PrepareStoredProcedure("mftCUserSelectByUserNameAndPasswordHash");
                sp.AddParam("userName", DbType.String, UserName);
                sp.AddParam("passwordHash", DbType.String, PasswordHash);
                // Zero, one or several rows may match the pair; nothing here enforces uniqueness
                // of user name and hash.
                return sp.ExecuteReaderTo<CUser, FillerFromRecord<CUser>>();
            }
            catch (DataAccessException) {
                // Unlike the other lookups, a data access failure here is swallowed and reported
                // as an empty list, so callers see "no matching user" instead of an error.
                return new List<CUser>();
            }
        }

        /// <summary>
        /// Retrieves all records from CUser table.
        /// </summary>
        /// <param name="daProvider"></param>
        /// <returns></returns>
        internal static List<CUser> GetAll(DataAccessProvider daProvider)
        {
            try {
                StoredProcedure sp = daProvider.PrepareStoredProcedure("mftCUserSelectAll");
                return sp.ExecuteReaderTo<CUser, FillerFromRecord<CUser>>();
            }
            catch (DataAccessException e) {
                throw MftContext.ForDataLayer.FailedToExecuteStoredProcedure("mftCUserSelectAll", e).ToDataLayerException();
            }
        }
        #endregion

        #region Settings
        /// <summary>Sets the attributes from a record of the underlying data storage.</summary>
        /// <param name="dataRecord">Record from underlying data storage</param>
        void RecordFillable.FillFromRecord(IDataRecord dataRecord)
        {
            // Only a minimum of three columns is enforced, so extra trailing columns from the
            // procedure are tolerated and ignored; fewer than three fail before any column name is
            // read.
            if (dataRecord.FieldCount < 3)
            throw MftContext.ForDataLayer.UnexpectedColumnCountFromStoredProcedure("CUser", "3", dataRecord.FieldCount.ToString()).ToDataLayerException();
            // Columns are matched by position and exact, case-sensitive name, so a procedure that
            // reorders or renames columns is rejected rather than silently filling the wrong
            // properties.
            if (dataRecord.GetName(0) != "id" || dataRecord.GetName(1) != "userName" || dataRecord.GetName(2) != "passwordHash")
            throw MftContext.ForDataLayer.UnexpectedColumnNameFromStoredProcedure("CUser").ToDataLayerException();
            // A null column becomes the type default, so a null id reads as 0 and null strings
            // stay null; callers cannot tell a stored null from a missing value.
            Id = dataRecord[0] != DBNull.Value ? dataRecord.GetInt32(0) : default(int);
            UserName = dataRecord[1] != DBNull.Value ? dataRecord.GetString(1) : default(String);
            PasswordHash = dataRecord[2] != DBNull.Value ? dataRecord.GetString(2) : default(String);
        }

        /// <summary>
        /// Returns the Id of this record.
        /// </summary>
        /// <returns></returns>
        public long GetId()
        {
            // Widened to long to satisfy the shared Id interface, which FileLog also implements
            // with a long key.
            return Id;
        }
        #endregion
    } // of class
} // of namespace
