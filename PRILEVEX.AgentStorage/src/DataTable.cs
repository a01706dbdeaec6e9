/*
 * Wraps one ESENT table, opened on a data session, as a cursor and maps its records to and from
 * dictionaries keyed by column name. Every lookup follows the same path: move before the first
 * record, select an index, build a search key with MakeKey, and seek an equal match. It then reads
 * columns through GetColumnData or writes them through SetColumn. All methods share the single
 * cursor in _id, so each call repositions it and leaves its index current for the next. Each write
 * runs in its own transaction, and the static CreateTable builds the table that the constructor
 * must later be able to open.
 */
using Microsoft.Isam.Esent.Interop;
using PRILEVEX.Agent;
using System;
using System.Collections.Generic;
using System.Text;

namespace PRILEVEX.AgentStorage
{
    public class DataTable : IDataTable, IDisposable
    {
        private String _tableName;
        /// <summary>
        /// Read only by Dispose, where it decides whether the cursor is closed.
        /// </summary>
        private DataTableCacheEnum _cacheMode;
        private IDataSession _ds;
        /// <summary>
        /// Cursor handle used by every method; its position and current index carry over from one
        /// call to the next.
        /// </summary>
        private JET_TABLEID _id;

        #region Construct and dispose

        /// <summary>
        /// Opens the named table at once, so it must already exist; the cursor starts on the
        /// table's primary index.
        /// </summary>
        public DataTable(IDataSession ds, String tableName, DataTableCacheEnum cacheMode)
        {
            _tableName = tableName;
            _ds = ds;
            Api.JetOpenTable((JET_SESID)ds.Id, ds.DbId, tableName, null, 0, OpenTableGrbit.None, out _id);
            _cacheMode = cacheMode;
        }

        /// <summary>
        /// Closes the cursor only in cache mode None; under any other mode the handle stays open
        /// after disposal.
        /// </summary>
        public void Dispose()
        {
            if(_cacheMode == DataTableCacheEnum.None)
            {
                Api.JetCloseTable((JET_SESID)_ds.Id, _id);
            }
        }

        /// <summary>
        /// Creates a table in the session's database unless one of that name exists: the columns by
        /// name and type (text as ASCII, as MakeKey builds string keys), and per index name an
        /// ascending index over the listed columns in order.
        /// </summary>
        public static void CreateTable(IDataSession ds, String tableName, IDictionary<String, JET_coltyp> columns, IDictionary<String, String[]> indexes)
        {
            JET_SESID sesid = (JET_SESID)ds.Id;
            JET_TABLEID tableid;
            using (Transaction transaction = new Transaction(sesid))
            {
                try
                {
                    // An existing name throws EsentTableDuplicateException, and the early return
                    // leaves the transaction uncommitted, so none of the given columns or indexes
                    // are applied.
                    Api.JetCreateTable(sesid, ds.DbId, tableName, 0, 100, out tableid);
                }
                catch (EsentTableDuplicateException)
                {
                    return;
                }
                foreach (KeyValuePair<String, JET_coltyp> column in columns)
                {
                    JET_COLUMNID columnid;
                    Api.JetAddColumn(sesid, tableid, column.Key, new JET_COLUMNDEF { coltyp = column.Value, cp = JET_CP.ASCII }, null, 0, out columnid);
                }
                foreach (KeyValuePair<String, String[]> index in indexes)
                {
                    // Builds an ESENT key description: '+' marks each column ascending, a null
                    // character separates columns, and two nulls end the list. For
                    // {"ruleId","userId"} this gives "+ruleId\0+userId\0\0", 17 characters, the
                    // length passed next.
                    String key = "+" + String.Join("\0+", index.Value) + "\0\0";
                    Api.JetCreateIndex(sesid, tableid, index.Key, CreateIndexGrbit.None, key, key.Length, 100);
                }
                // The create handle is closed before the commit; instances open their own cursor
                // through the constructor.
                Api.JetCloseTable(sesid, tableid);
                transaction.Commit(CommitTransactionGrbit.None);
            }
        }

        #endregion Construct and dispose

        #region Properties

        public IDataSession Session { get { return _ds; } }

        public JET_TABLEID Id { get { return _id; } }

        /// <summary>
        /// Re-reads the column metadata from the database on every access.
        /// </summary>
        public IEnumerable<ColumnInfo> Columns
        {
            get
            {
                return Api.GetTableColumns((JET_SESID)_ds.Id, _id);
            }
        }


