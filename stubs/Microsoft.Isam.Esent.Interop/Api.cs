// Stand-in for Microsoft.Isam.Esent.Interop.Api (ManagedEsent, the .NET wrapper of ESENT, the Windows database
// engine), which is not served: the calls the agent storage makes, over the in-process store of Store.cs.
namespace Microsoft.Isam.Esent.Interop
{
    using System;
    using System.Collections.Generic;
    using System.IO;
    using System.Linq;
    using System.Text;

    public static class Api
    {
        #region Databases and tables

        public static void JetCreateDatabase(JET_SESID sesid, string database, string connect, out JET_DBID dbid, CreateDatabaseGrbit grbit)
        {
            string path = Path.GetFullPath(database);
            Dictionary<string, Database> databases = sesid.Session.Instance.Databases;
            lock (databases)
            {
                if (databases.ContainsKey(path) || File.Exists(path)) throw new EsentErrorException("JET_errDatabaseDuplicate: " + path);
                File.WriteAllBytes(path, new byte[0]);
                databases[path] = new Database(path);
                dbid = new JET_DBID { Database = databases[path] };
            }
        }

        /// <summary>
        /// Loads the database from its file, unless the instance has it attached already.
        /// </summary>
        public static void JetAttachDatabase(JET_SESID sesid, string database, AttachDatabaseGrbit grbit)
        {
            string path = Path.GetFullPath(database);
            Dictionary<string, Database> databases = sesid.Session.Instance.Databases;
            lock (databases)
            {
                if (databases.ContainsKey(path)) return;
                if (!File.Exists(path)) throw new EsentErrorException("JET_errFileNotFound: " + path);
                Database db = new Database(path);
                db.Load();
                databases[path] = db;
            }
        }

        public static void JetOpenDatabase(JET_SESID sesid, string database, string connect, out JET_DBID dbid, OpenDatabaseGrbit grbit)
        {
            string path = Path.GetFullPath(database);
            Dictionary<string, Database> databases = sesid.Session.Instance.Databases;
            lock (databases)
            {
                if (!databases.ContainsKey(path)) throw new EsentErrorException("JET_errDatabaseNotFound: " + path);
                dbid = new JET_DBID { Database = databases[path] };
            }
        }

        public static void JetCreateTable(JET_SESID sesid, JET_DBID dbid, string table, int pages, int density, out JET_TABLEID tableid)
        {
            Database db = dbid.Database;
            sesid.Session.Change(db, w => { w.Write(Database.CreateTable); w.Write(table); });
            lock (db) tableid = new JET_TABLEID { Cursor = new Cursor(sesid.Session, db, db.Table(table)) };
        }

        public static void JetAddColumn(JET_SESID sesid, JET_TABLEID tableid, string column, JET_COLUMNDEF columndef, byte[] defaultValue, int defaultValueSize, out JET_COLUMNID columnid)
        {
            Cursor c = tableid.Cursor;
            int id;
            lock (c.Db) id = c.Table.NextColumnId++;
            sesid.Session.Change(c.Db, w => { w.Write(Database.AddColumn); w.Write(c.Table.Name); w.Write(column); w.Write(id); w.Write((int)columndef.coltyp); w.Write((int)columndef.cp); });
            columnid = new JET_COLUMNID { Value = id };
        }

        /// <summary>
        /// The key description lists the columns as "+name\0" each, ending with "\0": ascending indexes only.
        /// </summary>
        public static void JetCreateIndex(JET_SESID sesid, JET_TABLEID tableid, string indexName, CreateIndexGrbit grbit, string keyDescription, int keyDescriptionLength, int density)
        {
            Cursor c = tableid.Cursor;
            string[] columns = keyDescription.Substring(0, keyDescriptionLength).Split(new[] { '\0' }, StringSplitOptions.RemoveEmptyEntries).Select(k => k.TrimStart('+')).ToArray();
            sesid.Session.Change(c.Db, w =>
            {
                w.Write(Database.CreateIndex); w.Write(c.Table.Name); w.Write(indexName); w.Write(columns.Length);
                foreach (string column in columns) w.Write(column);
            });
        }

