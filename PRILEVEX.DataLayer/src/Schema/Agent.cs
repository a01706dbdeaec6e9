/*
 * Maps one agent row to an object and reads and writes it through stored procedures named
 * mftAgent*. The instance methods Insert, Update, Reload and Delete use
 * underlyingDataAccessProvider, while the static getters take a provider and build Agents from
 * result rows. Version, a name-value collection, is kept in step with the RawVersion column: it is
 * serialized into RawVersion before each insert or update, and parsed back after each fill or
 * reload. After every insert, update or delete, the license config's Used count is recomputed from
 * all agents in the database. The stored-procedure methods rethrow DataAccessException as a data
 * layer exception that names the procedure.
 */
using System;
using System.Collections.Generic;
using System.Data;
using ObdeRen.DataAccess;
using ObdeRen.LoggingAndExceptions;
using System.Linq;
using ObdeRen.Util;
using PRILEVEX.DataLayer.Schema.Configs;
using PRILEVEX.DataLayer.Schema.Types;
using PRILEVEX.Licensing;
using PRILEVEX.Logging;

namespace PRILEVEX.DataLayer.Schema {
	
	/// <summary>
	/// Implements RecordFillable so the generic reader helpers can fill instances from rows, and
	/// IdAble through GetId at the end.
	/// </summary>
	public class Agent : DataAccessAware, RecordFillable, IdAble {

		#region [MANUAL] [code]
		
		

		#region Belongings

		/// <summary>
		/// Queries the database on each call, using this agent's Id and provider. An agent that was
		/// never inserted or loaded has Id 0.
		/// </summary>
		public List<Storage> GetAllStorages() {
			return Storage.GetByAgentId(Id, underlyingDataAccessProvider);
		}
        
        public string TypeToString {
            get { return Type.ToString(); }
        }

		/// <summary>
		/// Runs the same query as GetAllStorages and returns the first row in the order the query
		/// gives. Returns null when the agent has no storages.
		/// </summary>
		public Storage GetFirstStorage() {
			List<Storage> storages = Storage.GetByAgentId(Id, underlyingDataAccessProvider);
			if (storages.Count > 0) {
				return storages[0];
			}
			else {
				return null;
			}
		}

		/// <summary>
		/// Lists only transfers in which this agent is the source.
		/// </summary>
		public List<FilesTransfer> GetAllFilesTransfers() {
			return FilesTransfer.GetBySourceAgentId(Id, underlyingDataAccessProvider);
		}

		#endregion

		/// <summary>
		/// Deletes storages one at a time. If a Delete throws, the loop stops there, and storages
		/// already deleted stay deleted.
		/// </summary>
		public void DeleteAllStorages() {
			GetAllStorages().ForEach(storage => storage.Delete());
		}

		/// <summary>
		/// Does not depend on this agent's data. It combines the VersionGuid of every non-temporary
		/// rule into one string through VersionGuidCombine.
		/// </summary>
		public string GetSettingsVersion() {
			return Rule.GetByIsTemporary(YesNoByte.No, underlyingDataAccessProvider).Select(rule => rule.VersionGuid).VersionGuidCombine();
		}

        #region DataUpdateHandler

        /// <summary>
        /// Runs after each insert, update and delete of an agent, so the license usage count
        /// follows changes to the agent table.
        /// </summary>
        private static void OnAfterAnyWrite(int id, DataAccessProvider daProvider) {
            UpdateLicenseCount(daProvider);
        }

        private static void UpdateLicenseCount(DataAccessProvider daProvider) {
            ConfigGeneric<LicenseConfig> licenseConfig = Config.GetLicenseConfig<AgentLicense>(daProvider);
            // Counts only ExchangeAgent agents whose state IsConnected(). For example, three
            // exchange agents with two connected, plus one connected agent of another type, give
            // Used = 2. The agents are read fresh, so the count includes the write just made.
            licenseConfig.Properties.Used = GetAll(daProvider).Count(agent => agent.Type == AgentType.ExchangeAgent && agent.AgentState.IsConnected());
            licenseConfig.Update();
        }

        #endregion

        #region Version getters and setters

        /// <summary>
        /// Changes only the in-memory Version and returns this for chaining. RawVersion changes
        /// only at the next Insert or Update.
        /// </summary>
        public Agent SetVersionAttribute(VersionField key, object value) {
            Version.Set(key, value);
            return this;
        }

        /// <summary>
        /// Must run before the rawVersion parameter is added, so that the parameter carries the
        /// current Version.
        /// </summary>
        private void OnBeforeInsert() {
            UpdateVersionString();
        }

        private void OnBeforeUpdate() {
            UpdateVersionString();
        }
        /// <summary>
        /// Serialize the Version name-value list into the RawVersion DB column value.
        /// </summary>
        private void UpdateVersionString() {
            RawVersion = Version.ToString();
        }

