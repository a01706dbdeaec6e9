// Stand-in for the handles, enums, column types and errors of Microsoft.Isam.Esent.Interop (ManagedEsent, the .NET
// wrapper of ESENT, the Windows database engine), which is not served. Only the members the agent storage calls.
namespace Microsoft.Isam.Esent.Interop
{
    using System;

    public struct JET_INSTANCE { internal Instance Instance; }

    public struct JET_SESID { internal Session Session; }

    public struct JET_DBID { internal Database Database; }

    public struct JET_TABLEID { internal Cursor Cursor; }

    public struct JET_COLUMNID { internal int Value; }

    public enum JET_coltyp { Nil, Bit, UnsignedByte, Short, Long, Currency, IEEESingle, IEEEDouble, DateTime, Binary, Text, LongBinary, LongText }

    public enum JET_CP { None = 0, Unicode = 1200, ASCII = 1252 }

    public enum JET_prep { Insert = 0, Replace = 2 }

    public enum OpenTableGrbit { None = 0 }

    public enum MakeKeyGrbit { None = 0, NewKey = 1 }

    public enum SeekGrbit { SeekEQ = 1 }

    [Flags]
    public enum SetIndexRangeGrbit { None = 0, RangeInclusive = 1, RangeUpperLimit = 2 }

    public enum CommitTransactionGrbit { None = 0 }

    public enum CreateDatabaseGrbit { None = 0 }

    public enum AttachDatabaseGrbit { None = 0 }

    public enum OpenDatabaseGrbit { None = 0 }

    public enum CreateIndexGrbit { None = 0 }

    public class JET_COLUMNDEF
    {
        public JET_coltyp coltyp { get; set; }
        public JET_CP cp { get; set; }
    }

    public class ColumnInfo
    {
        internal ColumnInfo(string name, int columnid, JET_coltyp coltyp, JET_CP cp)
        {
            Name = name;
            Columnid = new JET_COLUMNID { Value = columnid };
            Coltyp = coltyp;
            Cp = cp;
        }

        public string Name { get; private set; }
        public JET_COLUMNID Columnid { get; private set; }
        public JET_coltyp Coltyp { get; private set; }
        public JET_CP Cp { get; private set; }
    }

    public class EsentErrorException : Exception
    {
        public EsentErrorException(string message) : base(message) { }
    }

    public class EsentTableDuplicateException : EsentErrorException
    {
        public EsentTableDuplicateException(string table) : base("JET_errTableDuplicate: " + table) { }
    }
}
