/*
 * Maps one row of a search table to an object and runs the mftSearch stored procedures for it:
 * insert, update, reload, delete, select by id, by state or all, plus trigger procedures keyed by
 * a files transfer id. Instance methods send the current property values as parameters through the
 * provider given at construction. Static methods take an explicit provider. Rows read back are
 * checked by FillFromRecord, which requires eight named columns in a fixed order before copying
 * values. Any DataAccessException is rethrown as a data layer error that names the procedure.
 */
using ObdeRen.DataAccess;
using ObdeRen.LoggingAndExceptions;
using PRILEVEX.Logging;
using System;
using System.Collections.Generic;
using System.Data;

namespace PRILEVEX.DataLayer.Schema
{
    /// <summary>
    /// An entity whose Id is the key for Update, Reload and Delete and is filled by Insert or by
    /// FillFromRecord; other columns are freely settable.
    /// </summary>
    public class Search : DataAccessAware, RecordFillable, IdAble
    {
        #region Properties
        /// <summary>
        /// Only Insert (when keepOldId is false), FillFromRecord and the internal constructor
        /// assign this, so a new instance keeps 0 until one of them runs.
        /// </summary>
        public Int64 Id { get; protected set; }

        public Int64 FilesTransferId { get; set; }

        /// <summary>
        /// Each Set method assigns one property and returns the same instance, so calls chain, e.g.
        /// new Search(p).SetSubject("s").SetState("x").Insert().
        /// </summary>
        public Search SetFilesTransferId(Int64 filesTransferId)
        {
            this.FilesTransferId = filesTransferId;
            return this;
        }

        public String Subject { get; set; }

        public Search SetSubject(String subject)
        {
            this.Subject = subject;
            return this;
        }

        public String Body { get; set; }

        public Search SetBody(String body)
        {
            this.Body = body;
            return this;
        }

        public String Sender { get; set; }

        public Search SetSender(String sender)
        {
            this.Sender = sender;
            return this;
        }

        public String Recipient { get; set; }

        public Search SetRecipient(String recipient)
        {
            this.Recipient = recipient;
            return this;
        }

        public String Filename { get; set; }

        public Search SetFilename(String filename)
        {
            this.Filename = filename;
            return this;
        }

        public String State { get; set; }

        public Search SetState(String state)
        {
            this.State = state;
            return this;
        }

        #endregion Properties

        #region Constructors & data access wrappers

        /// <summary>
        /// Passes null to the base, while Insert, Update, Reload and Delete all call through
        /// underlyingDataAccessProvider.
        /// </summary>
        public Search()
            : base(null)
        {
        }

        public Search(DataAccessProvider dataProvider)
            : base(dataProvider)
        {
        }

        /// <summary>
        /// Sets every column, Id included, without touching the database.
        /// </summary>
        internal Search(Int64 id, Int64 filesTransferId, String subject, String body, String sender, String recipient, String filename, String state, DataAccessProvider dataProvider)
            : base(dataProvider)
        {
            this.Id = id;
            this.FilesTransferId = filesTransferId;
            this.Subject = subject;
            this.Body = body;
            this.Sender = sender;
            this.Recipient = recipient;
            this.Filename = filename;
            this.State = state;
        }

        /// <summary>Inserts the current entity to the database, filling the <see cref="GetId()"/> with a value provided by the database, unless <c>keepOldId</c> is <c>true</c> (in this case the value in <see cref="GetId()"/> will be retained, even if this results in duplicated record exception.)</summary>
        /// <param name="keepOldId"><c>True</c> to keep the present value of <see cref="GetId()"/> during insert, <c>false</c> to fill it with the new id provided by the database after insert.</param>
        /// <returns>The id set in the database.</returns>
        public Int64 Insert(Boolean keepOldId = false)
        {
            // Sends all columns except Id, and the procedure's scalar result is taken as the new
            // id.
            try
            {
                StoredProcedure sqlInsert = underlyingDataAccessProvider.PrepareStoredProcedure("mftSearchInsert");

                sqlInsert.AddParam("filesTransferId", DbType.Int64, this.FilesTransferId);
                sqlInsert.AddParam("subject", DbType.String, this.Subject);
                sqlInsert.AddParam("body", DbType.String, this.Body);
                sqlInsert.AddParam("sender", DbType.String, this.Sender);
                sqlInsert.AddParam("recipient", DbType.String, this.Recipient);
                sqlInsert.AddParam("filename", DbType.String, this.Filename);
                sqlInsert.AddParam("state", DbType.String, this.State);

                Int64 newId = sqlInsert.ExecuteScalarToLong();

                // With keepOldId true the new id is still returned, but Id keeps its old value, so
                // a later Update or Delete targets that old key.
                if (!keepOldId)
                    this.Id = newId;

                return newId;
            }
            catch (DataAccessException ex)
            {
                // Only DataAccessException is wrapped; other exceptions leave the method
                // unchanged.
                throw MftContext.ForDataLayer.FailedToExecuteStoredProcedure("mftSearchInsert", ex).ToDataLayerException();
            }
        }