        /// <summary>
        /// Exact, case-sensitive match on the name; null when no column has it.
        /// </summary>
        public ColumnInfo GetColumnByName(String name)
        {
            foreach(ColumnInfo ci in Columns)
            {
                if(ci.Name.Equals(name))
                {
                    return ci;
                }
            }
            return null;
        }

        /// <summary>
        /// Reads every record in the order of the cursor's current index, which is whatever index
        /// the last lookup selected, since none is set here. Each row has one entry per column,
        /// null where the value is null or its type has no case in GetColumnData. An empty table
        /// gives an empty list.
        /// </summary>
        public List<IDictionary<string, object>> Rows
        {
            get
            {
                List<IDictionary<string, object>> result = new List<IDictionary<string, object>>();

                Api.MoveBeforeFirst((JET_SESID)_ds.Id, _id);
                if (Api.TryMoveFirst((JET_SESID)_ds.Id, _id))
                {
                    do
                    {
                        IDictionary<String, object> row = new Dictionary<String, object>();
                        // Columns is queried again for every record.
                        foreach (ColumnInfo ci in Columns)
                        {
                            row.Add(GetColumnData(ci));
                        }
                        result.Add(row);
                    }
                    while (Api.TryMoveNext((JET_SESID)_ds.Id, _id));
                }
                return result;
            }
        }

        #endregion Properties

        #region Rows and fields

        /// <summary>
        /// Same walk as Rows, but over the named index, which also stays current for later calls.
        /// </summary>
        public List<IDictionary<String, object>> GetRowsByIndex(String index)
        {
            List<IDictionary<String, object>> result = new List<IDictionary<string, object>>();

            Api.MoveBeforeFirst((JET_SESID)_ds.Id, _id);

            Api.JetSetCurrentIndex((JET_SESID)_ds.Id, _id, index);

            if (Api.TryMoveFirst((JET_SESID)_ds.Id, _id))
            {
                do
                {
                    IDictionary<String, object> row = new Dictionary<String, object>();
                    foreach (ColumnInfo ci in Columns)
                    {
                        row.Add(GetColumnData(ci));
                    }
                    result.Add(row);
                }
                while (Api.TryMoveNext((JET_SESID)_ds.Id, _id));
            }

            return result;
        }

        /// <summary>
        /// Wraps the single value as a one-element key for the multi-column overload.
        /// </summary>
        public List<IDictionary<String, object>> GetRowsByIndex(String index, Object value)
        {
            return GetRowsByIndex(index, new Object[] { value });
        }

        /// <summary>
        /// Returns every record whose key equals value, one element per index column in index
        /// order. Value needs at least one element, since value[0] is always read.
        /// </summary>
        public List<IDictionary<String, object>> GetRowsByIndex(String index, Object[] value)
        {
            List<IDictionary<String, object>> result = new List<IDictionary<string, object>>();

            Api.MoveBeforeFirst((JET_SESID)_ds.Id, _id);

            Api.JetSetCurrentIndex((JET_SESID)_ds.Id, _id, index);

            // NewKey starts a fresh search key, and each later call appends the next key column.
            // For {5, 7} the key is 5 in the first index column, then 7 in the second.
            MakeKey(value[0], MakeKeyGrbit.NewKey);
            for (int i = 1; i < value.Length; i++)
            {
                MakeKey(value[i], MakeKeyGrbit.None);
            }

            // SeekEQ lands on the first equal record; with no match the list stays empty.
            if (Api.TrySeek((JET_SESID)_ds.Id, _id, SeekGrbit.SeekEQ))
            {

                // The key is built again because JetSetIndexRange takes its limit from a new
                // search key. The inclusive upper limit makes TryMoveNext fail after the last
                // equal record.
                MakeKey(value[0], MakeKeyGrbit.NewKey);
                for (int i = 1; i < value.Length; i++)
                {
                    MakeKey(value[i], MakeKeyGrbit.None);
                }
                Api.JetSetIndexRange((JET_SESID)_ds.Id, _id, SetIndexRangeGrbit.RangeInclusive | SetIndexRangeGrbit.RangeUpperLimit);

                do
                {
                    IDictionary<String, object> row = new Dictionary<String, object>();
                    foreach (ColumnInfo ci in Columns)
                    {
                        row.Add(GetColumnData(ci));
                    }
                    result.Add(row);
                }
                while (Api.TryMoveNext((JET_SESID)_ds.Id, _id));

            }

            return result;
        }


