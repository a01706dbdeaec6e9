namespace PRILEVEX.Tests
{
    using System;
    using System.Collections.Generic;
    using System.IO;
    using System.Linq;
    using Microsoft.Isam.Esent.Interop;
    using PRILEVEX.Agent;
    using PRILEVEX.AgentStorage;
    using Xunit;

    public class AgentStorageTests : IDisposable
    {
        private readonly string _dir = Path.Combine(Path.GetTempPath(), "agentdb-" + Guid.NewGuid().ToString("N"));
        private readonly List<Instance> _instances = new List<Instance>();

        public AgentStorageTests() { Directory.CreateDirectory(_dir); }

        public void Dispose()
        {
            _instances.ForEach(i => i.Dispose());
            Directory.Delete(_dir, true);
        }

        // A new ESENT instance on the agent's database file, as the agent service opens it at start.
        private IDataSession Open()
        {
            var instance = new Instance("agent");
            instance.Init();
            _instances.Add(instance);
            return new DataSessionManager(instance, Path.Combine(_dir, "agent.edb")).GetSession();
        }

        // A (guid, fk, value) table, as the agent keeps each schema class.
        private static DataTable CreateTable(IDataSession ds, DataTableCacheEnum cacheMode = DataTableCacheEnum.None)
        {
            DataTable.CreateTable(ds, "FileMetaData",
                new Dictionary<string, JET_coltyp> { { "guid", JET_coltyp.Text }, { "fk", JET_coltyp.Text }, { "value", JET_coltyp.LongBinary } },
                new Dictionary<string, string[]> { { "GUID", new[] { "guid" } }, { "FK", new[] { "fk" } } });
            return new DataTable(ds, "FileMetaData", cacheMode);
        }

        private static void Add(DataTable table, string guid, string fk, params byte[] value)
        {
            table.AddRow(new Dictionary<string, object> { { "guid", guid }, { "fk", fk }, { "value", value } });
        }

        private static string[] Guids(IEnumerable<IDictionary<string, object>> rows)
        {
            return rows.Select(r => (string)r["guid"]).OrderBy(g => g).ToArray();
        }

        [Fact]
        public void RowsAreFoundByGuidAndFkAndAgainAfterReopeningTheFile()
        {
            using (var ds = Open())
            using (var table = CreateTable(ds))
            {
                Add(table, "g1", "m1", 1);
                Add(table, "g2", "m1", 2);
                Add(table, "g3", "m2", 3);
                Assert.Equal(new byte[] { 2 }, table.GetById("GUID", "g2")["value"]);
                Assert.Equal(new[] { "g1", "g2" }, Guids(table.GetRowsByIndex("FK", "m1")));
                table.Delete("GUID", "g1");
                Assert.Null(table.GetById("GUID", "g1"));
            }
            _instances[0].Dispose();

            using (var ds = Open())
            using (var table = CreateTable(ds))
            {
                Assert.Equal(new[] { "g2", "g3" }, Guids(table.Rows));
                Assert.Equal("m1", table.GetById("GUID", "g2")["fk"]);
                Assert.Equal(new[] { "g3" }, Guids(table.GetRowsByIndex("FK", "m2")));
            }
        }

        [Fact]
        public void KeyLookupsMatchTheWholeKeyOnly()
        {
            using (var ds = Open())
            using (var table = CreateTable(ds))
            {
                Add(table, "g1", "m1");
                Add(table, "g2", "m10");
                Add(table, "g3", "m1");
                Assert.Null(table.GetById("GUID", "g"));
                Assert.Empty(table.GetRowsByIndex("FK", "m"));
                table.Delete("FK", "m1");
                Assert.Equal(new[] { "g2" }, Guids(table.Rows));
                table.DeleteAll();
                Assert.Empty(table.Rows);
            }
        }

        [Fact]
        public void UpdateReplacesTheGivenColumnsAndValuesReadInChunks()
        {
            using (var ds = Open())
            using (var table = CreateTable(ds, DataTableCacheEnum.KeepOpen))
            {
                Add(table, "g1", "m1", 1, 2, 3);
                table.UpdateRow("GUID", "g1", new Dictionary<string, object> { { "value", new byte[] { 4, 5, 6, 7, 8 } } });
                Assert.Equal("m1", table.GetById("GUID", "g1")["fk"]);
                Assert.Equal(5, table.GetValueLength("GUID", "g1", "value"));
                Assert.Equal(new byte[] { 7, 8 }, table.ReadChunk("GUID", "g1", "value", 3, 10));
                using (var stream = table.GetValueStream("GUID", "g1", "value"))
                {
                    stream.Seek(1, SeekOrigin.Begin);
                    Assert.Equal(5, stream.ReadByte());
                }
            }
        }
    }
}
