/*
 * Holds one file row as read-only properties, filled from a data record whose columns must arrive
 * with fixed names in a fixed order. The data layer fills it through the explicit RecordFillable
 * method, and GetId exposes the same Id for the IdAble interface.
 */
using System;
using System.Text;
using System.Data;
using ObdeRen.DataAccess;
using PRILEVEX.Logging;
using PRILEVEX.DataLayer;
using PRILEVEX.DataLayer.Schema.Types;
using ObdeRen.Formatting;

namespace PRILEVEX.UiDataViews
{
	public class FileView : DataAccessAware, RecordFillable, IdAble
	{

		public Int64 Id { get; protected set; }
		public string FileName { get; protected set; }
		public Int64 Size { get; protected set; }
		public DateTime ExpireDate { get; protected set; }
		public Int32 MaxDownloads { get; protected set; }
		public Int32 UsedDownloads { get; protected set; }
		public Int32 RemainingDownloads { get; protected set; }
		public String Guid { get; protected set; }
        public string NiceSize { get { return FileSize.ToNiceSize(Size); } }
		public ExpirationStatus Expiration { get; protected set; }
		public YesNoByte IsPhysicallyDeleted { get; protected set; }

        /// <summary>
        /// The public parameterless constructor gives the base a null data provider; only the
        /// internal constructor below carries a real one.
        /// </summary>
        public FileView() : base(null) { }

        internal FileView(DataAccessProvider dataProvider)
			: base(dataProvider)
		{

		}

		void RecordFillable.FillFromRecord(IDataRecord dataRecord)
		{
			// Rejects the record unless the first ten column names match exactly and in this
			// order, because every read below goes by position; a renamed or reordered column
			// throws a data layer exception instead of filling the wrong fields.
			if (dataRecord.GetName(0) != "id"
				 || dataRecord.GetName(1) != "fileName"
				 || dataRecord.GetName(2) != "size"
				 || dataRecord.GetName(3) != "expireDate"
				 || dataRecord.GetName(4) != "maxDownloads"
				 || dataRecord.GetName(5) != "usedDownloads"
				 || dataRecord.GetName(6) != "remainingDownloads" 
				 || dataRecord.GetName(7) != "guid"
				 || dataRecord.GetName(8) != "expirationStatus"
				 || dataRecord.GetName(9) != "isPhysicallyDeleted")
			{
				throw MftContext.ForDataLayer.UnexpectedColumnNameFromStoredProcedure("FileView").ToDataLayerException();
			}
			// Each column falls back to a default on DBNull: zero for numbers, null for strings,
			// and a fixed date built in code for ExpireDate.
			this.Id = (Int64)(dataRecord[0] != DBNull.Value ? dataRecord.GetInt32(0) : 0);
			this.FileName = (string)(dataRecord[1] != DBNull.Value ? dataRecord.GetString(1) : null);
			this.Size = (Int64)(dataRecord[2] != DBNull.Value ? dataRecord.GetInt32(2) : 0);
			this.ExpireDate = (DateTime)(dataRecord[3] != DBNull.Value ? dataRecord.GetDateTime(3) : new DateTime(1980, 1, 1));
			this.MaxDownloads = (Int32)(dataRecord[4] != DBNull.Value ? dataRecord.GetInt32(4) : 0);
			this.UsedDownloads = (Int32)(dataRecord[5] != DBNull.Value ? dataRecord.GetInt32(5) : 0);
			this.RemainingDownloads = (Int32)(dataRecord[6] != DBNull.Value ? dataRecord.GetInt32(6) : 0);
			this.Guid = (String)(dataRecord[7] != DBNull.Value ? dataRecord.GetString(7) : null);
			// The byte columns are cast straight to their enums, so a null status becomes Unknown
			// and a null deletion flag becomes No.
			this.Expiration = (ExpirationStatus)(dataRecord[8] == DBNull.Value ? (byte)ExpirationStatus.Unknown : dataRecord.GetByte(8));
			this.IsPhysicallyDeleted = (YesNoByte)(dataRecord[9] == DBNull.Value ? (byte)YesNoByte.No : dataRecord.GetByte(9));

		}

		public Int64 GetId()
		{
			return Id;
		}
	}
}