        /// <summary>
        /// Single-value lookup that returns only the first equal record, or null when none matches.
        /// </summary>
        public IDictionary<String, object> GetById(String index, Object value)
        {
            Api.MoveBeforeFirst((JET_SESID)_ds.Id, _id);

            Api.JetSetCurrentIndex((JET_SESID)_ds.Id, _id, index);

            MakeKey(value, MakeKeyGrbit.NewKey);
            

            if (Api.TrySeek((JET_SESID)_ds.Id, _id, SeekGrbit.SeekEQ))
            {
                IDictionary<String, object> row = new Dictionary<String, object>();
                foreach (ColumnInfo ci in Columns)
                {
                    row.Add(GetColumnData(ci));
                }
                return row;
            }
            return null;
        }

        /// <summary>
        /// Inserts one record, setting only the columns whose names are keys in row. Row keys that
        /// name no column are ignored, and columns missing from row are left unset.
        /// </summary>
        public void AddRow(IDictionary<string, object> row)
        {
            using (Transaction transaction = new Transaction((JET_SESID)_ds.Id))
            {
                using (Update update = new Update((JET_SESID)_ds.Id, _id, JET_prep.Insert))
                {
                    foreach (ColumnInfo ci in Columns)
                    {
                        if(row.ContainsKey(ci.Name))
                        {
                            SetColumn(ci, row[ci.Name]);
                        }
                    }
                    // If an exception occurs before the commit, disposing the Update and the
                    // Transaction discards the insert.
                    update.Save();
                }
                transaction.Commit(CommitTransactionGrbit.None);
            }

        }
        
        /// <summary>
        /// Replaces the columns named in row on the first record equal to value. Nothing happens
        /// when no record matches, and on a non-unique index only the first match changes.
        /// </summary>
        public void UpdateRow(String index, Object value, IDictionary<string, object> row)
        {
            Api.MoveBeforeFirst((JET_SESID)_ds.Id, _id);

            Api.JetSetCurrentIndex((JET_SESID)_ds.Id, _id, index);

            MakeKey(value, MakeKeyGrbit.NewKey);

            if (Api.TrySeek((JET_SESID)_ds.Id, _id, SeekGrbit.SeekEQ))
            {
                using (Transaction transaction = new Transaction((JET_SESID)_ds.Id))
                {
                    using (Update update = new Update((JET_SESID)_ds.Id, _id, JET_prep.Replace))
                    {
                        foreach (ColumnInfo ci in Columns)
                        {
                            if (row.ContainsKey(ci.Name))
                            {
                                SetColumn(ci, row[ci.Name]);
                            }
                        }
                        update.Save();
                    }
                    transaction.Commit(CommitTransactionGrbit.None);
                }
            }
        }

        /// <summary>
        /// Deletes every record whose single-value key equals value, using the same rebuilt-key
        /// range as the multi-value GetRowsByIndex. All the deletes commit together.
        /// </summary>
        public void Delete(String index, Object value)
        {
            Api.MoveBeforeFirst((JET_SESID)_ds.Id, _id);

            Api.JetSetCurrentIndex((JET_SESID)_ds.Id, _id, index);

            MakeKey(value, MakeKeyGrbit.NewKey);


            if (Api.TrySeek((JET_SESID)_ds.Id, _id, SeekGrbit.SeekEQ))
            {
                MakeKey(value, MakeKeyGrbit.NewKey);
                Api.JetSetIndexRange((JET_SESID)_ds.Id, _id, SetIndexRangeGrbit.RangeInclusive | SetIndexRangeGrbit.RangeUpperLimit);

                using (Transaction transaction = new Transaction((JET_SESID)_ds.Id))
                {
                    do
                    {
                        // After JetDelete the cursor stays at the deleted position, so TryMoveNext
                        // reaches the following record and fails once past the range's upper
                        // limit.
                        Api.JetDelete((JET_SESID)_ds.Id, _id);
                    }
                    while (Api.TryMoveNext((JET_SESID)_ds.Id, _id));
                    transaction.Commit(CommitTransactionGrbit.None);
                }
            }
        }

        /// <summary>
        /// Deletes every record along the current index in one transaction; an empty table is left
        /// untouched.
        /// </summary>
        public void DeleteAll()
        {
            Api.MoveBeforeFirst((JET_SESID)_ds.Id, _id);
            if(Api.TryMoveFirst((JET_SESID)_ds.Id, _id))
            {
                using (Transaction transaction = new Transaction((JET_SESID)_ds.Id))
                {
                    do
                    {
                        Api.JetDelete((JET_SESID)_ds.Id, _id);
                    }
                    while (Api.TryMoveNext((JET_SESID)_ds.Id, _id));
                    transaction.Commit(CommitTransactionGrbit.None);
                }
            }
        }