        /// <summary>
        /// Call this method each time RawVersion DB column is reloaded into this entity.
        /// </summary>
        private void LoadFromVersionString() {
            Version.LoadFromString(RawVersion);
        }

        /// <summary>
        /// Called as the last step of FillFromRecord.
        /// </summary>
        private void OnFillComplete() {
            LoadFromVersionString();
        }

        #endregion
        
		#endregion

		/// <summary>
		/// Set by the internal constructor, by FillFromRecord and by Insert unless keepOldId is
		/// true.
		/// </summary>
		public int Id { get; protected set; }
		public string Guid { get; set; }
		/// <summary>
		/// Each SetX method assigns the property and returns this, so calls can be chained before
		/// Insert or Update.
		/// </summary>
		public Agent SetGuid(string guid) { Guid = guid; return this; }
		public string Address { get; set; }
		public Agent SetAddress(string address) { Address = address; return this; }
		public DateTime LastSuccessfulSyncTime { get; set; }
		public Agent SetLastSuccessfulSyncTime(DateTime lastSuccessfulSyncTime) { LastSuccessfulSyncTime = lastSuccessfulSyncTime; return this; }
		public AgentType Type { get; set; }
		public Agent SetType(AgentType type) { Type = type; return this; }
		public AgentState AgentState { get; set; }
		public Agent SetAgentState(AgentState agentState) { AgentState = agentState; return this; }
		public string Name { get; set; }
		public Agent SetName(string name) { Name = name; return this; }
		public CommunicationState CommunicationState { get; set; }
		public Agent SetCommunicationState(CommunicationState communicationState) { CommunicationState = communicationState; return this; }
		public string RawVersion { get; set; }
		public Agent SetRawVersion(string rawVersion) { RawVersion = rawVersion; return this; }

		/// <summary>
		/// Parsed form of RawVersion. Assigning RawVersion directly does not change this collection
		/// until a fill or Reload.
		/// </summary>
		public NameValueCollectionString<VersionField> Version = new NameValueCollectionString<VersionField>();

		#region Constructors
		
		/// <summary>
		/// Builds an agent with no data access provider.
		/// </summary>
		public Agent() : base(null) { }

		public Agent(DataAccessProvider dataProvider) : base(dataProvider) { }

		/// <summary>
		/// Does not parse rawVersion, so Version stays empty until LoadFromVersionString runs for
		/// this instance.
		/// </summary>
		internal Agent(int id, string guid, string address, DateTime lastSuccessfulSyncTime, AgentType type, AgentState agentState, string name, CommunicationState communicationState, string rawVersion, DataAccessProvider dataProvider)
			: base(dataProvider)
		{
			Id = id;
			Guid = guid;
			Address = address;
			LastSuccessfulSyncTime = lastSuccessfulSyncTime;
			Type = type;
			AgentState = agentState;
			Name = name;
			CommunicationState = communicationState;
			RawVersion = rawVersion;
		}
		
		#endregion

		/// <summary>
		/// Insert entity into database
		/// </summary>
		/// <param name="keepOldId">If true, won't set database-generated Id as current Id. Please keep false except only very special cases.</param>
		/// <returns>Database-generated Id</returns>
		public int Insert(bool keepOldId = false) {
			try {
				StoredProcedure stProc = underlyingDataAccessProvider.PrepareStoredProcedure("mftAgentInsert");
                // Comes before the parameters are added, so RawVersion at the rawVersion parameter
                // already holds the serialized Version.
                OnBeforeInsert();
				stProc.AddParam("guid", DbType.String, Guid);
				stProc.AddParam("address", DbType.String, Address);
				stProc.AddParam("lastSuccessfulSyncTime", DbType.DateTime, LastSuccessfulSyncTime);
				stProc.AddParam("type", DbType.Int32, Type);
				stProc.AddParam("agentState", DbType.Byte, AgentState);
				stProc.AddParam("name", DbType.String, Name);
				stProc.AddParam("communicationState", DbType.Byte, CommunicationState);
                stProc.AddParam("rawVersion", DbType.String, RawVersion);
				// The procedure's scalar result is taken as the new database Id.
				int newId = stProc.ExecuteScalarToInt();
                // The license count is recomputed before Id is assigned, using newId.
                OnAfterAnyWrite(newId, underlyingDataAccessProvider);
				// With keepOldId true, an agent with Id 5 that the database stores as 12 keeps Id
				// 5, and Insert returns 12.
				if ( ! keepOldId ) { Id = newId; }
				return newId;
			}
			catch (DataAccessException ex) {
				throw MftContext.ForDataLayer.FailedToExecuteStoredProcedure("mftAgentInsert", ex).ToDataLayerException();
			}
		}