        /// <summary>Updates the column values in the record of the current <see cref="GetId">Id</see>, if the record exists.</summary>
        public virtual void Update()
        {
            try
            {
                StoredProcedure sqlUpdate = underlyingDataAccessProvider.PrepareStoredProcedure("mftSearchUpdate");

                // searchId picks the row and every other column is overwritten with the current
                // values, null strings included.
                sqlUpdate.AddParam("searchId", DbType.Int64, this.Id);
                sqlUpdate.AddParam("filesTransferId", DbType.Int64, this.FilesTransferId);
                sqlUpdate.AddParam("subject", DbType.String, this.Subject);
                sqlUpdate.AddParam("body", DbType.String, this.Body);
                sqlUpdate.AddParam("sender", DbType.String, this.Sender);
                sqlUpdate.AddParam("recipient", DbType.String, this.Recipient);
                sqlUpdate.AddParam("filename", DbType.String, this.Filename);
                sqlUpdate.AddParam("state", DbType.String, this.State);

                Int32 updated = sqlUpdate.ExecuteNonQuery();

                // Exactly one row must change: 0 means no row had this Id, so updating a missing
                // record raises a wrong-row-count error rather than doing nothing.
                if (updated != 1)
                    throw MftContext.ForDataLayer.WrongNumberOfRowsAffectedByStoredProcedure("mftSearchUpdate", updated).ToDataLayerException();
            }
            catch (DataAccessException ex)
            {
                throw MftContext.ForDataLayer.FailedToExecuteStoredProcedure("mftSearchUpdate", ex).ToDataLayerException();
            }
        }

        public virtual Search Reload()
        {
            // Reads a fresh copy under the same Id through this instance's provider.
            Search refreshedData = GetById(this.Id, this.underlyingDataAccessProvider);

            // Every column but Id is copied onto this instance, which is returned for chaining.
            this.FilesTransferId = refreshedData.FilesTransferId;
            this.Subject = refreshedData.Subject;
            this.Body = refreshedData.Body;
            this.Sender = refreshedData.Sender;
            this.Recipient = refreshedData.Recipient;
            this.Filename = refreshedData.Filename;
            this.State = refreshedData.State;

            return this;
        }

        /// <summary>Deletes per the <see cref="GetId">current Id</see>, if that record exists.</summary>
        public void Delete()
        {
            // Uses this instance's Id and provider, so the static rule that exactly one row is
            // deleted applies here too.
            Delete(this.Id, this.underlyingDataAccessProvider);
        }

        #endregion Constructors & data access wrappers

        #region Static Methods

        /// <summary>Delete a <see cref="Search"/> object with a given <paramref name="id"/> in the database.</summary>
        /// <param name="id">The ID value for the object to be deleted.</param>
        /// <param name="daProvider">The data access provider instance uses by this object.</param>
        internal static void Delete(Int64 id, DataAccessProvider daProvider)
        {
            try
            {
                StoredProcedure sqlDelete = daProvider.PrepareStoredProcedure("mftSearchDelete");

                sqlDelete.AddParam("searchId", DbType.Int64, id);

                Int32 deleted = sqlDelete.ExecuteNonQuery();

                // A missing record deletes 0 rows and so raises the wrong-row-count error.
                if (deleted != 1)
                    throw MftContext.ForDataLayer.WrongNumberOfRowsAffectedByStoredProcedure("mftSearchDelete", deleted).ToDataLayerException();
            }
            catch (DataAccessException ex)
            {
                throw MftContext.ForDataLayer.FailedToExecuteStoredProcedure("mftSearchDelete", ex).ToDataLayerException();
            }
        }

        /// <summary>Finds a single entity in the database.</summary>
        /// <returns>The <see cref="Search"/> for the <paramref name="id"/>, or <c>null</c> if not found.</returns>
        internal static Search GetById(Int64 id, DataAccessProvider daProvider)
        {
            try
            {
                StoredProcedure sqlSelect = daProvider.PrepareStoredProcedure("mftSearchSelectById");

                sqlSelect.AddParam("searchId", DbType.Int64, id);

                // The single row is turned into a Search through FillerFromRecord<Search>; the
                // summary states null when no row matches.
                return sqlSelect.ExecuteReaderToOne<Search, FillerFromRecord<Search>>();
            }
            catch (DataAccessException ex)
            {
                throw MftContext.ForDataLayer.FailedToExecuteStoredProcedure("mftSearchSelectById", ex).ToDataLayerException();
            }
        }

