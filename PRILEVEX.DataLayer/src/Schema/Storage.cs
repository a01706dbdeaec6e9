/*
 * Maps a storage row to an object and runs the mftStorage stored procedures to insert, update,
 * reload, delete and select it. The connectionString column holds a serialized name/value
 * collection made of an access mode and authentication user, password and domain. The protected
 * connection field holds that collection in parsed form. The typed access properties write to the
 * collection and then reserialize it into ConnectionString. LoadFromConnectionString reads the
 * text back into the collection, and the constructor that takes an access mode, Reload and
 * FillFromRecord each call it, so the two forms match after a read from the database. The Agent
 * property looks up the related agent by AgentId on each access.
 */
using System;
using System.Collections.Generic;
using System.Data;
using ObdeRen.DataAccess;
using ObdeRen.LoggingAndExceptions;
using PRILEVEX.DataLayer.Providers;
using PRILEVEX.DataLayer.Schema.Types;
using PRILEVEX.Logging;
using ObdeRen.Util;

namespace PRILEVEX.DataLayer.Schema
{
    /// <summary>
    /// An entity with an Int32 key whose connection settings are kept both as raw text and as
    /// parsed values.
    /// </summary>
    public class Storage : DataAccessAware, RecordFillable, IdAble
    {
        #region Properties

        /// <summary>
        /// Stored as Int32; GetId widens it to Int64 for the IdAble interface.
        /// </summary>
        public Int32 Id { get; protected set; }

        public String Name { get; set; }

        /// <summary>
        /// Each Set method assigns one property and returns the same instance so that calls can
        /// chain.
        /// </summary>
        public Storage SetName(String name)
        {
            this.Name = name;
            return this;
        }

        public String BasePath { get; set; }

        public Storage SetBasePath(String basePath)
        {
            this.BasePath = basePath;
            return this;
        }

        public String Description { get; set; }

        public Storage SetDescription(String description)
        {
            this.Description = description;
            return this;
        }

        public Int32 SavePriority { get; set; }

        public Storage SetSavePriority(Int32 savePriority)
        {
            this.SavePriority = savePriority;
            return this;
        }

        public Int32 AgentId { get; set; }

        public Storage SetAgentId(Int32 agentId)
        {
            this.AgentId = agentId;
            return this;
        }

        /// <summary>
        /// Each read builds a new AgentProvider on this instance's provider and queries by AgentId,
        /// so every access goes to the database and nothing is cached.
        /// </summary>
        public Agent Agent
        {
            get
            {
                AgentProvider agentProvider = new AgentProvider(this.underlyingDataAccessProvider);
                return (agentProvider.GetById(this.AgentId));
            }
        }

        /// <summary>
        /// Setting this directly does not re-parse the text; AccessMode and the Authentication
        /// properties keep their old values until LoadFromConnectionString runs.
        /// </summary>
        public String ConnectionString { get; set; }

        public Storage SetConnectionString(String connectionString)
        {
            this.ConnectionString = connectionString;
            return this;
        }

        #endregion Properties
 
        #region Constructors & data access wrappers

        public Storage()
            : base(null)
        {
        }

        public Storage(DataAccessProvider dataProvider)
            : base(dataProvider)
        {
        }

        /// <summary>
        /// Stores ConnectionString but does not parse it, so the typed access properties read an
        /// empty collection until Reload or a fill.
        /// </summary>
        internal Storage(Int32 id, String name, String basePath, String description, Int32 savePriority, Int32 agentId, String connectionString, DataAccessProvider dataProvider)
            : base(dataProvider)
        {
            this.Id = id;
            this.Name = name;
            this.BasePath = basePath;
            this.Description = description;
            this.SavePriority = savePriority;
            this.AgentId = agentId;
            this.ConnectionString = connectionString;
        }