        /// <summary>
        /// Returns the stored size in bytes of the column on the first matching record, or 0 when
        /// no record matches or the column is null. The column name must exist in the table.
        /// </summary>
        public long GetValueLength(String index, Object value, String column)
        {
            Api.MoveBeforeFirst((JET_SESID)_ds.Id, _id);

            Api.JetSetCurrentIndex((JET_SESID)_ds.Id, _id, index);

            MakeKey(value, MakeKeyGrbit.NewKey);


            if (Api.TrySeek((JET_SESID)_ds.Id, _id, SeekGrbit.SeekEQ))
            {
                ColumnInfo ci = GetColumnByName(column);
                int? size = Api.RetrieveColumnSize((JET_SESID)_ds.Id, _id, ci.Columnid);
                if (size.HasValue)
                {
                    return size.Value;
                }
            }

            return 0;
        }

        /// <summary>
        /// Returns up to length bytes of the column, starting at offset, on the first matching
        /// record, or null when none matches. A short read returns a trimmed array: for a 10-byte
        /// value with offset 6 and length 8, Read yields 4 and a 4-byte array comes back.
        /// </summary>
        public byte[] ReadChunk(String index, Object value, String column, long offset, int length)
        {
            byte[] result = null;

            Api.MoveBeforeFirst((JET_SESID)_ds.Id, _id);

            Api.JetSetCurrentIndex((JET_SESID)_ds.Id, _id, index);

            MakeKey(value, MakeKeyGrbit.NewKey);

            if (Api.TrySeek((JET_SESID)_ds.Id, _id, SeekGrbit.SeekEQ))
            {
                ColumnInfo ci = GetColumnByName(column);
                using (ColumnStream stream = new ColumnStream((JET_SESID)_ds.Id, _id, ci.Columnid))
                {
                    result = new byte[length];
                    stream.Position = offset;
                    int count = stream.Read(result, 0, length);

                    if (count != length)
                    {
                        byte[] small = new byte[count];
                        Array.Copy(result, small, count);
                        result = small;
                    }
                }
            }

            return result;
        }

        /// <summary>
        /// Returns an open ColumnStream on the matching record's column, or null when none matches;
        /// it is not disposed here. It reads through the shared cursor, so any later lookup on this
        /// table moves it to another record.
        /// </summary>
        public System.IO.Stream GetValueStream(String index, Object value, String column)
        {
            System.IO.Stream result = null;

            Api.MoveBeforeFirst((JET_SESID)_ds.Id, _id);

            Api.JetSetCurrentIndex((JET_SESID)_ds.Id, _id, index);

            MakeKey(value, MakeKeyGrbit.NewKey);


            if (Api.TrySeek((JET_SESID)_ds.Id, _id, SeekGrbit.SeekEQ))
            {
                ColumnInfo ci = GetColumnByName(column);
                result = new ColumnStream((JET_SESID)_ds.Id, _id, ci.Columnid);
            }
            return result;
        }
        #endregion Rows and fields

        #region Helper methods

        /// <summary>
        /// Appends one key column to the search key. Int32 and Int16 values keep their type;
        /// anything else is cast to String and encoded as ASCII to match CreateTable's text
        /// columns, so an Int64, for example, throws InvalidCastException.
        /// </summary>
        public void MakeKey(Object value, MakeKeyGrbit flags)
        {
            if(value is Int32)
            {
                Api.MakeKey((JET_SESID)_ds.Id, _id, (Int32) value, flags);
            }
            else if(value is Int16)
            {
                Api.MakeKey((JET_SESID)_ds.Id, _id, (Int16)value, flags);
            }
            else
            {
                Api.MakeKey((JET_SESID)_ds.Id, _id, (String)value, Encoding.ASCII, flags);
            }
        }

