// Stand-in for the ESENT database engine behind Microsoft.Isam.Esent.Interop, which is not served: an in-process store
// of tables, columns, indexes and rows. A database file holds its committed changes as records, replayed on attach.
namespace Microsoft.Isam.Esent.Interop
{
    using System;
    using System.Collections.Generic;
    using System.IO;
    using System.Linq;

    internal class Row
    {
        internal long Seq;
        internal Dictionary<int, byte[]> Values;
        internal bool Deleted;

        internal byte[] Get(int columnid)
        {
            byte[] value;
            return Values.TryGetValue(columnid, out value) ? value : null;
        }
    }

    internal class Index
    {
        internal string Name;
        internal ColumnInfo[] Columns;
    }

    internal class Table
    {
        internal readonly string Name;
        internal readonly List<ColumnInfo> Columns = new List<ColumnInfo>();
        internal readonly List<Index> Indexes = new List<Index>();
        internal readonly Dictionary<long, Row> Rows = new Dictionary<long, Row>();
        internal long NextSeq = 1;
        internal int NextColumnId = 1;
        // Raised by every change, so cursors know when to sort again.
        internal int Version;

        internal Table(string name) { Name = name; }

        internal ColumnInfo Column(string name)
        {
            ColumnInfo column = Columns.FirstOrDefault(c => c.Name == name);
            if (column == null) throw new EsentErrorException("JET_errColumnNotFound: " + name);
            return column;
        }
    }

    internal class Database
    {
        internal const byte CreateTable = 1, AddColumn = 2, CreateIndex = 3, PutRow = 4, DeleteRow = 5;
        internal readonly string Path;
        internal readonly Dictionary<string, Table> Tables = new Dictionary<string, Table>(StringComparer.OrdinalIgnoreCase);

        internal Database(string path) { Path = path; }

        internal Table Table(string name)
        {
            Table table;
            if (!Tables.TryGetValue(name, out table)) throw new EsentErrorException("JET_errObjectNotFound: " + name);
            return table;
        }

        internal void Load()
        {
            using (BinaryReader reader = new BinaryReader(File.OpenRead(Path)))
            {
                while (reader.BaseStream.Position < reader.BaseStream.Length) Apply(reader);
            }
        }

        internal void Append(IEnumerable<byte[]> records)
        {
            using (FileStream file = new FileStream(Path, FileMode.Append, FileAccess.Write))
            {
                foreach (byte[] record in records) file.Write(record, 0, record.Length);
            }
        }

        /// <summary>
        /// Applies one change record (op, table, data) and returns what undoes it.
        /// </summary>
        internal Action Apply(BinaryReader r)
        {
            byte op = r.ReadByte();
            string name = r.ReadString();
            if (op == CreateTable)
            {
                if (Tables.ContainsKey(name)) throw new EsentTableDuplicateException(name);
                Tables[name] = new Table(name);
                return () => Tables.Remove(name);
            }
            Table t = Table(name);
            t.Version++;
            switch (op)
            {
                case AddColumn:
                    ColumnInfo column = new ColumnInfo(r.ReadString(), r.ReadInt32(), (JET_coltyp)r.ReadInt32(), (JET_CP)r.ReadInt32());
                    t.NextColumnId = Math.Max(t.NextColumnId, column.Columnid.Value + 1);
                    t.Columns.Add(column);
                    return () => t.Columns.Remove(column);
                case CreateIndex:
                    Index index = new Index { Name = r.ReadString() };
                    index.Columns = new ColumnInfo[r.ReadInt32()];
                    for (int i = 0; i < index.Columns.Length; i++) index.Columns[i] = t.Column(r.ReadString());
                    t.Indexes.Add(index);
                    return () => t.Indexes.Remove(index);
                case PutRow:
                    long seq = r.ReadInt64();
                    Dictionary<int, byte[]> values = new Dictionary<int, byte[]>();
                    for (int n = r.ReadInt32(); n > 0; n--) values[r.ReadInt32()] = r.ReadBytes(r.ReadInt32());
                    t.NextSeq = Math.Max(t.NextSeq, seq + 1);
                    Row row;
                    if (t.Rows.TryGetValue(seq, out row))
                    {
                        Dictionary<int, byte[]> old = row.Values;
                        row.Values = values;
                        return () => { row.Values = old; t.Version++; };
                    }
                    row = new Row { Seq = seq, Values = values };
                    t.Rows.Add(seq, row);
                    return () => { t.Rows.Remove(seq); row.Deleted = true; t.Version++; };
                default:
                    Row deleted = t.Rows[r.ReadInt64()];
                    t.Rows.Remove(deleted.Seq);
                    deleted.Deleted = true;
                    return () => { t.Rows.Add(deleted.Seq, deleted); deleted.Deleted = false; t.Version++; };
            }
        }
    }

