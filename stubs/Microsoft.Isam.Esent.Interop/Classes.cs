// Stand-in for the helper classes of Microsoft.Isam.Esent.Interop (ManagedEsent, the .NET wrapper of ESENT, the
// Windows database engine), which is not served: Instance, Session, Transaction, Update and ColumnStream.
namespace Microsoft.Isam.Esent.Interop
{
    using System;
    using System.Collections.Generic;
    using System.IO;
    using System.Linq;

    /// <summary>
    /// The engine instance: holds the databases attached to it, each loaded once from its file.
    /// </summary>
    public class Instance : IDisposable
    {
        internal readonly Dictionary<string, Database> Databases = new Dictionary<string, Database>();
        internal bool Initialized;

        public Instance(string name) { }

        public void Init() { Initialized = true; }

        /// <summary>
        /// Terminates the instance: its databases are detached; their data stays in their files.
        /// </summary>
        public void Dispose()
        {
            lock (Databases) Databases.Clear();
            Initialized = false;
        }

        public static implicit operator JET_INSTANCE(Instance instance) { return new JET_INSTANCE { Instance = instance }; }
    }

    /// <summary>
    /// A session: its open transactions, each level holding its changes until the outermost commit writes them to the file.
    /// </summary>
    public class Session : IDisposable
    {
        internal readonly Instance Instance;
        private readonly Stack<List<Tuple<Database, Action, byte[]>>> _levels = new Stack<List<Tuple<Database, Action, byte[]>>>();

        public Session(JET_INSTANCE instance)
        {
            if (!instance.Instance.Initialized) throw new EsentErrorException("JET_errNotInitialized");
            Instance = instance.Instance;
        }

        /// <summary>
        /// Ends the session; open transactions roll back.
        /// </summary>
        public void Dispose()
        {
            while (_levels.Count > 0) Rollback();
        }

        public static implicit operator JET_SESID(Session session) { return new JET_SESID { Session = session }; }

        internal void Change(Database db, Action<BinaryWriter> write)
        {
            MemoryStream record = new MemoryStream();
            using (BinaryWriter writer = new BinaryWriter(record)) write(writer);
            byte[] bytes = record.ToArray();
            lock (db)
            {
                Action undo = db.Apply(new BinaryReader(new MemoryStream(bytes)));
                if (_levels.Count == 0) db.Append(new[] { bytes });
                else _levels.Peek().Add(Tuple.Create(db, undo, bytes));
            }
        }

        internal void Begin() { _levels.Push(new List<Tuple<Database, Action, byte[]>>()); }

        internal void Commit()
        {
            List<Tuple<Database, Action, byte[]>> changes = _levels.Pop();
            if (_levels.Count > 0)
            {
                _levels.Peek().AddRange(changes);
                return;
            }
            foreach (IGrouping<Database, Tuple<Database, Action, byte[]>> db in changes.GroupBy(c => c.Item1))
            {
                lock (db.Key) db.Key.Append(db.Select(c => c.Item3));
            }
        }

        internal void Rollback()
        {
            List<Tuple<Database, Action, byte[]>> changes = _levels.Pop();
            for (int i = changes.Count - 1; i >= 0; i--)
            {
                lock (changes[i].Item1) changes[i].Item2();
            }
        }
    }

    public class Transaction : IDisposable
    {
        private readonly Session _session;
        private bool _open;

        public Transaction(JET_SESID sesid)
        {
            _session = sesid.Session;
            _session.Begin();
            _open = true;
        }

        public void Commit(CommitTransactionGrbit grbit)
        {
            _session.Commit();
            _open = false;
        }

        /// <summary>
        /// Rolls back when not committed.
        /// </summary>
        public void Dispose()
        {
            if (_open) _session.Rollback();
            _open = false;
        }
    }

    public class Update : IDisposable
    {
        private readonly Cursor _cursor;

        public Update(JET_SESID sesid, JET_TABLEID tableid, JET_prep prep)
        {
            _cursor = tableid.Cursor;
            lock (_cursor.Db) _cursor.PrepareUpdate(prep);
        }

        public void Save()
        {
            lock (_cursor.Db) _cursor.SaveUpdate();
        }

        /// <summary>
        /// Cancels the update when not saved.
        /// </summary>
        public void Dispose() { _cursor.CancelUpdate(); }
    }

    /// <summary>
    /// Reads a column of the cursor's current row at the time of each read.
    /// </summary>
    public class ColumnStream : Stream
    {
        private readonly JET_TABLEID _tableid;
        private readonly JET_COLUMNID _columnid;

        public ColumnStream(JET_SESID sesid, JET_TABLEID tableid, JET_COLUMNID columnid)
        {
            _tableid = tableid;
            _columnid = columnid;
        }

        public override bool CanRead { get { return true; } }
        public override bool CanSeek { get { return true; } }
        public override bool CanWrite { get { return false; } }
        public override long Position { get; set; }

        public override long Length
        {
            get { lock (_tableid.Cursor.Db) return (_tableid.Cursor.Current.Get(_columnid.Value) ?? new byte[0]).Length; }
        }

        public override int Read(byte[] buffer, int offset, int count)
        {
            lock (_tableid.Cursor.Db)
            {
                byte[] value = _tableid.Cursor.Current.Get(_columnid.Value) ?? new byte[0];
                int n = (int)Math.Max(0, Math.Min(count, value.Length - Position));
                Array.Copy(value, Position, buffer, offset, n);
                Position += n;
                return n;
            }
        }

        public override long Seek(long offset, SeekOrigin origin)
        {
            return Position = offset + (origin == SeekOrigin.Begin ? 0 : origin == SeekOrigin.Current ? Position : Length);
        }

        public override void Flush() { }

        public override void SetLength(long value) { throw new NotSupportedException(); }

        public override void Write(byte[] buffer, int offset, int count) { throw new NotSupportedException(); }
    }
}