		/// <summary>
		/// Update entity in database based on its Id
		/// </summary>
		public virtual void Update() {
			try {
				StoredProcedure stProc = underlyingDataAccessProvider.PrepareStoredProcedure("mftAgentUpdate");
                // Serializes Version into RawVersion before the parameters are read, as Insert
                // does.
                OnBeforeUpdate();
				stProc.AddParam("agentId", DbType.Int32, Id);
				stProc.AddParam("guid", DbType.String, Guid);
				stProc.AddParam("address", DbType.String, Address);
				stProc.AddParam("lastSuccessfulSyncTime", DbType.DateTime, LastSuccessfulSyncTime);
				stProc.AddParam("type", DbType.Int32, Type);
				stProc.AddParam("agentState", DbType.Byte, AgentState);
				stProc.AddParam("name", DbType.String, Name);
				stProc.AddParam("communicationState", DbType.Byte, CommunicationState);

                stProc.AddParam("rawVersion", DbType.String, RawVersion);
                int rowsAffected = stProc.ExecuteNonQuery();
                // Runs before the rowsAffected check, so the license count is recomputed even when
                // the update affected zero rows and then throws.
                OnAfterAnyWrite(Id, underlyingDataAccessProvider);
				if (rowsAffected != 1) {
					throw MftContext.ForDataLayer.WrongNumberOfRowsAffectedByStoredProcedure("mftAgentUpdate", rowsAffected).ToDataLayerException();
				}
			}
			catch (DataAccessException ex) {
				throw MftContext.ForDataLayer.FailedToExecuteStoredProcedure("mftAgentUpdate", ex).ToDataLayerException();
			}
		}

		/// <summary>
		/// Reload entity from its Id. Changes values in this entity.
		/// </summary>
		/// <returns>Reloaded entity (itself, so it is easier to code)</returns>
		public virtual Agent Reload() {
			// Copies every column except Id from a freshly loaded agent. Version is rebuilt from
			// the copied RawVersion at the end, because assigning RawVersion alone leaves Version
			// unchanged.
			Agent reloaded = GetById(Id, underlyingDataAccessProvider);
			Guid = reloaded.Guid;
			Address = reloaded.Address;
			LastSuccessfulSyncTime = reloaded.LastSuccessfulSyncTime;
			Type = reloaded.Type;
			AgentState = reloaded.AgentState;
			Name = reloaded.Name;
			CommunicationState = reloaded.CommunicationState;
			RawVersion = reloaded.RawVersion;
			LoadFromVersionString();
			return this;
		}

		/// <summary>
		/// Delete entity from database based on its Id
		/// </summary>
		public void Delete() {
			// Only the row is deleted. This object keeps its field values.
			Delete(Id, underlyingDataAccessProvider);
		}

		/// <summary>
		/// Deletes by id without loading the row first. The license count is recomputed before the
		/// row count is checked.
		/// </summary>
		internal static void Delete(int id, DataAccessProvider daProvider) {
			try {
				StoredProcedure stProc = daProvider.PrepareStoredProcedure("mftAgentDelete");
				stProc.AddParam("agentId", DbType.Int32, id);
				int rowsAffected = stProc.ExecuteNonQuery();
                OnAfterAnyWrite(id, daProvider);
				if (rowsAffected != 1) {
					throw MftContext.ForDataLayer.WrongNumberOfRowsAffectedByStoredProcedure("mftAgentDelete", rowsAffected).ToDataLayerException();
				}
			}
			catch (DataAccessException ex) {
				throw MftContext.ForDataLayer.FailedToExecuteStoredProcedure("mftAgentDelete", ex).ToDataLayerException();
			}
		}

		internal static Agent GetById(int id, DataAccessProvider daProvider) {
			try {
				StoredProcedure stProc = daProvider.PrepareStoredProcedure("mftAgentSelectById");
				stProc.AddParam("agentId", DbType.Int32, id);
				// Rows are filled through FillerFromRecord<Agent>, which matches the
				// RecordFillable.FillFromRecord implementation below.
				Agent entity = stProc.ExecuteReaderToOne<Agent, FillerFromRecord<Agent>>();
				return entity;
			}
			catch (DataAccessException ex) {
				throw MftContext.ForDataLayer.FailedToExecuteStoredProcedure("mftAgentSelectById", ex).ToDataLayerException();
			}
		}

		internal static List<Agent> GetByType(AgentType Type, DataAccessProvider daProvider) {
			try {
				StoredProcedure stProc = daProvider.PrepareStoredProcedure("mftAgentSelectByType");
				stProc.AddParam("type", DbType.Int32, Type);
				List<Agent> entities = stProc.ExecuteReaderTo<Agent, FillerFromRecord<Agent>>();
				return entities;
			}
			catch (DataAccessException ex) {
				throw MftContext.ForDataLayer.FailedToExecuteStoredProcedure("mftAgentSelectByType", ex).ToDataLayerException();
			}
		}