    /// <summary>
    /// A table cursor: current index, position, search key, index range and prepared update.
    /// </summary>
    internal class Cursor
    {
        internal readonly Session Session;
        internal readonly Database Db;
        internal readonly Table Table;
        private Index _index;
        private List<byte[]> _key = new List<byte[]>();
        private List<byte[]> _limit;
        private bool _limitInclusive;
        private Row _current;
        private bool _atEnd;
        private Dictionary<int, byte[]> _pending;
        private bool _replace;
        private List<Row> _sorted;
        private int _sortedVersion;
        private Index _sortedIndex;

        internal Cursor(Session session, Database db, Table table)
        {
            Session = session;
            Db = db;
            Table = table;
        }

        internal Row Current
        {
            get
            {
                if (_current == null || _current.Deleted) throw new EsentErrorException("JET_errNoCurrentRecord");
                return _current;
            }
        }

        internal void SetCurrentIndex(string name)
        {
            _index = string.IsNullOrEmpty(name) ? null : Table.Indexes.FirstOrDefault(i => string.Equals(i.Name, name, StringComparison.OrdinalIgnoreCase));
            if (_index == null && !string.IsNullOrEmpty(name)) throw new EsentErrorException("JET_errIndexNotFound: " + name);
            MoveBeforeFirst();
        }

        internal void MoveBeforeFirst()
        {
            _current = null;
            _atEnd = false;
            _limit = null;
        }

        internal bool MoveNext()
        {
            List<Row> rows = Sorted();
            int i = _atEnd ? rows.Count : _current == null ? 0 : LowerBound(rows, r => Compare(r, _current) > 0);
            if (i < rows.Count && (_limit == null || KeyCompare(rows[i], _limit) < (_limitInclusive ? 1 : 0)))
            {
                _current = rows[i];
                return true;
            }
            _current = null;
            _atEnd = true;
            _limit = null;
            return false;
        }

        internal void MakeKey(byte[] value, MakeKeyGrbit grbit)
        {
            if (grbit == MakeKeyGrbit.NewKey) _key = new List<byte[]>();
            _key.Add(value);
        }

        internal bool SeekEQ()
        {
            List<byte[]> key = TakeKey();
            List<Row> rows = Sorted();
            int i = LowerBound(rows, r => KeyCompare(r, key) >= 0);
            MoveBeforeFirst();
            _current = i < rows.Count && KeyCompare(rows[i], key) == 0 ? rows[i] : null;
            return _current != null;
        }

        internal void SetIndexRange(SetIndexRangeGrbit grbit)
        {
            List<byte[]> key = TakeKey();
            if ((grbit & SetIndexRangeGrbit.RangeUpperLimit) == 0) return;
            _limit = key;
            _limitInclusive = (grbit & SetIndexRangeGrbit.RangeInclusive) != 0;
        }

        internal void PrepareUpdate(JET_prep prep)
        {
            _replace = prep == JET_prep.Replace;
            _pending = _replace ? new Dictionary<int, byte[]>(Current.Values) : new Dictionary<int, byte[]>();
        }

