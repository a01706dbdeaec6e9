using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Microsoft.Isam.Esent.Interop;
using PRILEVEX.Agent;
using PRILEVEX.AgentCommunication.WCF;
using PRILEVEX.AgentStorage;

namespace PRILEVEX.AgentCommunication.Schema {
	/// <summary>
	/// Keeps each schema class in its own ESENT table of (guid, fk, value) rows, indexed on guid and on fk; the table
	/// is created on first use. The overloads without a session take one from the agent's DataSessionProvider.
	/// </summary>
	public class DataAccess : IDataAccess {
		private static readonly IDictionary<String, JET_coltyp> Columns = new Dictionary<String, JET_coltyp> {{"guid", JET_coltyp.Text}, {"fk", JET_coltyp.Text}, {"value", JET_coltyp.LongBinary}};
		private static readonly IDictionary<String, String[]> Indexes = new Dictionary<String, String[]> {{"GUID", new[] {"guid"}}, {"FK", new[] {"fk"}}};

		private static DataTable Open(IDataSession dataSession, String tableName, DataTableCacheEnum cacheMode = DataTableCacheEnum.None) {
			DataTable.CreateTable(dataSession, tableName, Columns, Indexes);
			return new DataTable(dataSession, tableName, cacheMode);
		}

		public byte[] GetByGuid(IDataSession dataSession, String tableName, String guid) {
			using(var table = Open(dataSession, tableName)) {
				var row = table.GetById("GUID", guid);
				return row == null ? null : (byte[])row["value"];
			}
		}

		public List<byte[]> GetByFk(IDataSession dataSession, String tableName, String fk) {
			using(var table = Open(dataSession, tableName)) {
				return table.GetRowsByIndex("FK", fk).Select(row => (byte[])row["value"]).ToList();
			}
		}

		public IDictionary<String, byte[]> GetAll(IDataSession dataSession, String tableName) {
			using(var table = Open(dataSession, tableName)) {
				return table.Rows.ToDictionary(row => (String)row["guid"], row => (byte[])row["value"]);
			}
		}

		public void DeleteByGuid(IDataSession dataSession, String tableName, String guid) {
			using(var table = Open(dataSession, tableName)) {
				table.Delete("GUID", guid);
			}
		}

		public void DeleteAll(IDataSession dataSession, String tableName) {
			using(var table = Open(dataSession, tableName)) {
				table.DeleteAll();
			}
		}

		public void Insert(IDataSession dataSession, String tableName, String guid, String fk, byte[] value) {
			using(var table = Open(dataSession, tableName)) {
				table.AddRow(new Dictionary<String, object> {{"guid", guid}, {"fk", fk}, {"value", value}});
			}
		}

		public void Update(IDataSession dataSession, String tableName, String guid, String fk, byte[] value) {
			using(var table = Open(dataSession, tableName)) {
				table.UpdateRow("GUID", guid, new Dictionary<String, object> {{"fk", fk}, {"value", value}});
			}
		}

		/// <summary>
		/// The stream reads through the table's cursor, so the table stays open; null when no row has this guid.
		/// </summary>
		public Stream GetStreamByGuid(IDataSession dataSession, String tableName, String guid) {
			return Open(dataSession, tableName, DataTableCacheEnum.KeepOpen).GetValueStream("GUID", guid, "value");
		}

		public byte[] GetByGuid(String tableName, String guid) {
			using(var dataSession = DataSessionProvider.GetSession()) return GetByGuid(dataSession, tableName, guid);
		}

		public List<byte[]> GetByFk(String tableName, String fk) {
			using(var dataSession = DataSessionProvider.GetSession()) return GetByFk(dataSession, tableName, fk);
		}

		public IDictionary<String, byte[]> GetAll(String tableName) {
			using(var dataSession = DataSessionProvider.GetSession()) return GetAll(dataSession, tableName);
		}

		public void DeleteByGuid(String tableName, String guid) {
			using(var dataSession = DataSessionProvider.GetSession()) DeleteByGuid(dataSession, tableName, guid);
		}

		public void DeleteAll(String tableName) {
			using(var dataSession = DataSessionProvider.GetSession()) DeleteAll(dataSession, tableName);
		}

		public void Insert(String tableName, String guid, String fk, byte[] value) {
			using(var dataSession = DataSessionProvider.GetSession()) Insert(dataSession, tableName, guid, fk, value);
		}

		public void Update(String tableName, String guid, String fk, byte[] value) {
			using(var dataSession = DataSessionProvider.GetSession()) Update(dataSession, tableName, guid, fk, value);
		}

		/// <summary>
		/// The session stays open with the stream that reads through it.
		/// </summary>
		public Stream GetStreamByGuid(String tableName, String guid) {
			return GetStreamByGuid(DataSessionProvider.GetSession(), tableName, guid);
		}
	}
}