        /// <summary>
        /// Reads the column of the current record as a name/value pair. A null column yields null
        /// through the nullable typed Retrieve result, and types without a case also yield null.
        /// Text uses Unicode for code page 1200 and ASCII for any other.
        /// </summary>
        private KeyValuePair<String,Object> GetColumnData(ColumnInfo ci)
        {
            Object value = null;
            switch (ci.Coltyp)
            {
                case JET_coltyp.Binary:
                    value = Api.RetrieveColumn((JET_SESID)_ds.Id, _id, ci.Columnid);
                    break;
                case JET_coltyp.LongBinary:
                    value = Api.RetrieveColumn((JET_SESID)_ds.Id, _id, ci.Columnid);
                    break;
                case JET_coltyp.Bit:
                    value = Api.RetrieveColumnAsBoolean((JET_SESID)_ds.Id, _id, ci.Columnid);
                    break;
                case JET_coltyp.DateTime:
                    value = Api.RetrieveColumnAsDateTime((JET_SESID)_ds.Id, _id, ci.Columnid);
                    break;
                case JET_coltyp.IEEEDouble:
                    value = Api.RetrieveColumnAsDouble((JET_SESID)_ds.Id, _id, ci.Columnid);
                    break;
                case JET_coltyp.IEEESingle:
                    value = Api.RetrieveColumnAsFloat((JET_SESID)_ds.Id, _id, ci.Columnid);
                    break;
                case JET_coltyp.Long:
                    value = Api.RetrieveColumnAsInt32((JET_SESID)_ds.Id, _id, ci.Columnid);
                    break;
                case JET_coltyp.LongText:
                    value = Api.RetrieveColumnAsString((JET_SESID)_ds.Id, _id, ci.Columnid, ((int)ci.Cp == 1200)?Encoding.Unicode:Encoding.ASCII);
                    break;
                case JET_coltyp.Text:
                    value = Api.RetrieveColumnAsString((JET_SESID)_ds.Id, _id, ci.Columnid, ((int)ci.Cp == 1200) ? Encoding.Unicode : Encoding.ASCII);
                    break;
                case JET_coltyp.Short:
                    value = Api.RetrieveColumnAsInt16((JET_SESID)_ds.Id, _id, ci.Columnid);
                    break;
                case JET_coltyp.UnsignedByte:
                    value = Api.RetrieveColumnAsByte((JET_SESID)_ds.Id, _id, ci.Columnid);
                    break;
            }
            return new KeyValuePair<String, Object>(ci.Name, value);
        }

        /// <summary>
        /// Writes val into the record being prepared. Val must be boxed as the exact type of its
        /// case: a Long column needs an Int32, and a boxed Int16 there throws InvalidCastException.
        /// Null clears the column, and types without a case are skipped.
        /// </summary>
        private void SetColumn(ColumnInfo ci, object val)
        {
            if(val == null)
            {
                Api.SetColumn((JET_SESID)_ds.Id, _id, ci.Columnid, (byte[]) null);
                return;
            }
            switch (ci.Coltyp)
            {
                case JET_coltyp.Binary:
                    Api.SetColumn((JET_SESID)_ds.Id, _id, ci.Columnid, (byte[])val);
                    break;
                case JET_coltyp.LongBinary:
                    Api.SetColumn((JET_SESID)_ds.Id, _id, ci.Columnid, (byte[])val);
                    break;
                case JET_coltyp.Bit:
                    Api.SetColumn((JET_SESID)_ds.Id, _id, ci.Columnid, (Boolean)val);
                    break;
                case JET_coltyp.DateTime:
                    Api.SetColumn((JET_SESID)_ds.Id, _id, ci.Columnid, (DateTime)val);
                    break;
                case JET_coltyp.IEEEDouble:
                    Api.SetColumn((JET_SESID)_ds.Id, _id, ci.Columnid, (Double)val);
                    break;
                case JET_coltyp.IEEESingle:
                    Api.SetColumn((JET_SESID)_ds.Id, _id, ci.Columnid, (Single)val);
                    break;
                case JET_coltyp.Long:
                    Api.SetColumn((JET_SESID)_ds.Id, _id, ci.Columnid, (Int32)val);
                    break;
                case JET_coltyp.LongText:
                    Api.SetColumn((JET_SESID)_ds.Id, _id, ci.Columnid, (String)val, ((int)ci.Cp == 1200) ? Encoding.Unicode : Encoding.ASCII);
                    break;
                case JET_coltyp.Text:
                    Api.SetColumn((JET_SESID)_ds.Id, _id, ci.Columnid, (String)val, ((int)ci.Cp == 1200) ? Encoding.Unicode : Encoding.ASCII);
                    break;
                case JET_coltyp.Short:
                    Api.SetColumn((JET_SESID)_ds.Id, _id, ci.Columnid, (Int16)val);
                    break;
                case JET_coltyp.UnsignedByte:
                    Api.SetColumn((JET_SESID)_ds.Id, _id, ci.Columnid, (Byte)val);
                    break;
            }
        }

        #endregion Helper methods

    }
}
