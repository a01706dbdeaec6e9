/*
 * Maps license records to objects and back through stored procedures on a DataAccessProvider, and
 * keeps three license config records in step with the stored licenses. Insert, Update and the
 * static Delete each call OnAfterAnyWrite once the procedure has run. That call reloads every
 * license, keeps those that are currently valid, and writes each resource's unlimited flag and
 * summed count into the UserLicense, AgentLicense and WidgetLicense configs.
 * RecomputeLicencesBasedOnTheirSerials rebuilds every stored license's fields from its serial
 * through Licenser, updates each one, then recomputes the configs. Reads pass through
 * FillFromRecord, which checks column count and names before copying values and substitutes
 * defaults for database nulls.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Text;
using ObdeRen.DataAccess;
using ObdeRen.LoggingAndExceptions;
using PRILEVEX.Conditions;
using PRILEVEX.DataLayer.Schema.Types;
using PRILEVEX.DataLayer.Schema.Configs;
using PRILEVEX.DataLayer.Providers;
using PRILEVEX.Licensing;
using PRILEVEX.Localization;
using PRILEVEX.Logging;

namespace PRILEVEX.DataLayer.Schema
{
    /// <summary>
    /// Persistable license row; the interfaces let the generic reader fill it from a record and let
    /// callers read its id as a long through GetId.
    /// </summary>
    public class License : DataAccessAware, RecordFillable, IdAble
    {
        #region Database Attributes.
        /// <summary>
        /// Only Insert (unless keepOldId is true), the internal constructor and FillFromRecord
        /// assign this; Update, Reload and Delete all address the row by it.
        /// </summary>
        public int Id { get; protected set; }
        public string Serial { get; set; }
        /// <summary>
        /// Each SetX method assigns its property and returns this, so setters can be chained before
        /// Insert or Update.
        /// </summary>
        public License SetSerial( string serial )
        {
            Serial = serial;
            return this;
        }
        /// <summary>
        /// Sent to the procedures as Int32 and read back with GetInt32 plus a cast, so the enum's
        /// numeric values are what the database stores.
        /// </summary>
        public LicenseType Type { get; set; }
        public License SetType( LicenseType type )
        {
            Type = type;
            return this;
        }
        /// <summary>
        /// When this is No, IsValid ignores ExpirationDate entirely and Description omits the
        /// expiry text.
        /// </summary>
        public YesNoByte HasTimeLimit { get; set; }
        public License SetHasTimeLimit( YesNoByte hasTimeLimit )
        {
            HasTimeLimit = hasTimeLimit;
            return this;
        }
        /// <summary>
        /// Only meaningful when HasTimeLimit is Yes; a null read from the database becomes 1
        /// January 1980.
        /// </summary>
        public DateTime ExpirationDate { get; set; }
        public License SetExpirationDate( DateTime expirationDate )
        {
            ExpirationDate = expirationDate;
            return this;
        }
        /// <summary>
        /// Still added to the UserLicense config total when IsUnlimitedUsers is Yes, since
        /// UpdateConfigLicenses sums counts without checking the flag.
        /// </summary>
        public int LicensedUserCount { get; set; }
        public License SetLicensedUserCount( int licensedUserCount )
        {
            LicensedUserCount = licensedUserCount;
            return this;
        }
        public int LicensedAgentCount { get; set; }
        public License SetLicensedAgentCount( int licensedAgentCount )
        {
            LicensedAgentCount = licensedAgentCount;
            return this;
        }
        public int LicensedWidgetCount { get; set; }
        public License SetLicensedWidgetCount( int licensedWidgetCount )
        {
            LicensedWidgetCount = licensedWidgetCount;
            return this;
        }
        /// <summary>
        /// YesNoByte flags go to the procedures as DbType.Byte and are turned into bool with ToBool
        /// wherever they are tested.
        /// </summary>
        public YesNoByte IsUnlimitedWidgets { get; set; }
        public License SetIsUnlimitedWidgets( YesNoByte isUnlimitedWidgets )
        {
            IsUnlimitedWidgets = isUnlimitedWidgets;
            return this;
        }
        public YesNoByte IsUnlimitedAgents { get; set; }
        public License SetIsUnlimitedAgents( YesNoByte isUnlimitedAgents )
        {
            IsUnlimitedAgents = isUnlimitedAgents;
            return this;
        }
        public YesNoByte IsUnlimitedUsers { get; set; }
        public License SetIsUnlimitedUsers( YesNoByte isUnlimitedUsers )
        {
            IsUnlimitedUsers = isUnlimitedUsers;
            return this;
        }
        #endregion
        /// <summary>Default constructor.</summary>
        public License() : base( null ) { }
        /// <summary>Constructor which sets the DataAccessProvider.</summary>
        public License( DataAccessProvider dataProvider ) : base( dataProvider ) { }
        /// <summary>Constructor which initializes all the variables and <see cref="DataAccessProvider"/>.</summary>
        internal License( int id, string serial, LicenseType type, YesNoByte hasTimeLimit, DateTime expirationDate, int licensedUserCount, int licensedAgentCount, int licensedWidgetCount, YesNoByte isUnlimitedWidgets, YesNoByte isUnlimitedAgents, YesNoByte isUnlimitedUsers, DataAccessProvider dataProvider ) : base( dataProvider )
        {
            // Copies every column value as given; nothing is validated here, unlike
            // FillFromRecord.
            Id = id;
            Serial = serial;
            Type = type;
            HasTimeLimit = hasTimeLimit;
            ExpirationDate = expirationDate;
            LicensedUserCount = licensedUserCount;
            LicensedAgentCount = licensedAgentCount;
            LicensedWidgetCount = licensedWidgetCount;
            IsUnlimitedWidgets = isUnlimitedWidgets;
            IsUnlimitedAgents = isUnlimitedAgents;
            IsUnlimitedUsers = isUnlimitedUsers;
        }
        #region Operative Methods
        /// <summary>Inserts this License object into the database.</summary>
        /// <param name="keepOldId">If true, then the Id property is not modified by retreiving an identity value from the database.</param>
        /// <returns>The newly assigned identity (Id) of this object.</returns>
        public int Insert( bool keepOldId = false )
        {
            try
            {
                // The insert procedure gets every column except id, which the database assigns and
                // returns as a scalar.
                StoredProcedure command = underlyingDataAccessProvider.PrepareStoredProcedure( "mftLicenseInsert" );
                command.AddParam( "serial", DbType.String, Serial );
                command.AddParam( "type", DbType.Int32, Type );
                command.AddParam( "hasTimeLimit", DbType.Byte,  HasTimeLimit );
                command.AddParam( "expirationDate", DbType.DateTime, ExpirationDate );
                command.AddParam( "licensedUserCount", DbType.Int32, LicensedUserCount );
                command.AddParam( "licensedAgentCount", DbType.Int32, LicensedAgentCount );
                command.AddParam( "licensedWidgetCount", DbType.Int32, LicensedWidgetCount );
                command.AddParam( "isUnlimitedWidgets", DbType.Byte,  IsUnlimitedWidgets );
                command.AddParam( "isUnlimitedAgents", DbType.Byte,  IsUnlimitedAgents );
                command.AddParam( "isUnlimitedUsers", DbType.Byte,  IsUnlimitedUsers );
                int id = command.ExecuteScalarToInt();
                // Configs are recomputed from all stored licenses, so the new row's counts take
                // effect right away if it is valid; the id argument is not used by
                // OnAfterAnyWrite.
                OnAfterAnyWrite( id, underlyingDataAccessProvider );
                // With keepOldId true the new identity is only returned, so this object keeps
                // addressing its previous Id.
                if (!keepOldId) Id = id;
                return id;
            }
            catch (DataAccessException ex) { throw MftContext.ForDataLayer.FailedToExecuteStoredProcedure( "mftLicenseInsert", ex ).ToDataLayerException(); }
        }
        /// <summary>Update the database with the state of this License object.</summary>
        public virtual void Update()
        {
            try
            {
                StoredProcedure command = underlyingDataAccessProvider.PrepareStoredProcedure( "mftLicenseUpdate" );
                command.AddParam( "id", DbType.Int32, Id );
                command.AddParam( "serial", DbType.String, Serial );
                command.AddParam( "type", DbType.Int32, Type );
                command.AddParam( "hasTimeLimit", DbType.Byte,  HasTimeLimit );
                command.AddParam( "expirationDate", DbType.DateTime, ExpirationDate );
                command.AddParam( "licensedUserCount", DbType.Int32, LicensedUserCount );
                command.AddParam( "licensedAgentCount", DbType.Int32, LicensedAgentCount );
                command.AddParam( "licensedWidgetCount", DbType.Int32, LicensedWidgetCount );
                command.AddParam( "isUnlimitedWidgets", DbType.Byte,  IsUnlimitedWidgets );
                command.AddParam( "isUnlimitedAgents", DbType.Byte,  IsUnlimitedAgents );
                command.AddParam( "isUnlimitedUsers", DbType.Byte,  IsUnlimitedUsers );
                int rowsAffected = command.ExecuteNonQuery();
                // Configs are recomputed before the row count is checked, so they are refreshed
                // even when the update then throws for affecting zero or several rows.
                OnAfterAnyWrite( Id, underlyingDataAccessProvider );
                // Exactly one row must change; any other count becomes a data layer exception
                // naming the procedure and the count.
                if (rowsAffected != 1)
                    throw MftContext.ForDataLayer.WrongNumberOfRowsAffectedByStoredProcedure( "mftLicenseUpdate", rowsAffected ).ToDataLayerException();
            }
            catch (DataAccessException ex) { throw MftContext.ForDataLayer.FailedToExecuteStoredProcedure( "mftLicenseUpdate", ex ).ToDataLayerException(); }
        }
        /// <summary>Retrieve the state of this License object from the database again. This object must already exist in the database.</summary>
        /// <returns>The same License object (this one) whose properties were just updated with the state of the database.</returns>
        public virtual License Reload()
        {
            // Fetches a fresh copy by Id and copies its columns onto this instance; Id and the
            // data provider stay unchanged.
            License reloaded = License.GetById( Id, underlyingDataAccessProvider );
            Serial = reloaded.Serial;
            Type = reloaded.Type;
            HasTimeLimit = reloaded.HasTimeLimit;
            ExpirationDate = reloaded.ExpirationDate;
            LicensedUserCount = reloaded.LicensedUserCount;
            LicensedAgentCount = reloaded.LicensedAgentCount;
            LicensedWidgetCount = reloaded.LicensedWidgetCount;
            IsUnlimitedWidgets = reloaded.IsUnlimitedWidgets;
            IsUnlimitedAgents = reloaded.IsUnlimitedAgents;
            IsUnlimitedUsers = reloaded.IsUnlimitedUsers;
            // Returns this, so a reload can be chained with other calls.
            return this;
        }
        /// <summary>Deletes this License object from the database. This License object must have already been in the database.</summary>
        public void Delete()
        {
            // Delegates to the static Delete with this object's provider; the object keeps its Id
            // and property values afterwards.
            License.Delete( Id, underlyingDataAccessProvider );
        }
        #endregion
        #region Database stored procedure calls
        /// <summary>Deletes the License object with a given identity (id).</summary>
        /// <param name="id">The identification of the object to delete from the database.</param>
        /// <param name="daProvider">The DataAccessProvider which connects to the database.</param>
        static internal void Delete( int id, DataAccessProvider daProvider ) 
        {
            try
            {
                StoredProcedure command = daProvider.PrepareStoredProcedure( "mftLicenseDelete" );
                command.AddParam( "id", DbType.Int32, id );
                int rowsAffected = command.ExecuteNonQuery();
                // Runs after the delete so the removed license no longer counts toward the config
                // totals.
                OnAfterAnyWrite( id, daProvider );
                if (rowsAffected != 1)
                    throw MftContext.ForDataLayer.WrongNumberOfRowsAffectedByStoredProcedure( "mftLicenseDelete", rowsAffected ).ToDataLayerException();
            }
            catch (DataAccessException ex) { throw MftContext.ForDataLayer.FailedToExecuteStoredProcedure( "mftLicenseDelete", ex ).ToDataLayerException(); }
        }
        /// <summary>Selects the License object with a given identity (id).</summary>
        /// <param name="id">The identification of the License object to return.</param>
        /// <param name="daProvider">The DataAccessProvider which connects to the database.</param>
        /// <returns>The License object (or null) of a particular identification.</returns>
        static internal License GetById( int id, DataAccessProvider daProvider ) 
        {
            try
            {
                StoredProcedure command = daProvider.PrepareStoredProcedure( "mftLicenseSelectById" );
                command.AddParam( "id", DbType.Int32, id );
                // Reads at most one License from the result; the doc comment above allows a null
                // result when no row matches.
                return command.ExecuteReaderToOne< License, FillerFromRecord <License>>();
            }
            catch (DataAccessException ex) { throw MftContext.ForDataLayer.FailedToExecuteStoredProcedure( "mftLicenseSelectById", ex ).ToDataLayerException(); }
        }

        /// <summary>
        /// Unlike the other selects, a DataAccessException here yields an empty list, so a failed
        /// query looks the same as a serial with no match.
        /// </summary>
        static internal List< License > GetBySerial( string Serial, DataAccessProvider daProvider )
        {
            try
            {
                StoredProcedure command = daProvider.PrepareStoredProcedure( "mftLicenseSelectBySerial" );
                command.AddParam( "serial", DbType.String, Serial );
                return command.ExecuteReaderTo< License, FillerFromRecord<License>>();
            }
            catch (DataAccessException) { return new List<License>(); }

        }

        /// <summary>Selects all License objects.</summary>
        /// <param name="daProvider">The DataAccessProvider which connects to the database.</param>
        /// <returns>A list of License objects.</returns>
        static internal List< License > GetAll( DataAccessProvider daProvider ) 
        {
            try
            {
                StoredProcedure command = daProvider.PrepareStoredProcedure( "mftLicenseSelectAll" );
                // Every License row, valid or expired; UpdateConfigLicenses and
                // RecomputeLicencesBasedOnTheirSerials filter or rewrite this list themselves.
                return command.ExecuteReaderTo< License, FillerFromRecord <License>>();
            }
            catch (DataAccessException ex) { throw MftContext.ForDataLayer.FailedToExecuteStoredProcedure( "mftLicenseSelectAll", ex ).ToDataLayerException(); }
        }
        #endregion
        #region RecordFillable
        /// <summary>Fills this License object from the IDataRecord. The fields in IDataRecord must match up in position and DbType to this object's properties.</summary>
        void RecordFillable.FillFromRecord( IDataRecord dataRecord )
        {
            // At least 11 columns are required; extra columns past index 10 are allowed and
            // ignored.
            if (dataRecord.FieldCount < 11) throw MftContext.ForDataLayer.UnexpectedColumnCountFromStoredProcedure( "License", "11", dataRecord.FieldCount.ToString() ).ToDataLayerException();
            // Columns are matched by position and exact, case-sensitive name, so reordering or
            // renaming a column in the select procedures makes every read fail.
            if ((dataRecord.GetName( 0 ) != "id") ||
                (dataRecord.GetName( 1 ) != "serial") ||
                (dataRecord.GetName( 2 ) != "type") ||
                (dataRecord.GetName( 3 ) != "hasTimeLimit") ||
                (dataRecord.GetName( 4 ) != "expirationDate") ||
                (dataRecord.GetName( 5 ) != "licensedUserCount") ||
                (dataRecord.GetName( 6 ) != "licensedAgentCount") ||
                (dataRecord.GetName( 7 ) != "licensedWidgetCount") ||
                (dataRecord.GetName( 8 ) != "isUnlimitedWidgets") ||
                (dataRecord.GetName( 9 ) != "isUnlimitedAgents") ||
                (dataRecord.GetName( 10 ) != "isUnlimitedUsers") )
                throw MftContext.ForDataLayer.UnexpectedColumnNameFromStoredProcedure( "License" ).ToDataLayerException();
            // Database nulls become defaults: 0 for ints, enums and flags, null for Serial, and 1
            // January 1980 for the date.
            Id = dataRecord[ 0 ] != DBNull.Value ? dataRecord.GetInt32( 0 ) : (int)0;
            Serial = dataRecord[ 1 ] != DBNull.Value ? dataRecord.GetString( 1 ) : null;
            Type = dataRecord[ 2 ] != DBNull.Value ? (LicenseType)dataRecord.GetInt32( 2 ) : (LicenseType)0;
            HasTimeLimit = dataRecord[ 3 ] != DBNull.Value ? (YesNoByte)dataRecord.GetByte( 3 ) : (YesNoByte)0;
            // A null date with HasTimeLimit Yes gives a long-past expiry, so IsValid reports that
            // license as expired.
            ExpirationDate = dataRecord[ 4 ] != DBNull.Value ? dataRecord.GetDateTime( 4 ) : new DateTime( 1980, 1, 1 );
            LicensedUserCount = dataRecord[ 5 ] != DBNull.Value ? dataRecord.GetInt32( 5 ) : (int)0;
            LicensedAgentCount = dataRecord[ 6 ] != DBNull.Value ? dataRecord.GetInt32( 6 ) : (int)0;
            LicensedWidgetCount = dataRecord[ 7 ] != DBNull.Value ? dataRecord.GetInt32( 7 ) : (int)0;
            IsUnlimitedWidgets = dataRecord[ 8 ] != DBNull.Value ? (YesNoByte)dataRecord.GetByte( 8 ) : (YesNoByte)0;
            IsUnlimitedAgents = dataRecord[ 9 ] != DBNull.Value ? (YesNoByte)dataRecord.GetByte( 9 ) : (YesNoByte)0;
            IsUnlimitedUsers = dataRecord[ 10 ] != DBNull.Value ? (YesNoByte)dataRecord.GetByte( 10 ) : (YesNoByte)0;
        }

        /// <summary>
        /// Widens the int Id to long for the IdAble contract.
        /// </summary>
        public long GetId()
        {
            return Id;
        }

        #endregion

        #region Other properties

        /// <summary>
        /// Builds text such as "{Unlimited} {Users}, 5 {Widgets}, {ExpiresOn} &lt;short date&gt;"
        /// for unlimited users, no agents, 5 widgets and a time limit; the braced tokens are
        /// emitted as literal text here.
        /// </summary>
        public string Description
        {
            get
            {
                List<string> strs = new List<string>();

                // A resource appears only if it is unlimited or has a positive count; zero or
                // negative counts without the flag are left out.
                if( IsUnlimitedUsers.ToBool() || LicensedUserCount > 0 )
                    strs.Add( ( IsUnlimitedUsers.ToBool() ? "{Unlimited}" : LicensedUserCount.ToString() ) + " {Users}" );
                
                if( IsUnlimitedAgents.ToBool() || LicensedAgentCount > 0)
                    strs.Add( ( IsUnlimitedAgents.ToBool() ? "{Unlimited}" : LicensedAgentCount.ToString() ) + " {ExchangeAgentsSection}" );
                
                if (IsUnlimitedWidgets.ToBool() || LicensedWidgetCount > 0)
                    strs.Add( ( IsUnlimitedWidgets.ToBool() ? "{Unlimited}" : LicensedWidgetCount.ToString() ) + " {Widgets}" );

                StringBuilder description = new StringBuilder("");
                // Aggregate throws on an empty sequence, so the count check substitutes "nothing";
                // a time-limited license with no resources gives "nothing, {ExpiresOn} ...".
                description.Append(strs.Count > 0 ? strs.Aggregate( ( accu, item ) => accu + ", " + item ) : "nothing");
                // The date is formatted with ToShortDateString, so its appearance follows the
                // current culture.
                if( HasTimeLimit.ToBool() )
                    description.Append( ", {ExpiresOn} " + ExpirationDate.ToShortDateString() );

                return description.ToString();
            }
        }

        public string Status
        {
            get 
            {
                // Only two outcomes: "{Expired}" when IsValid is false, otherwise "{Valid}".
                if( IsValid == false)
                    return "{Expired}";
                return "{Valid}";
            }
        }

        public bool IsValid
        {
            get
            {
                // A license without a time limit is always valid, whatever ExpirationDate holds.
                if( !this.HasTimeLimit.ToBool() ) return true;
                else if( this.ExpirationDate < DateTime.Now ) return false;
                return true;
            }
        }
        public string TypeString
        {
            // Enum ToString gives the member name, or the number for a value the enum does not
            // define.
            get { return Type.ToString(); }
        }


        public string FormattedKey
        {
            // Needs Serial to hold at least 25 characters; a 25-character serial becomes five
            // 5-character groups joined by hyphens (29 characters), and characters past the 25th
            // are dropped.
            get { return Serial.Substring(0, 5) + "-" + Serial.Substring(5, 5) + "-" + Serial.Substring(10, 5) + "-" + Serial.Substring(15, 5) + "-" + Serial.Substring(20, 5); }
        }
        #endregion

        #region Other methods

        /// <summary>
        /// Shared hook for every write path; it ignores id and recomputes from the full license
        /// table.
        /// </summary>
        static private void OnAfterAnyWrite( int id, DataAccessProvider daProvider )
        {
            UpdateConfigLicenses( daProvider );
        }

        public static void UpdateConfigLicenses( DataAccessProvider daProvider )
        {
            // The filter is lazy, so each Any and Sum below enumerates the fetched list again and
            // rechecks IsValid against the clock each time.
            IEnumerable< License > validLicenses = License.GetAll( daProvider ).Where( license => license.IsValid );

            // Example: valid licenses with 10 users and with unlimited users plus 5 users give
            // IsUnlimited true and Total 15; expired licenses add nothing. Enumerable.Sum over int
            // is checked, so a total past int.MaxValue throws OverflowException.
            UpdateLicenseConfig<UserLicense>        ( validLicenses.Any( license => license.IsUnlimitedUsers.ToBool() ),        validLicenses.Sum( license => license.LicensedUserCount ), daProvider );
            UpdateLicenseConfig<AgentLicense>       ( validLicenses.Any( license => license.IsUnlimitedAgents.ToBool() ),       validLicenses.Sum( license => license.LicensedAgentCount ), daProvider );
            UpdateLicenseConfig<WidgetLicense>      ( validLicenses.Any( license => license.IsUnlimitedWidgets.ToBool() ),      validLicenses.Sum( license => license.LicensedWidgetCount ), daProvider );
        }
        /// <summary>
        /// These two values are passed, together with each serial, to every Licenser built below.
        /// </summary>
        private static short applicationVersion = 1;
        private static string applicationName = "PP_ManagedFileTransfer";
        /// <summary>
        /// Re-derives each stored license from its serial, overwriting whatever type, limits and
        /// flags were stored for it.
        /// </summary>
        public static void RecomputeLicencesBasedOnTheirSerials( DataAccessProvider daProvider )
        {
            List<License> licenses = GetAll( daProvider );
            Licenser license;
            foreach (License storedLicense in licenses)
            {
                license = new Licenser(storedLicense.Serial, applicationName, applicationVersion);
                // Each property is copied from the Licenser result; the serial itself is left as
                // stored.
                storedLicense.Type = license.LicenseType;
                // Licenser reports unlimited time while this record stores the opposite flag, so
                // the value is inverted here.
                storedLicense.HasTimeLimit = license.IsUnlimitedTime ? YesNoByte.No : YesNoByte.Yes;
                storedLicense.ExpirationDate = license.ExpireDate;
                storedLicense.LicensedUserCount = license.LicensedUserCount;
                storedLicense.LicensedAgentCount = license.LicensedAgentCount;
                storedLicense.LicensedWidgetCount = license.LicensedWidgetCount;
                storedLicense.IsUnlimitedWidgets = license.IsUnlimitedWidgets.ToYesNoByte();
                storedLicense.IsUnlimitedAgents = license.IsUnlimitedAgents.ToYesNoByte();
                storedLicense.IsUnlimitedUsers = license.IsUnlimitedUsers.ToYesNoByte();
                // Each Update recomputes the configs, and it throws if its row count is not one,
                // leaving the remaining licenses untouched.
                storedLicense.Update();
            }
            // Recomputes once more after the loop, which also covers the case of zero stored
            // licenses where no Update ran.
            UpdateConfigLicenses( daProvider );
        }

        /// <summary>
        /// The type argument selects which license config record is read and written back.
        /// </summary>
        static private void UpdateLicenseConfig< TLicense >( bool isUnlimited, int total, DataAccessProvider daProvider )
            where TLicense : LicenseConfig, new()
        {
            // Reads the current config through a new ConfigProvider; only IsUnlimited and Total
            // are overwritten before the write-back, replacing their previous values outright.
            ConfigGeneric<LicenseConfig> licenseConfig = new ConfigProvider( daProvider).GetLicenseConfig<TLicense>();
            licenseConfig.Properties.IsUnlimited = isUnlimited;
            licenseConfig.Properties.Total = total;
            licenseConfig.Update();
        }
        #endregion
    }
}
