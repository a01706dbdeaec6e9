/*
 * Represents one file transfer row for the UI, filled from a stored procedure record and
 * identified by its numeric id. FillFromRecord checks the expected column names, then reads each
 * column with a fallback for database nulls. The parameterless constructor exists for JSON
 * deserialization, and the internal one hands a data access provider to the base class.
 */
using System;
using System.Data;
using ObdeRen.DataAccess;
using PRILEVEX.DataLayer;
using PRILEVEX.DataLayer.Schema.Types;
using PRILEVEX.Logging;

namespace PRILEVEX.UiDataViews
{
    public class FilesTransferView : DataAccessAware, RecordFillable, IdAble
    {
        public long Id { get; set; }
        public string Sender { get; set; }
        public string Subject { get; set; }
        public string Recipient { get; set; }
        public DateTime Received { get; set; }
        public int AvailableFileCount { get; set; }
        public AgentType Source { get; set; }
        public ExpirationStatus Expiration { get; protected set; }
        public bool IsUnread { get; set; }

        // This is to support Json deserialization.
        public FilesTransferView()
            : base( null )
        {
        }

        internal FilesTransferView( DataAccessProvider dataProvider )
            : base( dataProvider )
        {
        }

        void RecordFillable.FillFromRecord( IDataRecord dataRecord )
        {
            // Only columns 0 to 7 and column 14 are checked, using exact, case-sensitive names.
            // Columns 8 to 13 are neither validated nor read here, so the result is expected to
            // have at least 15 columns.
            if ( dataRecord.GetName(0) != "id" ||
                 dataRecord.GetName(1) != "sender" ||
                 dataRecord.GetName(2) != "subject" ||
                 dataRecord.GetName(3) != "recipient" ||
                 dataRecord.GetName(4) != "received" ||
                 dataRecord.GetName(5) != "availableFileCount" ||
                 dataRecord.GetName(6) != "source" ||
                 dataRecord.GetName(7) != "expirationStatus" ||
                 dataRecord.GetName(14) != "isUnread" )
            {
                throw MftContext.ForDataLayer.UnexpectedColumnNameFromStoredProcedure("FilesTransferView").ToDataLayerException();
            }

            // The id is read as a 32-bit integer and widened into the long property.
            Id = dataRecord[0] == DBNull.Value
                ? 0
                : dataRecord.GetInt32( 0 );

            Sender = dataRecord[1] == DBNull.Value
                ? null
                : dataRecord.GetString( 1 );

            Subject = dataRecord[2] == DBNull.Value
                ? null
                : dataRecord.GetString( 2 );

            Recipient = dataRecord[3] == DBNull.Value
                ? null
                : dataRecord.GetString( 3 );
            
            // A null received time falls back to a fixed date instead of DateTime.MinValue.
            Received = dataRecord[4] == DBNull.Value
                ? new DateTime(1980, 1, 1) 
                : dataRecord.GetDateTime( 4 );

            AvailableFileCount = dataRecord[5] == DBNull.Value
                ? 0
                : dataRecord.GetInt32( 5 );

            Source = (AgentType)(dataRecord[6] == DBNull.Value
                ? 0
                : dataRecord.GetInt32(6));

            // The status is stored as a byte, and a null falls back to the value 3 cast to
            // ExpirationStatus. Because Expiration has a protected setter, this fill is where the
            // class itself assigns it.
            Expiration = (ExpirationStatus) (dataRecord[7] == DBNull.Value
                ? 3
                : dataRecord.GetByte( 7));

            // The row counts as unread when the column is null or holds 1. Any other byte, such as
            // 0, means it has been read.
            IsUnread = dataRecord[14] == DBNull.Value
                ? true
                : dataRecord.GetByte( 14 ) == 1;
        }

        public long GetId()
        {
            return Id;
        }
    }
}
