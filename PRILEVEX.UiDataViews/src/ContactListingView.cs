/*
 * Represents one row of a contact listing, read from a stored procedure result and used for
 * display and JSON exchange. FillFromRecord first checks the column layout. It then maps null
 * columns to defaults, joins the first and last names, and parses a packed conflict string into a
 * cause and a title. The raw UserStatus is hidden from serialization. In its place, lowercase
 * "true"/"false" strings and a caption and action pair are derived from the status and user type
 * to choose which action the UI offers.
 */
using System;
using System.Data;
using System.Web.Script.Serialization;
using ObdeRen.DataAccess;
using ObdeRen.Util;
using PRILEVEX.DataLayer;
using PRILEVEX.DataLayer.Schema.Types;
using PRILEVEX.Logging;

namespace PRILEVEX.UiDataViews
{
    public class ContactListingView : DataAccessAware, RecordFillable, IdAble
    {
        public long Id { get; set; }
        public string Name { get; set; }
        public string Company { get; set; }
        public string EmailAddress { get; set; }
        public YesNoByte IsAdManaged { get; set; }

        [ScriptIgnore]
        public virtual UserStatus UserStatus { get; set; }

        /// <summary>
        /// Returns lowercase "true" or "false", because bool.ToString gives "True" or "False".
        /// Disabling is offered for every status except Disabled.
        /// </summary>
        public string CanDisable
        {
            get { return (UserStatus != UserStatus.Disabled).ToString().ToLower(); }
        }

        /// <summary>
        /// Enabling is offered for every status except Active, so a PendingRegistration contact
        /// reports both CanDisable and CanEnable as "true".
        /// </summary>
        public string CanEnable
        {
            get { return (UserStatus != UserStatus.Active).ToString().ToLower(); }
        }

        public string CanSendActivation
        {
            get { return (UserStatus == UserStatus.PendingRegistration).ToString().ToLower(); }
        }

        public string UserStatusString
        {
            get { return UserStatus.ToString(); }
        }

        public string UserName { get; set; }

        /// <summary>
        /// Picks the button text from the user type first, then the status. An invitation offers
        /// Delete only when it is disabled. A customer contact maps Disabled, Active and
        /// PendingRegistration to Enable, Disable and the resend text. Every other combination
        /// returns an empty string.
        /// </summary>
        public string ActionCaption
        {
            get
            {
                if ( UserType.IsEqualTo( UserType.Invitation ) )
                {
                    switch ( UserStatus )
                    {
                        case UserStatus.Disabled:
                            return "Delete";
                    }
                }
                else if ( UserType.IsEqualTo( UserType.CustomerContact ) )
                {
                    switch ( UserStatus )
                    {
                        case UserStatus.Disabled:
                            return "Enable";

                        case UserStatus.Active:
                            return "Disable";

                        case UserStatus.PendingRegistration:
                            return "Resend activation link";
                    }
                }

                return "";
            }
        }

        /// <summary>
        /// Mirrors ActionCaption case for case but returns an action identifier instead of text.
        /// The two must change together, and they differ only for the pending case, which gives
        /// "ResendActivation" with no spaces.
        /// </summary>
        public string ActionUrl
        {
            get
            {
                if (UserType.IsEqualTo(UserType.Invitation))
                {
                    switch (UserStatus)
                    {
                        case UserStatus.Disabled:
                            return "Delete";
                    }
                }
                else if (UserType.IsEqualTo(UserType.CustomerContact))
                {
                    switch (UserStatus)
                    {
                        case UserStatus.Disabled:
                            return "Enable";

                        case UserStatus.Active:
                            return "Disable";

                        case UserStatus.PendingRegistration:
                            return "ResendActivation";
                    }
                }

                return "";
            }
        }

        public long ManagerId { get; set; }
        public UserType UserType { get; set; }
        public string CauseOfConflict { get; set; }
        public string ConflictTitle { get; set; }

        public ContactListingView()
            : base( null )
        {
            // This is to support Json deserialization.
        }

        internal ContactListingView( DataAccessProvider dataProvider )
            : base( dataProvider )
        {
        }

        void RecordFillable.FillFromRecord( IDataRecord dataRecord )
        {
            // Columns are checked by position and exact name, and only the first one is compared
            // without case. Any mismatch, such as a reordered result, stops the fill with a
            // data-layer exception before any property is set.
            if ( dataRecord.GetName( 0 ).ToLower() != "id" ||
                 dataRecord.GetName( 1 ) != "firstName" ||
                 dataRecord.GetName( 2 ) != "surname" ||
                 dataRecord.GetName( 3 ) != "company" ||
                 dataRecord.GetName( 4 ) != "emailAddress" ||
                 dataRecord.GetName( 5 ) != "status" ||
                 dataRecord.GetName( 6 ) != "type" ||
                 dataRecord.GetName( 7 ) != "managerId" ||
                 dataRecord.GetName( 8 ) != "isAdManaged" ||
                 dataRecord.GetName( 9 ) != "rawConflict" ||
                 dataRecord.GetName( 10 ) != "userName" )
            {
                throw MftContext.ForDataLayer.UnexpectedColumnNameFromStoredProcedure( "ContactListingView" ).ToDataLayerException();
            }

            // Each null column falls back to a default: 0 for numbers, an empty string for text,
            // and No for the AD flag. For the name, a first name "Ann" with a null surname becomes
            // "Ann " and then "Ann" after trimming, and two nulls give an empty name.
            Id = dataRecord[0] == DBNull.Value
                ? 0
                : dataRecord.GetInt64( 0 );

            // Trim it in case either of the string is null.
            Name = (
                (dataRecord[1] == DBNull.Value ? "" : dataRecord.GetString(1)) + 
                " " +
                (dataRecord[2] == DBNull.Value ? "" : dataRecord.GetString(2))
                ).Trim();

            Company = dataRecord[3] == DBNull.Value
                ? ""
                : dataRecord.GetString( 3 );

            EmailAddress = dataRecord[4] == DBNull.Value
                ? ""
                : dataRecord.GetString( 4 );

            // A null status or type becomes the enum's zero value after the cast.
            UserStatus = (UserStatus) (dataRecord[5] == DBNull.Value
                ? 0
                : dataRecord.GetInt32( 5 ));

            UserType = (UserType) (dataRecord[6] == DBNull.Value
                ? 0 
                : dataRecord.GetInt32(6));

            ManagerId = dataRecord[7] == DBNull.Value
                ? 0
                : dataRecord.GetInt64( 7 );

            // The AD flag is read as a single byte and cast straight to YesNoByte.
            IsAdManaged = dataRecord[8] == DBNull.Value
                ? YesNoByte.No
                : (YesNoByte) dataRecord.GetByte( 8 );

            var rawConflict = dataRecord[9] == DBNull.Value
                ? ""
                : dataRecord.GetString( 9 );

            // The conflict column is parsed as a name-value string, and a null column is parsed as
            // an empty one. The cause and title are then read from it by key.
            var conflict = new NameValueCollectionString( rawConflict );

            CauseOfConflict = conflict.GetString( "CauseOfConflict" );

            if ( !String.IsNullOrWhiteSpace( CauseOfConflict ) )
            {
                // The match is the two characters backslash and n, not a real newline, so escaped
                // line breaks in the stored cause become HTML breaks for display.
                CauseOfConflict = CauseOfConflict.Replace( "\\n", "<br />" );
            }

            ConflictTitle = conflict.GetString( "Title" );

            UserName = dataRecord[10] == DBNull.Value
                ? ""
                : dataRecord.GetString( 10 );
        }

        public long GetId()
        {
            return Id;
        }
    }
}