        /// <summary>Finds multiple objects containing the given State value.</summary>
        /// <param name="State">Value of the State in the column "State" to look for.</param>
        /// <returns>A <see cref="List{T}" /> of entities that contain given  State. Empty list if none have been found.</returns>
        internal static List<Search> GetByState(String State, DataAccessProvider daProvider)
        {
            try
            {
                StoredProcedure sqlSelectByState = daProvider.PrepareStoredProcedure("mftSearchSelectByState");

                // The state text is passed through as given, without trimming or other changes.
                sqlSelectByState.AddParam("state", DbType.String, State);

                // Each returned row becomes one Search.
                return sqlSelectByState.ExecuteReaderTo<Search, FillerFromRecord<Search>>();
            }
            catch (DataAccessException ex)
            {
                throw MftContext.ForDataLayer.FailedToExecuteStoredProcedure("mftSearchSelectByState", ex).ToDataLayerException();
            }
        }

        internal static List<Search> GetAll(DataAccessProvider daProvider)
        {
            try
            {
                StoredProcedure sqlSelect = daProvider.PrepareStoredProcedure("mftSearchSelectAll");

                // Takes no parameters and maps every returned row.
                return sqlSelect.ExecuteReaderTo<Search, FillerFromRecord<Search>>();
            }
            catch (DataAccessException ex)
            {
                throw MftContext.ForDataLayer.FailedToExecuteStoredProcedure("mftSearchSelectAll", ex).ToDataLayerException();
            }
        }
        #endregion Static methods

        #region Data layer methods

        void RecordFillable.FillFromRecord(IDataRecord dataRecord)
        {
            // At least eight columns are required; any columns after the eighth are ignored.
            if (dataRecord.FieldCount < 8)
                throw MftContext.ForDataLayer.UnexpectedColumnCountFromStoredProcedure("Search", "8", dataRecord.FieldCount.ToString()).ToDataLayerException();

            // Names are compared by exact, case-sensitive string equality at fixed positions, so a
            // renamed or reordered column fails even when the count is right.
            if (dataRecord.GetName(0) != "searchId" || dataRecord.GetName(1) != "filesTransferId" || dataRecord.GetName(2) != "subject" || dataRecord.GetName(3) != "body" || dataRecord.GetName(4) != "sender" || dataRecord.GetName(5) != "recipient" || dataRecord.GetName(6) != "filename" || dataRecord.GetName(7) != "state")
                throw MftContext.ForDataLayer.UnexpectedColumnNameFromStoredProcedure("Search").ToDataLayerException();

            // DBNull becomes 0 for the numeric columns and null for the string columns; a null
            // searchId therefore reads as Id 0.
            this.Id = dataRecord[0] != DBNull.Value ? dataRecord.GetInt64(0) : 0;
            this.FilesTransferId = dataRecord[1] != DBNull.Value ? dataRecord.GetInt64(1) : 0;
            this.Subject = dataRecord[2] != DBNull.Value ? dataRecord.GetString(2) : default(String);
            this.Body = dataRecord[3] != DBNull.Value ? dataRecord.GetString(3) : default(String);
            this.Sender = dataRecord[4] != DBNull.Value ? dataRecord.GetString(4) : default(String);
            this.Recipient = dataRecord[5] != DBNull.Value ? dataRecord.GetString(5) : default(String);
            this.Filename = dataRecord[6] != DBNull.Value ? dataRecord.GetString(6) : default(String);
            this.State = dataRecord[7] != DBNull.Value ? dataRecord.GetString(7) : default(String);
        }

        /// <summary>
        /// Returns Id for the IdAble interface.
        /// </summary>
        public Int64 GetId()
        {
            return Id;
        }

        #endregion Data layer methods

        /// <summary>
        /// The member names become part of stored procedure names in SmartAction, so renaming one
        /// changes which procedure is called.
        /// </summary>
        internal enum Action
        {
            Insert,
            Update,
            Delete
        }

        internal static void SmartAction(Int64 filesTransferId, Search.Action action, DataAccessProvider daProvider)
        {
            try
            {
                // The enum name is concatenated into the name, e.g. Action.Delete gives
                // "mftSearchDeleteTrigger".
                StoredProcedure sqlInsert = daProvider.PrepareStoredProcedure("mftSearch" + action + "Trigger");

                sqlInsert.AddParam("filesTransferId", DbType.Int64, filesTransferId);

                // The affected-row count is ignored here, unlike Update and Delete, so zero or
                // many rows are both accepted.
                sqlInsert.ExecuteNonQuery();
            }
            catch (DataAccessException ex)
            {
                throw MftContext.ForDataLayer.FailedToExecuteStoredProcedure("mftSearch" + action + "Trigger", ex).ToDataLayerException();
            }
        }
        /// <summary>
        /// These three wrappers fix the action and forward the files transfer id and provider
        /// unchanged.
        /// </summary>
        internal static void SmartInsert(Int64 filesTransferId, DataAccessProvider daProvider)
        {
            SmartAction(filesTransferId, Search.Action.Insert, daProvider);
        }
        internal static void SmartUpdate(Int64 filesTransferId, DataAccessProvider daProvider)
        {
            SmartAction(filesTransferId, Search.Action.Update, daProvider);
        }
        internal static void SmartDelete(Int64 filesTransferId, DataAccessProvider daProvider)
        {
            SmartAction(filesTransferId, Search.Action.Delete, daProvider);
        }

    }
}