        internal void SetColumn(JET_COLUMNID columnid, byte[] value)
        {
            if (_pending == null) throw new EsentErrorException("JET_errUpdateNotPrepared");
            if (value == null) _pending.Remove(columnid.Value);
            else _pending[columnid.Value] = value;
        }

        internal void CancelUpdate() { _pending = null; }

        internal void SaveUpdate()
        {
            if (_pending == null) throw new EsentErrorException("JET_errUpdateNotPrepared");
            long seq = _replace ? Current.Seq : Table.NextSeq;
            Dictionary<int, byte[]> values = _pending;
            _pending = null;
            Session.Change(Db, w =>
            {
                w.Write(Database.PutRow); w.Write(Table.Name); w.Write(seq); w.Write(values.Count);
                foreach (KeyValuePair<int, byte[]> v in values) { w.Write(v.Key); w.Write(v.Value.Length); w.Write(v.Value); }
            });
        }

        /// <summary>
        /// The cursor stays where the row was, so the next move goes to the row after it.
        /// </summary>
        internal void Delete()
        {
            long seq = Current.Seq;
            Session.Change(Db, w => { w.Write(Database.DeleteRow); w.Write(Table.Name); w.Write(seq); });
        }

        private List<byte[]> TakeKey()
        {
            List<byte[]> key = _key;
            _key = new List<byte[]>();
            return key;
        }

        // Rows in the order of the current index (insertion order without one), sorted again after a change.
        private List<Row> Sorted()
        {
            if (_sorted == null || _sortedVersion != Table.Version || _sortedIndex != _index)
            {
                _sorted = Table.Rows.Values.ToList();
                _sorted.Sort(Compare);
                _sortedVersion = Table.Version;
                _sortedIndex = _index;
            }
            return _sorted;
        }

        private static int LowerBound(List<Row> rows, Func<Row, bool> atOrAfter)
        {
            int lo = 0, hi = rows.Count;
            while (lo < hi)
            {
                int mid = (lo + hi) / 2;
                if (atOrAfter(rows[mid])) hi = mid; else lo = mid + 1;
            }
            return lo;
        }

        private int Compare(Row a, Row b)
        {
            int c = _index == null ? 0 : KeyCompare(a, _index.Columns.Select(col => b.Get(col.Columnid.Value)).ToList());
            return c != 0 ? c : a.Seq.CompareTo(b.Seq);
        }

        // Compares the row's index columns with the segments of a key, as ESENT compares normalized keys;
        // a key with fewer segments matches every row it is a prefix of.
        private int KeyCompare(Row row, List<byte[]> key)
        {
            for (int i = 0; i < key.Count; i++)
            {
                ColumnInfo column = _index.Columns[i];
                byte[] a = Normalize(column.Coltyp, row.Get(column.Columnid.Value)), b = Normalize(column.Coltyp, key[i]);
                if (a == null || b == null)
                {
                    if (a != b) return a == null ? -1 : 1;
                    continue;
                }
                for (int j = 0; j < Math.Min(a.Length, b.Length); j++)
                {
                    if (a[j] != b[j]) return a[j].CompareTo(b[j]);
                }
                if (a.Length != b.Length) return a.Length.CompareTo(b.Length);
            }
            return 0;
        }

        // Numbers become big-endian with the sign flipped, so their bytes sort in numeric order.
        private static byte[] Normalize(JET_coltyp coltyp, byte[] value)
        {
            if (value == null || coltyp < JET_coltyp.Short || coltyp > JET_coltyp.DateTime) return value;
            byte[] n = value.Reverse().ToArray();
            if (coltyp <= JET_coltyp.Currency || (n[0] & 0x80) == 0) n[0] ^= 0x80;
            else for (int i = 0; i < n.Length; i++) n[i] ^= 0xFF;
            return n;
        }
    }
}