		/// <summary>
		/// Returns a list, so more than one agent may share the same type and guid.
		/// </summary>
		internal static List<Agent> GetByTypeAndGuid(AgentType Type, string Guid, DataAccessProvider daProvider) {
			try {
				StoredProcedure stProc = daProvider.PrepareStoredProcedure("mftAgentSelectByTypeAndGuid");
				stProc.AddParam("type", DbType.Int32, Type);
				stProc.AddParam("guid", DbType.String, Guid);
				List<Agent> entities = stProc.ExecuteReaderTo<Agent, FillerFromRecord<Agent>>();
				return entities;
			}
			catch (DataAccessException ex) {
				throw MftContext.ForDataLayer.FailedToExecuteStoredProcedure("mftAgentSelectByTypeAndGuid", ex).ToDataLayerException();
			}
		}

		internal static List<Agent> GetByGuid(string Guid, DataAccessProvider daProvider) {
			try {
				StoredProcedure stProc = daProvider.PrepareStoredProcedure("mftAgentSelectByGuid");
				stProc.AddParam("guid", DbType.String, Guid);
				List<Agent> entities = stProc.ExecuteReaderTo<Agent, FillerFromRecord<Agent>>();
				return entities;
			}
			catch (DataAccessException ex) {
				throw MftContext.ForDataLayer.FailedToExecuteStoredProcedure("mftAgentSelectByGuid", ex).ToDataLayerException();
			}
		}

		/// <summary>
		/// The license update reads this list after every write, so every write lists all agents.
		/// </summary>
		internal static List<Agent> GetAll(DataAccessProvider daProvider) {
			try {
				StoredProcedure stProc = daProvider.PrepareStoredProcedure("mftAgentSelectAll");
				List<Agent> entities = stProc.ExecuteReaderTo<Agent, FillerFromRecord<Agent>>();
				return entities;
			}
			catch (DataAccessException ex) {
				throw MftContext.ForDataLayer.FailedToExecuteStoredProcedure("mftAgentSelectAll", ex).ToDataLayerException();
			}
		}

		void RecordFillable.FillFromRecord(IDataRecord dataRecord) {
			// Requires at least nine columns. Any columns after the ninth are ignored.
			if (dataRecord.FieldCount < 9) {
				throw MftContext.ForDataLayer.UnexpectedColumnCountFromStoredProcedure("Agent", "9", dataRecord.FieldCount.ToString()).ToDataLayerException();
			}
			// Checks names by position with exact, case-sensitive comparison. A result set that
			// has all nine names in another order is rejected.
			if (dataRecord.GetName(0) != "agentId" || dataRecord.GetName(1) != "guid" || dataRecord.GetName(2) != "address" || dataRecord.GetName(3) != "lastSuccessfulSyncTime" || dataRecord.GetName(4) != "type" || dataRecord.GetName(5) != "agentState" || dataRecord.GetName(6) != "name" || dataRecord.GetName(7) != "communicationState" || dataRecord.GetName(8) != "rawVersion") {
				throw MftContext.ForDataLayer.UnexpectedColumnNameFromStoredProcedure("Agent").ToDataLayerException();
			}
			// NULL columns become defaults: Id 0, null strings, 1980-01-01 for the sync time, and
			// enums cast from 0.
			this.Id = dataRecord[0] != DBNull.Value ? dataRecord.GetInt32(0) : 0;
			this.Guid = dataRecord[1] != DBNull.Value ? dataRecord.GetString(1) : null;
			this.Address = dataRecord[2] != DBNull.Value ? dataRecord.GetString(2) : null;
			this.LastSuccessfulSyncTime = dataRecord[3] != DBNull.Value ? dataRecord.GetDateTime(3) : new DateTime(1980, 1, 1);
			this.Type = (AgentType)(dataRecord[4] != DBNull.Value ? dataRecord.GetInt32(4) : 0);
			this.AgentState = (AgentState)(dataRecord[5] != DBNull.Value ? dataRecord.GetByte(5) : 0);
			this.Name = dataRecord[6] != DBNull.Value ? dataRecord.GetString(6) : null;
			this.CommunicationState = (CommunicationState)(dataRecord[7] != DBNull.Value ? dataRecord.GetByte(7) : 0);
			this.RawVersion = dataRecord[8] != DBNull.Value ? dataRecord.GetString(8) : null;
            // Version is rebuilt from RawVersion only after every column is set. Reload copies
            // RawVersion and then rebuilds Version from it as well.
            this.OnFillComplete();
		}

		/// <summary>
		/// Widens the int Id to long for IdAble.
		/// </summary>
		public long GetId() { return Id; }
    }
}