        /// <summary>Inserts the current entity to the database, filling the <see cref="GetId()"/> with a value provided by the database, unless <c>keepOldId</c> is <c>true</c> (in this case the value in <see cref="GetId()"/> will be retained, even if this results in duplicated record exception.)</summary>
        /// <param name="keepOldId"><c>True</c> to keep the present value of <see cref="GetId()"/> during insert, <c>false</c> to fill it with the new id provided by the database after insert.</param>
        /// <returns>The id set in the database.</returns>
        public Int32 Insert(Boolean keepOldId = false)
        {
            try
            {
                StoredProcedure sqlInsert = underlyingDataAccessProvider.PrepareStoredProcedure("mftStorageInsert");

                sqlInsert.AddParam("name", DbType.String, this.Name);
                sqlInsert.AddParam("basePath", DbType.String, this.BasePath);
                sqlInsert.AddParam("description", DbType.String, this.Description);
                sqlInsert.AddParam("savePriority", DbType.Int32, this.SavePriority);
                sqlInsert.AddParam("agentId", DbType.Int32, this.AgentId);
                sqlInsert.AddParam("connectionString", DbType.String, this.ConnectionString);

                // The procedure's scalar result is read as an Int32 and taken as the new id.
                Int32 newId = sqlInsert.ExecuteScalarToInt();

                // With keepOldId true, the returned id differs from Id, and Update or Delete keep
                // targeting the old key.
                if (!keepOldId)
                    this.Id = newId;

                return newId;
            }
            catch (DataAccessException ex)
            {
                throw MftContext.ForDataLayer.FailedToExecuteStoredProcedure("mftStorageInsert", ex).ToDataLayerException();
            }
        }

        /// <summary>Updates the column values in the record of the current <see cref="GetId">Id</see>, if the record exists.</summary>
        public virtual void Update()
        {
            try
            {
                StoredProcedure sqlUpdate = underlyingDataAccessProvider.PrepareStoredProcedure("mftStorageUpdate");

                // storageId picks the row; every other column, including the serialized
                // ConnectionString, is overwritten.
                sqlUpdate.AddParam("storageId", DbType.Int32, this.Id);
                sqlUpdate.AddParam("name", DbType.String, this.Name);
                sqlUpdate.AddParam("basePath", DbType.String, this.BasePath);
                sqlUpdate.AddParam("description", DbType.String, this.Description);
                sqlUpdate.AddParam("savePriority", DbType.Int32, this.SavePriority);
                sqlUpdate.AddParam("agentId", DbType.Int32, this.AgentId);
                sqlUpdate.AddParam("connectionString", DbType.String, this.ConnectionString);

                Int32 updated = sqlUpdate.ExecuteNonQuery();

                // Exactly one row must change, so updating a record that does not exist raises a
                // wrong-row-count error.
                if (updated != 1)
                    throw MftContext.ForDataLayer.WrongNumberOfRowsAffectedByStoredProcedure("mftStorageUpdate", updated).ToDataLayerException();
            }
            catch (DataAccessException ex)
            {
                throw MftContext.ForDataLayer.FailedToExecuteStoredProcedure("mftStorageUpdate", ex).ToDataLayerException();
            }
        }

        public virtual Storage Reload()
        {
            // Reads a fresh copy with the same Id through this instance's provider.
            Storage refreshedData = GetById(this.Id, this.underlyingDataAccessProvider);

            // The parsed access settings are reloaded after ConnectionString is assigned.
            this.Name = refreshedData.Name;
            this.BasePath = refreshedData.BasePath;
            this.Description = refreshedData.Description;
            this.SavePriority = refreshedData.SavePriority;
            this.AgentId = refreshedData.AgentId;
            this.ConnectionString = refreshedData.ConnectionString;
            LoadFromConnectionString();

            return this;
        }

        /// <summary>Deletes per the <see cref="GetId">current Id</see>, if that record exists.</summary>
        public void Delete()
        {
            // Deletes by this instance's Id, so the rule that exactly one row is deleted applies.
            Delete(this.Id, this.underlyingDataAccessProvider);
        }

        #endregion Constructors & data access wrappers

        #region Static Methods