        public static void JetOpenTable(JET_SESID sesid, JET_DBID dbid, string tablename, byte[] parameters, int parametersLength, OpenTableGrbit grbit, out JET_TABLEID tableid)
        {
            lock (dbid.Database) tableid = new JET_TABLEID { Cursor = new Cursor(sesid.Session, dbid.Database, dbid.Database.Table(tablename)) };
        }

        /// <summary>
        /// A prepared update that was not saved is dropped.
        /// </summary>
        public static void JetCloseTable(JET_SESID sesid, JET_TABLEID tableid)
            => tableid.Cursor.CancelUpdate();

        public static IEnumerable<ColumnInfo> GetTableColumns(JET_SESID sesid, JET_TABLEID tableid)
        {
            lock (tableid.Cursor.Db) return tableid.Cursor.Table.Columns.ToList();
        }

        #endregion

        #region Navigation

        public static void JetSetCurrentIndex(JET_SESID sesid, JET_TABLEID tableid, string index)
        {
            lock (tableid.Cursor.Db) tableid.Cursor.SetCurrentIndex(index);
        }

        public static void MoveBeforeFirst(JET_SESID sesid, JET_TABLEID tableid)
        {
            lock (tableid.Cursor.Db) tableid.Cursor.MoveBeforeFirst();
        }

        public static bool TryMoveFirst(JET_SESID sesid, JET_TABLEID tableid)
        {
            lock (tableid.Cursor.Db)
            {
                tableid.Cursor.MoveBeforeFirst();
                return tableid.Cursor.MoveNext();
            }
        }

        public static bool TryMoveNext(JET_SESID sesid, JET_TABLEID tableid)
        {
            lock (tableid.Cursor.Db) return tableid.Cursor.MoveNext();
        }

        public static void MakeKey(JET_SESID sesid, JET_TABLEID tableid, int data, MakeKeyGrbit grbit)
            => tableid.Cursor.MakeKey(BitConverter.GetBytes(data), grbit);

        public static void MakeKey(JET_SESID sesid, JET_TABLEID tableid, short data, MakeKeyGrbit grbit)
            => tableid.Cursor.MakeKey(BitConverter.GetBytes(data), grbit);

        public static void MakeKey(JET_SESID sesid, JET_TABLEID tableid, string data, Encoding encoding, MakeKeyGrbit grbit)
            => tableid.Cursor.MakeKey(data == null ? null : encoding.GetBytes(data), grbit);

        /// <summary>
        /// SeekEQ: positions on the first row whose index key equals the key made; the key is used up.
        /// </summary>
        public static bool TrySeek(JET_SESID sesid, JET_TABLEID tableid, SeekGrbit grbit)
        {
            lock (tableid.Cursor.Db) return tableid.Cursor.SeekEQ();
        }

        /// <summary>
        /// With RangeUpperLimit, moves stop after the rows up to the key made (inclusive or not); the key is used up.
        /// </summary>
        public static void JetSetIndexRange(JET_SESID sesid, JET_TABLEID tableid, SetIndexRangeGrbit grbit)
            => tableid.Cursor.SetIndexRange(grbit);

        public static void JetDelete(JET_SESID sesid, JET_TABLEID tableid)
        {
            lock (tableid.Cursor.Db) tableid.Cursor.Delete();
        }

        #endregion

        #region Columns

        public static byte[] RetrieveColumn(JET_SESID sesid, JET_TABLEID tableid, JET_COLUMNID columnid)
        {
            lock (tableid.Cursor.Db)
            {
                byte[] value = tableid.Cursor.Current.Get(columnid.Value);
                return value == null ? null : (byte[])value.Clone();
            }
        }

        public static int? RetrieveColumnSize(JET_SESID sesid, JET_TABLEID tableid, JET_COLUMNID columnid)
        {
            lock (tableid.Cursor.Db)
            {
                byte[] value = tableid.Cursor.Current.Get(columnid.Value);
                return value == null ? (int?)null : value.Length;
            }
        }

        public static bool? RetrieveColumnAsBoolean(JET_SESID sesid, JET_TABLEID tableid, JET_COLUMNID columnid)
            => Retrieve(sesid, tableid, columnid, v => v[0] != 0);

