using System;
using System.Collections.Generic;
using System.Data;
using ObdeRen.DataAccess;
using ObdeRen.LoggingAndExceptions;
using PRILEVEX.Conditions;
using PRILEVEX.DataLayer.Schema.Types;
using PRILEVEX.DataLayer.Providers;
using PRILEVEX.Logging;

namespace PRILEVEX.DataLayer.Schema
{
    /// <summary>
    /// Record for a file still waiting to be deleted, tracking failed attempts and the storage it
    /// lives on. Unlike License, its writes have no side effects beyond its own row.
    /// </summary>
    public class PendingFileDeletion : DataAccessAware, RecordFillable, IdAble
    {
        #region Database Attributes.
        public int Id { get; protected set; }
        public string FileGuid { get; set; }
        public PendingFileDeletion SetFileGuid( string fileGuid )
        {
            FileGuid = fileGuid;
            return this;
        }
        public int FailedDeleteAttempts { get; set; }
        public PendingFileDeletion SetFailedDeleteAttempts( int failedDeleteAttempts )
        {
            FailedDeleteAttempts = failedDeleteAttempts;
            return this;
        }
        public FileDeleteFailedReason LastFailedAttemptReason { get; set; }
        public PendingFileDeletion SetLastFailedAttemptReason( FileDeleteFailedReason lastFailedAttemptReason )
        {
            LastFailedAttemptReason = lastFailedAttemptReason;
            return this;
        }
        public int StorageId { get; set; }
        public PendingFileDeletion SetStorageId( int storageId )
        {
            StorageId = storageId;
            return this;
        }
        /// <summary>
        /// This property is not cached: every read queries the database for the storage, and needs
        /// a data provider to be set.
        /// </summary>
        public Storage Storage { get
        {
            return new StorageProvider(underlyingDataAccessProvider).GetById(StorageId);
        } }
        public DateTime LastAttemptDate { get; set; }
        public PendingFileDeletion SetLastAttemptDate( DateTime lastAttemptDate )
        {
            LastAttemptDate = lastAttemptDate;
            return this;
        }
        #endregion
        /// <summary>Default constructor.</summary>
        public PendingFileDeletion() : base( null ) { }
        /// <summary>Constructor which sets the DataAccessProvider.</summary>
        public PendingFileDeletion( DataAccessProvider dataProvider ) : base( dataProvider ) { }
        /// <summary>Constructor which initializes all the variables and <see cref="DataAccessProvider"/>.</summary>
        internal PendingFileDeletion( int id, string fileGuid, int failedDeleteAttempts, FileDeleteFailedReason lastFailedAttemptReason, int storageId, DateTime lastAttemptDate, DataAccessProvider dataProvider ) : base( dataProvider )
        {
            Id = id;
            FileGuid = fileGuid;
            FailedDeleteAttempts = failedDeleteAttempts;
            LastFailedAttemptReason = lastFailedAttemptReason;
            StorageId = storageId;
            LastAttemptDate = lastAttemptDate;
        }
        #region Operative Methods
        /// <summary>Inserts this PendingFileDeletion object into the database.</summary>
        /// <param name="keepOldId">If true, then the Id property is not modified by retreiving an identity value from the database.</param>
        /// <returns>The newly assigned identity (Id) of this object.</returns>
        public int Insert( bool keepOldId = false )
        {
            try
            {
                StoredProcedure command = underlyingDataAccessProvider.PrepareStoredProcedure( "mftPendingFileDeletionInsert" );
                command.AddParam( "fileGuid", DbType.String, FileGuid );
                command.AddParam( "failedDeleteAttempts", DbType.Int32, FailedDeleteAttempts );
                // The enum is passed as a DbType.Int32 parameter and read back with GetInt32, so
                // the enum's numeric values must stay stable in storage.
                command.AddParam( "lastFailedAttemptReason", DbType.Int32, LastFailedAttemptReason );
                command.AddParam( "storageId", DbType.Int32, StorageId );
                command.AddParam( "lastAttemptDate", DbType.DateTime, LastAttemptDate );
                int id = command.ExecuteScalarToInt();
                // When keepOldId is true the new identity is only returned and is not stored on
                // this object.
                if (!keepOldId) Id = id;
                return id;
            }
            catch (DataAccessException ex) { throw MftContext.ForDataLayer.FailedToExecuteStoredProcedure( "mftPendingFileDeletionInsert", ex ).ToDataLayerException(); }
        }
        /// <summary>Update the database with the state of this PendingFileDeletion object.</summary>
        public virtual void Update()
        {
            try
            {
                StoredProcedure command = underlyingDataAccessProvider.PrepareStoredProcedure( "mftPendingFileDeletionUpdate" );
                // The id parameter is named pendingFileDeletionId, unlike the plain "id" that
                // License uses; the stored procedures expect this name.
                command.AddParam( "pendingFileDeletionId", DbType.Int32, Id );
                command.AddParam( "fileGuid", DbType.String, FileGuid );
                command.AddParam( "failedDeleteAttempts", DbType.Int32, FailedDeleteAttempts );
                command.AddParam( "lastFailedAttemptReason", DbType.Int32, LastFailedAttemptReason );
                command.AddParam( "storageId", DbType.Int32, StorageId );
                command.AddParam( "lastAttemptDate", DbType.DateTime, LastAttemptDate );
                int rowsAffected = command.ExecuteNonQuery();
                // Exactly one row must change; zero means the Id no longer exists and throws a
                // data layer exception.
                if (rowsAffected != 1)
                    throw MftContext.ForDataLayer.WrongNumberOfRowsAffectedByStoredProcedure( "mftPendingFileDeletionUpdate", rowsAffected ).ToDataLayerException();
            }
            catch (DataAccessException ex) { throw MftContext.ForDataLayer.FailedToExecuteStoredProcedure( "mftPendingFileDeletionUpdate", ex ).ToDataLayerException(); }
        }
        /// <summary>Retrieve the state of this PendingFileDeletion object from the database again. This object must already exist in the database.</summary>
        /// <returns>The same PendingFileDeletion object (this one) whose properties were just updated with the state of the database.</returns>
        public virtual PendingFileDeletion Reload()
        {
            // Fails if the row was deleted in the meantime, since GetById may return null.
            PendingFileDeletion reloaded = PendingFileDeletion.GetById( Id, underlyingDataAccessProvider );
            FileGuid = reloaded.FileGuid;
            FailedDeleteAttempts = reloaded.FailedDeleteAttempts;
            LastFailedAttemptReason = reloaded.LastFailedAttemptReason;
            StorageId = reloaded.StorageId;
            LastAttemptDate = reloaded.LastAttemptDate;
            return this;
        }
        /// <summary>Deletes this PendingFileDeletion object from the database. This PendingFileDeletion object must have already been in the database.</summary>
        public void Delete()
        {
            PendingFileDeletion.Delete( Id, underlyingDataAccessProvider );
        }
        #endregion
        #region Database stored procedure calls
        /// <summary>Deletes the PendingFileDeletion object with a given identity (id).</summary>
        /// <param name="id">The identification of the object to delete from the database.</param>
        /// <param name="daProvider">The DataAccessProvider which connects to the database.</param>
        static internal void Delete( int id, DataAccessProvider daProvider ) 
        {
            try
            {
                StoredProcedure command = daProvider.PrepareStoredProcedure( "mftPendingFileDeletionDelete" );
                command.AddParam( "pendingFileDeletionId", DbType.Int32, id );
                int rowsAffected = command.ExecuteNonQuery();
                if (rowsAffected != 1)
                    throw MftContext.ForDataLayer.WrongNumberOfRowsAffectedByStoredProcedure( "mftPendingFileDeletionDelete", rowsAffected ).ToDataLayerException();
            }
            catch (DataAccessException ex) { throw MftContext.ForDataLayer.FailedToExecuteStoredProcedure( "mftPendingFileDeletionDelete", ex ).ToDataLayerException(); }
        }
        /// <summary>Selects the PendingFileDeletion object with a given identity (id).</summary>
        /// <param name="id">The identification of the PendingFileDeletion object to return.</param>
        /// <param name="daProvider">The DataAccessProvider which connects to the database.</param>
        /// <returns>The PendingFileDeletion object (or null) of a particular identification.</returns>
        static internal PendingFileDeletion GetById( int id, DataAccessProvider daProvider ) 
        {
            try
            {
                StoredProcedure command = daProvider.PrepareStoredProcedure( "mftPendingFileDeletionSelectById" );
                command.AddParam( "pendingFileDeletionId", DbType.Int32, id );
                return command.ExecuteReaderToOne< PendingFileDeletion, FillerFromRecord <PendingFileDeletion>>();
            }
            catch (DataAccessException ex) { throw MftContext.ForDataLayer.FailedToExecuteStoredProcedure( "mftPendingFileDeletionSelectById", ex ).ToDataLayerException(); }
        }
        /// <summary>Selects all PendingFileDeletion objects.</summary>
        /// <param name="daProvider">The DataAccessProvider which connects to the database.</param>
        /// <returns>A list of PendingFileDeletion objects.</returns>
        static internal List< PendingFileDeletion > GetAll( DataAccessProvider daProvider ) 
        {
            try
            {
                StoredProcedure command = daProvider.PrepareStoredProcedure( "mftPendingFileDeletionSelectAll" );
                return command.ExecuteReaderTo< PendingFileDeletion, FillerFromRecord <PendingFileDeletion>>();
            }
            catch (DataAccessException ex) { throw MftContext.ForDataLayer.FailedToExecuteStoredProcedure( "mftPendingFileDeletionSelectAll", ex ).ToDataLayerException(); }
        }
        #endregion
        #region RecordFillable
        /// <summary>Fills this PendingFileDeletion object from the IDataRecord. The fields in IDataRecord must match up in position and DbType to this object's properties.</summary>
        void RecordFillable.FillFromRecord( IDataRecord dataRecord )
        {
            // Columns are read by position after their names are checked, so any reordering in the
            // stored procedure makes this throw rather than load wrong values.
            if (dataRecord.FieldCount < 6) throw MftContext.ForDataLayer.UnexpectedColumnCountFromStoredProcedure( "PendingFileDeletion", "6", dataRecord.FieldCount.ToString() ).ToDataLayerException();
            if ((dataRecord.GetName( 0 ) != "pendingFileDeletionId") ||
                (dataRecord.GetName( 1 ) != "fileGuid") ||
                (dataRecord.GetName( 2 ) != "failedDeleteAttempts") ||
                (dataRecord.GetName( 3 ) != "lastFailedAttemptReason") ||
                (dataRecord.GetName( 4 ) != "storageId") ||
                (dataRecord.GetName( 5 ) != "lastAttemptDate") )
                throw MftContext.ForDataLayer.UnexpectedColumnNameFromStoredProcedure( "PendingFileDeletion" ).ToDataLayerException();
            // NULL columns become 0, null or 1980-01-01. A NULL lastAttemptDate therefore reads as
            // a very old attempt, not as "never attempted".
            Id = dataRecord[ 0 ] != DBNull.Value ? dataRecord.GetInt32( 0 ) : (int)0;
            FileGuid = dataRecord[ 1 ] != DBNull.Value ? dataRecord.GetString( 1 ) : null;
            FailedDeleteAttempts = dataRecord[ 2 ] != DBNull.Value ? dataRecord.GetInt32( 2 ) : (int)0;
            LastFailedAttemptReason = dataRecord[ 3 ] != DBNull.Value ? (FileDeleteFailedReason)dataRecord.GetInt32( 3 ) : (FileDeleteFailedReason)0;
            StorageId = dataRecord[ 4 ] != DBNull.Value ? dataRecord.GetInt32( 4 ) : (int)0;
            LastAttemptDate = dataRecord[ 5 ] != DBNull.Value ? dataRecord.GetDateTime( 5 ) : new DateTime( 1980, 1, 1 );
        }
        public long GetId()
        {
            return Id;
        }
        #endregion
    }
}