        /// <summary>Delete a <see cref="Storage"/> object with a given <paramref name="id"/> in the database.</summary>
        /// <param name="id">The ID value for the object to be deleted.</param>
        /// <param name="daProvider">The data access provider instance uses by this object.</param>
        internal static void Delete(Int32 id, DataAccessProvider daProvider)
        {
            try
            {
                StoredProcedure sqlDelete = daProvider.PrepareStoredProcedure("mftStorageDelete");

                sqlDelete.AddParam("storageId", DbType.Int32, id);

                Int32 deleted = sqlDelete.ExecuteNonQuery();

                // A missing record deletes 0 rows and so raises the wrong-row-count error.
                if (deleted != 1)
                    throw MftContext.ForDataLayer.WrongNumberOfRowsAffectedByStoredProcedure("mftStorageDelete", deleted).ToDataLayerException();
            }
            catch (DataAccessException ex)
            {
                throw MftContext.ForDataLayer.FailedToExecuteStoredProcedure("mftStorageDelete", ex).ToDataLayerException();
            }
        }

        /// <summary>Finds a single entity in the database.</summary>
        /// <returns>The <see cref="Storage"/> for the <paramref name="id"/>, or <c>null</c> if not found.</returns>
        internal static Storage GetById(Int32 id, DataAccessProvider daProvider)
        {
            try
            {
                StoredProcedure sqlSelect = daProvider.PrepareStoredProcedure("mftStorageSelectById");

                sqlSelect.AddParam("storageId", DbType.Int32, id);

                // The single row is turned into a Storage through FillerFromRecord<Storage>, and
                // that fill parses its ConnectionString.
                return sqlSelect.ExecuteReaderToOne<Storage, FillerFromRecord<Storage>>();
            }
            catch (DataAccessException ex)
            {
                throw MftContext.ForDataLayer.FailedToExecuteStoredProcedure("mftStorageSelectById", ex).ToDataLayerException();
            }
        }

        /// <summary>Finds multiple objects containing the given AgentId value.</summary>
        /// <param name="AgentId">Value of the AgentId in the column "AgentId" to look for.</param>
        /// <returns>A <see cref="List{T}" /> of entities that contain given  AgentId. Empty list if none have been found.</returns>
        internal static List<Storage> GetByAgentId(Int32 AgentId, DataAccessProvider daProvider)
        {
            try
            {
                // Each returned row becomes one Storage.
                StoredProcedure sqlSelectByAgentId = daProvider.PrepareStoredProcedure("mftStorageSelectByAgentId");

                sqlSelectByAgentId.AddParam("agentId", DbType.Int32, AgentId);

                return sqlSelectByAgentId.ExecuteReaderTo<Storage, FillerFromRecord<Storage>>();
            }
            catch (DataAccessException)
            {
                // Unlike the other selects, a DataAccessException is swallowed here and an empty
                // list is returned, so callers get the same result for a failed query as for no
                // matching rows.
                return new List<Storage>();
            }
        }

        internal static List<Storage> GetAll(DataAccessProvider daProvider)
        {
            try
            {
                StoredProcedure sqlSelect = daProvider.PrepareStoredProcedure("mftStorageSelectAll");

                return sqlSelect.ExecuteReaderTo<Storage, FillerFromRecord<Storage>>();
            }
            catch (DataAccessException ex)
            {
                throw MftContext.ForDataLayer.FailedToExecuteStoredProcedure("mftStorageSelectAll", ex).ToDataLayerException();
            }
        }
        #endregion Static methods

        #region Data layer methods

        void RecordFillable.FillFromRecord(IDataRecord dataRecord)
        {
            // At least seven columns are required; any further columns are ignored.
            if (dataRecord.FieldCount < 7)
                throw MftContext.ForDataLayer.UnexpectedColumnCountFromStoredProcedure("Storage", "7", dataRecord.FieldCount.ToString()).ToDataLayerException();

            // Exact, case-sensitive names at fixed positions; a reordered or renamed column fails
            // even when the count is right.
            if (dataRecord.GetName(0) != "storageId" || dataRecord.GetName(1) != "name" || dataRecord.GetName(2) != "basePath" || dataRecord.GetName(3) != "description" || dataRecord.GetName(4) != "savePriority" || dataRecord.GetName(5) != "agentId" || dataRecord.GetName(6) != "connectionString")
                throw MftContext.ForDataLayer.UnexpectedColumnNameFromStoredProcedure("Storage").ToDataLayerException();

            // DBNull becomes 0 for numeric columns and null for string columns.
            this.Id = dataRecord[0] != DBNull.Value ? dataRecord.GetInt32(0) : 0;
            this.Name = dataRecord[1] != DBNull.Value ? dataRecord.GetString(1) : default(String);
            this.BasePath = dataRecord[2] != DBNull.Value ? dataRecord.GetString(2) : default(String);
            this.Description = dataRecord[3] != DBNull.Value ? dataRecord.GetString(3) : default(String);
            this.SavePriority = dataRecord[4] != DBNull.Value ? dataRecord.GetInt32(4) : 0;
            this.AgentId = dataRecord[5] != DBNull.Value ? dataRecord.GetInt32(5) : 0;
            this.ConnectionString = dataRecord[6] != DBNull.Value ? dataRecord.GetString(6) : default(String);
            // Parses the ConnectionString just read, so AccessMode and the credentials match the
            // row.
            OnFillComplete();
        }

