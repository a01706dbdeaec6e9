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
    
	/// <summary>
	/// Class representing table FileLog.
	/// </summary>
	public class FileLog: DataAccessAware, RecordFillable, IdAble
	{
        #region Fields
		/// <summary>
		/// Id
		/// </summary>
		public long Id { get; protected set; }
		/// <summary>
		/// FileId
		/// </summary>
		public long FileId { get; set; }
        /// <summary>This is the fluent setter for the FileId attribute.</summary>
        /// <param name="fileId">Foreign key to table File.</param>
        public FileLog SetFileId( long fileId ) { FileId = fileId; return this; }
        /// <summary>This is the getter for the File foreign key-referenced object attribute.</summary>
        public File File { get { return new FileProvider(underlyingDataAccessProvider).GetById(FileId); } }
		/// <summary>
		/// Info
		/// </summary>
		public PRILEVEX.DataLayer.Schema.Types.FileLogInfo Info { get; set; }
        /// <summary>This is the fluent setter for the Info attribute.</summary>
        public FileLog SetInfo( PRILEVEX.DataLayer.Schema.Types.FileLogInfo info ) { Info = info; return this; }
		/// <summary>
		/// Date
		/// </summary>
		public DateTime Date { get; set; }
        /// <summary>This is the fluent setter for the Date attribute.</summary>
        public FileLog SetDate( DateTime date ) { Date = date; return this; }
		/// <summary>
		/// EmailId
		/// </summary>
		public long EmailId { get; set; }
        /// <summary>This is the fluent setter for the EmailId attribute.</summary>
        public FileLog SetEmailId( long emailId ) { EmailId = emailId; return this; }

        #endregion

        #region Constructors
		/// <summary>
		/// Constructor. Sets the underlying data provider to null.
		/// </summary>
		public FileLog() : base() {}

        /// <summary>
        /// Constructor. Sets the underlying data provider to the one specified in the argument.
        /// </summary>
		public FileLog(DataAccessProvider dataProvider) : base(dataProvider) {}

        /// <summary>
        /// Fills every column including the protected Id without any database access, so the values
        /// are taken as given.
        /// </summary>
        internal FileLog(long id, long fileId, PRILEVEX.DataLayer.Schema.Types.FileLogInfo info, DateTime date, long emailId, DataAccessProvider dataProvider) : base(dataProvider)
		{
            Id = id;
            FileId = fileId;
            Info = info;
            Date = date;
            EmailId = emailId;
		}
        #endregion
        #region Methods
		/// <summary>
		/// Inserts a new record into FileLog table.
		/// </summary>
        /// <param name="keepOldId">Used for optimization on a mass insert in a single transaction. If set to true, the Id of this object is left unchanged; otherwise the new Id is set.</param>
        /// <returns>Id of newly created record</returns>
		public long Insert(bool keepOldId = false)
		{
            try {
                StoredProcedure sp = underlyingDataAccessProvider.PrepareStoredProcedure("mftFileLogInsert");
                sp.AddParam("fileId", DbType.Int64, FileId );
                // Info is sent as a 32-bit integer, the same width FillFromRecord reads back, so
                // the enum's underlying values must fit in Int32.
                sp.AddParam("info", DbType.Int32, Info );
                sp.AddParam("date", DbType.DateTime, Date );
                sp.AddParam("emailId", DbType.Int64, EmailId );
                var lastInsertId = sp.ExecuteScalarToLong();
                // Keeping the old Id leaves this instance pointing at its previous key, so later
                // Update, Reload or Delete calls act on that key rather than the inserted row.
                if(!keepOldId) {Id = lastInsertId;}
                return lastInsertId;
            }
            catch(DataAccessException e) {
                throw MftContext.ForDataLayer.FailedToExecuteStoredProcedure("mftFileLogInsert", e).ToDataLayerException();
            }
		}



		/// <summary>
		/// Updates the FileLog record represented by this instance in the underlying data storage 
		/// referencing records by id.
		/// </summary>
		public virtual void Update()
		{
            try {
                StoredProcedure sp = underlyingDataAccessProvider.PrepareStoredProcedure("mftFileLogUpdate");
                // The key parameter is fileStateLogId, not id; the Update, Delete and SelectById
                // procedures all expect this name.
                sp.AddParam("fileStateLogId", DbType.Int64, Id );
                sp.AddParam("fileId", DbType.Int64, FileId );
                sp.AddParam("info", DbType.Int32, Info );
                sp.AddParam("date", DbType.DateTime, Date );
                sp.AddParam("emailId", DbType.Int64, EmailId );
                int affected =  sp.ExecuteNonQuery();
                // Exactly one row must change; an unknown Id affects zero rows and is reported as
                // an error.
                if (affected != 1) { throw MftContext.ForDataLayer.WrongNumberOfRowsAffectedByStoredProcedure("mftFileLogUpdate", affected).ToDataLayerException(); }
            }
            catch(DataAccessException e) {
                throw MftContext.ForDataLayer.FailedToExecuteStoredProcedure("mftFileLogUpdate", e).ToDataLayerException();
            }
		}


		/// <summary>
		/// Reloads the FileLog record represented by this instance from the underlying data storage 
		/// referencing records by id.
		/// </summary>
		/// <returns>Object containing reloaded data</returns>
		public virtual FileLog Reload()
		{
		    // Throws if the row was deleted meanwhile, leaving this object's values unchanged; Id
		    // is not refreshed.
		    FileLog r = FileLog.GetById(Id, underlyingDataAccessProvider);
                FileId = r.FileId;
                Info = r.Info;
                Date = r.Date;
                EmailId = r.EmailId;
            return this;
            }


		/// <summary>
		/// Deletes the FileLog record represented by this instance from the underlying 
		/// data storage referencing records by id.
		/// </summary>
		public void Delete()
		{
			FileLog.Delete(Id, underlyingDataAccessProvider);        
		}
		#endregion

        #region Static getters and deletters
 

        /// <summary>
        /// Deletes one record from FileLog table referencing records by id.
        /// </summary>
        /// <param name="id"></param>
        /// <param name="daProvider"></param>
        internal static void Delete(long id, DataAccessProvider daProvider)
        {
            try {
                StoredProcedure sp = daProvider.PrepareStoredProcedure("mftFileLogDelete");
                sp.AddParam("fileStateLogId", DbType.Int64, id);
                var affected = sp.ExecuteNonQuery();
                // A repeated delete of the same Id affects zero rows and throws.
                if (affected != 1) { throw MftContext.ForDataLayer.WrongNumberOfRowsAffectedByStoredProcedure("mftFileLogDelete", affected).ToDataLayerException(); }
            }
            catch (DataAccessException e) {
                throw MftContext.ForDataLayer.FailedToExecuteStoredProcedure("mftFileLogDelete", e).ToDataLayerException();
            }
        }

        /// <summary>
        /// Retrieves one record from FileLog table referencing records by id.
        /// If given record is not found, an exception is thrown.
        /// </summary>
        /// <param name="id"></param>
        /// <param name="daProvider"></param>
        /// <returns></returns>
        internal static FileLog GetById(long id, DataAccessProvider daProvider)
        {
            try {
                StoredProcedure sp = daProvider.PrepareStoredProcedure("mftFileLogSelectById");
                sp.AddParam("fileStateLogId", DbType.Int64, id);
                // Throws when no record has this Id, surfaced as a failed stored procedure.
                return sp.ExecuteReaderToOne<FileLog, FillerFromRecord<FileLog>>();
            }
            catch (DataAccessException e) {
                throw MftContext.ForDataLayer.FailedToExecuteStoredProcedure("mftFileLogSelectById", e).ToDataLayerException();
            }
        }


        /// <summary>
        /// Retrieves all records from FileLog table.
        /// </summary>
        /// <param name="daProvider"></param>
        /// <returns></returns>
        internal static List<FileLog> GetAll(DataAccessProvider daProvider)
        {
            try {
                StoredProcedure sp = daProvider.PrepareStoredProcedure("mftFileLogSelectAll");
                return sp.ExecuteReaderTo<FileLog, FillerFromRecord<FileLog>>();
            }
            catch (DataAccessException e) {
                throw MftContext.ForDataLayer.FailedToExecuteStoredProcedure("mftFileLogSelectAll", e).ToDataLayerException();
            }
        }
        #endregion

        #region Settings
        /// <summary>Sets the attributes from a record of the underlying data storage.</summary>
        /// <param name="dataRecord">Record from underlying data storage</param>
        void RecordFillable.FillFromRecord(IDataRecord dataRecord)
        {
            // At least five columns are required; extra trailing columns are ignored.
            if (dataRecord.FieldCount < 5)
            throw MftContext.ForDataLayer.UnexpectedColumnCountFromStoredProcedure("FileLog", "5", dataRecord.FieldCount.ToString()).ToDataLayerException();
            // The key column is named fileStateLogId, not id, matching the parameter name used by
            // the by-id procedures; positions and names must both match exactly.
            if (dataRecord.GetName(0) != "fileStateLogId" || dataRecord.GetName(1) != "fileId" || dataRecord.GetName(2) != "info" || dataRecord.GetName(3) != "date" || dataRecord.GetName(4) != "emailId")
            throw MftContext.ForDataLayer.UnexpectedColumnNameFromStoredProcedure("FileLog").ToDataLayerException();
            // Null numeric columns become 0, so a missing EmailId or FileId is indistinguishable
            // from an explicit 0.
            Id = dataRecord[0] != DBNull.Value ? dataRecord.GetInt64(0) : default(long);
            FileId = dataRecord[1] != DBNull.Value ? dataRecord.GetInt64(1) : default(long);
            // A null info column becomes 0 cast to FileLogInfo; the cast does not check that the
            // stored integer is a defined member, so any value from the table is accepted.
            Info = (PRILEVEX.DataLayer.Schema.Types.FileLogInfo)(dataRecord[2] != DBNull.Value ? dataRecord.GetInt32(2) : default(int));
            // A null date becomes 1 January 1980 rather than DateTime.MinValue, so that fixed
            // value stands for "no date" and is written back as a real date on the next Update.
            Date = dataRecord[3] != DBNull.Value ? dataRecord.GetDateTime(3) : new DateTime(1980,1,1);
            EmailId = dataRecord[4] != DBNull.Value ? dataRecord.GetInt64(4) : default(long);
        }

        /// <summary>
        /// Returns the Id of this record.
        /// </summary>
        /// <returns></returns>
        public long GetId()
        {
            // Returns the full 64-bit key; no narrowing takes place here.
            return Id;
        }
        #endregion
    } // of class
} // of namespace