        public static DateTime? RetrieveColumnAsDateTime(JET_SESID sesid, JET_TABLEID tableid, JET_COLUMNID columnid)
            => Retrieve(sesid, tableid, columnid, v => DateTime.FromOADate(BitConverter.ToDouble(v, 0)));

        public static double? RetrieveColumnAsDouble(JET_SESID sesid, JET_TABLEID tableid, JET_COLUMNID columnid)
            => Retrieve(sesid, tableid, columnid, v => BitConverter.ToDouble(v, 0));

        public static float? RetrieveColumnAsFloat(JET_SESID sesid, JET_TABLEID tableid, JET_COLUMNID columnid)
            => Retrieve(sesid, tableid, columnid, v => BitConverter.ToSingle(v, 0));

        public static int? RetrieveColumnAsInt32(JET_SESID sesid, JET_TABLEID tableid, JET_COLUMNID columnid)
            => Retrieve(sesid, tableid, columnid, v => BitConverter.ToInt32(v, 0));

        public static short? RetrieveColumnAsInt16(JET_SESID sesid, JET_TABLEID tableid, JET_COLUMNID columnid)
            => Retrieve(sesid, tableid, columnid, v => BitConverter.ToInt16(v, 0));

        public static byte? RetrieveColumnAsByte(JET_SESID sesid, JET_TABLEID tableid, JET_COLUMNID columnid)
            => Retrieve(sesid, tableid, columnid, v => v[0]);

        public static string RetrieveColumnAsString(JET_SESID sesid, JET_TABLEID tableid, JET_COLUMNID columnid, Encoding encoding)
        {
            byte[] value = RetrieveColumn(sesid, tableid, columnid);
            return value == null ? null : encoding.GetString(value);
        }

        /// <summary>
        /// Sets a column of the prepared update; null makes the column null.
        /// </summary>
        public static void SetColumn(JET_SESID sesid, JET_TABLEID tableid, JET_COLUMNID columnid, byte[] data)
        {
            lock (tableid.Cursor.Db) tableid.Cursor.SetColumn(columnid, data == null ? null : (byte[])data.Clone());
        }

        public static void SetColumn(JET_SESID sesid, JET_TABLEID tableid, JET_COLUMNID columnid, bool data)
            => SetColumn(sesid, tableid, columnid, new[] { data ? (byte)0xFF : (byte)0 });

        public static void SetColumn(JET_SESID sesid, JET_TABLEID tableid, JET_COLUMNID columnid, DateTime data)
            => SetColumn(sesid, tableid, columnid, BitConverter.GetBytes(data.ToOADate()));

        public static void SetColumn(JET_SESID sesid, JET_TABLEID tableid, JET_COLUMNID columnid, double data)
            => SetColumn(sesid, tableid, columnid, BitConverter.GetBytes(data));

        public static void SetColumn(JET_SESID sesid, JET_TABLEID tableid, JET_COLUMNID columnid, float data)
            => SetColumn(sesid, tableid, columnid, BitConverter.GetBytes(data));

        public static void SetColumn(JET_SESID sesid, JET_TABLEID tableid, JET_COLUMNID columnid, int data)
            => SetColumn(sesid, tableid, columnid, BitConverter.GetBytes(data));

        public static void SetColumn(JET_SESID sesid, JET_TABLEID tableid, JET_COLUMNID columnid, short data)
            => SetColumn(sesid, tableid, columnid, BitConverter.GetBytes(data));

        public static void SetColumn(JET_SESID sesid, JET_TABLEID tableid, JET_COLUMNID columnid, byte data)
            => SetColumn(sesid, tableid, columnid, new[] { data });

        public static void SetColumn(JET_SESID sesid, JET_TABLEID tableid, JET_COLUMNID columnid, string data, Encoding encoding)
            => SetColumn(sesid, tableid, columnid, data == null ? null : encoding.GetBytes(data));

        private static T? Retrieve<T>(JET_SESID sesid, JET_TABLEID tableid, JET_COLUMNID columnid, Func<byte[], T> convert) where T : struct
        {
            byte[] value = RetrieveColumn(sesid, tableid, columnid);
            return value == null || value.Length == 0 ? (T?)null : convert(value);
        }

        #endregion
    }
}