        public Int64 GetId()
        {
            return Id;
        }

        #endregion Data layer methods

        #region Constructors & data access wrappers

        /// <summary>
        /// Builds ConnectionString from the access mode and credentials, e.g. mode, user, password
        /// and domain become four name/value pairs. Id is 0 until Insert fills it. The connection
        /// collection is loaded from the built ConnectionString at once.
        /// </summary>
        internal Storage(String name, String basePath, String description, Int32 savePriority, Int32 agentId, StorageAccessMode accessMode, String user, String password, String domain, DataAccessProvider dataProvider)
            : this(0, name, basePath, description, savePriority, agentId, new NameValueCollectionString
                (
                    accessModeKey, (Int32)accessMode, 
                    authenticationUserKey, user, 
                    authenticationPasswordKey, password, 
                    authenticationDomainKey, domain
                ).ToString(), 
                dataProvider) 
        {
            // Parses the string the chained constructor just built, so the typed properties work
            // at once; connection already exists here because field initializers run in the
            // constructor that calls base.
            LoadFromConnectionString();
        }

        #endregion Constructors & data access wrappers

        #region Connection from connection string

        /// <summary>
        /// These keys are used both to write and to read the collection; changing one leaves values
        /// already stored under the old key unreadable through the properties.
        /// </summary>
        internal const String accessModeKey = "accessMode";
        internal const String authenticationUserKey = "authenticationUser";
        internal const String authenticationDomainKey = "authenticationDomain";
        internal const String authenticationPasswordKey = "authenticationPassword";

        /// <summary>
        /// The parsed form of ConnectionString. Setters write it outward and
        /// LoadFromConnectionString reads it inward.
        /// </summary>
        protected NameValueCollectionString connection = new NameValueCollectionString();

        public StorageAccessMode AccessMode
        {
            get
            {
                // The mode is stored as an integer and cast back to the enum on each read.
                return (StorageAccessMode)connection.GetInt(accessModeKey);
            }
            set
            {
                // Each setter changes one entry and then reserializes the whole collection into
                // ConnectionString, so a later Update saves the change.
                connection.Set(accessModeKey, (Int32)value);
                UpdateConnectionString();
            }
        }

        public String AuthenticationUser
        {
            get { return connection.GetString(authenticationUserKey); }
            set { connection.Set(authenticationUserKey, value); UpdateConnectionString(); }
        }

        public String AuthenticationDomain
        {
            get { return connection.GetString(authenticationDomainKey); }
            set { connection.Set(authenticationDomainKey, value); UpdateConnectionString(); }
        }

        public String AuthenticationPassword
        {
            get { return connection.GetString(authenticationPasswordKey); }
            set { connection.Set(authenticationPasswordKey, value); UpdateConnectionString();; }
        }
        
        /// <summary>
        /// Replaces ConnectionString with the full serialized collection, not only the changed
        /// entry.
        /// </summary>
        private void UpdateConnectionString()
        {
            this.ConnectionString = this.connection.ToString();
        }

        /// <summary>
        /// Parses the current ConnectionString text into the connection collection.
        /// </summary>
        private void LoadFromConnectionString ()
        {
	        this.connection.LoadFromString(this.ConnectionString);
        }

        /// <summary>
        /// Runs at the end of FillFromRecord so that the parsed collection follows the newly read
        /// text.
        /// </summary>
        private void OnFillComplete()
        {
            LoadFromConnectionString();
        }
        #endregion Connection from connection string
    }
}
