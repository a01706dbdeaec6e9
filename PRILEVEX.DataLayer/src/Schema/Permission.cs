using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Data;
using System.Web;
using System.Web.Script.Serialization;
using System.Security.Cryptography;

using ObdeRen.Util;
using ObdeRen.DataAccess;
using ObdeRen.LoggingAndExceptions;
using PRILEVEX.DataLayer;
using PRILEVEX.Logging;

// Generated via web interface tool using dataclass: Permission, on: 03 September 2009 03:43:43

namespace PRILEVEX.DataLayer.Schema
{
    /// <summary>
    /// This somewhat complicated class represents permission entries
    /// </summary>
    /// <remarks>
    /// Permissions are made up of an "area" and specific rights in that area. The way they work, at least in MFT2, is
    /// that each kind of user has a specific letter that is set in the rights field. Those letters are then compared to
    /// specific letters in the area field of the Permission table. The letters in the area field correspond to an aspect
    /// of MFT; each page in MFT, each significant service or aspect of the system. The permission for an area is therefore
    /// unique and guaranteed to exist in the database.
    /// </remarks>
    public class Permission : DataAccessAware, RecordFillable, IdAble
    {
        /// <summary>
        /// Sorted table of user types to their permission characters
        /// </summary>
        private static SortedList<char, PRILEVEX.DataLayer.Schema.Types.UserType> permissionCharToUserTypeMap;

        /// <summary>
        /// Sorted table of user permission characters to their user types
        /// </summary>
        private static SortedList<PRILEVEX.DataLayer.Schema.Types.UserType, char> userTypeToPermissionCharMap;

        /// <summary>
        /// Read-only id getter
        /// </summary>
        /// <value>The id number</value>
        public long Id {get; protected set;}
        /// <summary>
        /// Gets or sets the MFT area (page)
        /// </summary>
        /// <value>The MFT area</value>
        public string Area {get; set;}
        /// <summary>
        /// Fluent setter that returns this instance so area and rights can be set in one chained
        /// expression before Insert.
        /// </summary>
        public Permission SetArea(string area)
        {
            this.Area = area;
            return this;
        }
        /// <summary>
        /// Gets or sets allowed user types in area in question
        /// </summary>
        /// <value>A purposefully un-parsable string of allowed permissions</value>
        public string Rights {get; set;}
        /// <summary>
        /// Fluent setter that returns this instance. The string is only ever tested with Contains,
        /// one character at a time, so order and separators do not matter.
        /// </summary>
        public Permission SetRights(string rights)
        {
            this.Rights = rights;
            return this;
        }

        /// <summary>
        /// New Permission with default Data Access Provider
        /// </summary>
        public Permission() : base() {}
        /// <summary>
        /// New Permission using a Data Access Provider
        /// </summary>
        /// <param name="dataProvider">Data Access Provider</param>
        public Permission(DataAccessProvider dataProvider) : base(dataProvider) {}
        /// <summary>
        /// New Permission using full-arg constructor
        /// </summary>
        /// <param name="id">Id number for Permission</param>
        /// <param name="area">Area for Permission</param>
        /// <param name="rights">Rights for Permission</param>
        /// <param name="dataProvider">Data Access Provider</param>
        internal Permission(long id, string area, string rights, DataAccessProvider dataProvider) : base (dataProvider)
        {
            this.Id = id;
            this.Area = area;
            this.Rights = rights;
        }

        /// <summary>
        /// Inserts this as a new row in the database
        /// </summary>
		/// <param name="keepOldId">Flag to not change the current id</param>
        /// <returns>New id that was assigned</returns>
        public long Insert(bool keepOldId = false)
        {
            try
            {
                // Id is not sent. The stored procedure generates it and returns it as a scalar.
                StoredProcedure sp = this.underlyingDataAccessProvider.PrepareStoredProcedure("mftPermissionInsert");
                sp.AddParam("area", DbType.String, this.Area);
                sp.AddParam("rights", DbType.String, this.Rights);

                long genId = sp.ExecuteScalarToLong();
                // With keepOldId set, the row is still inserted under a new id, but this object
                // keeps its old Id, so later Update, Reload or Delete calls target the old id, not
                // the new row.
                if (!keepOldId) this.Id = genId;
                return genId;
            }
            catch (DataAccessException dae)
            {
                throw MftContext
                    .ForDataLayer
                    .FailedToExecuteStoredProcedure("mftPermissionInsert", dae)
                    .ToDataLayerException();
            }
        }

        /// <summary>
        /// Updates this row in the database
        /// </summary>
        public virtual void Update()
        {
            try
            {
                StoredProcedure sp = this.underlyingDataAccessProvider.PrepareStoredProcedure("mftPermissionUpdate");
                sp.AddParam("id", DbType.Int64, this.Id);
                sp.AddParam("area", DbType.String, this.Area);
                sp.AddParam("rights", DbType.String, this.Rights);

                int rowAffected = sp.ExecuteNonQuery();
                // Anything other than exactly one row, including zero for an unknown id, is
                // treated as a failure. It is thrown inside the try, so a DataAccessException from
                // the procedure is wrapped differently from this count error.
                if (rowAffected != 1)
                    throw MftContext
                        .ForDataLayer
                        .WrongNumberOfRowsAffectedByStoredProcedure("mftPermissionUpdate", rowAffected)
                        .ToDataLayerException();
            }
            catch (DataAccessException dae)
            {
                throw MftContext
                    .ForDataLayer
                    .FailedToExecuteStoredProcedure("mftPermissionUpdate", dae)
                    .ToDataLayerException();
            }
        }

        /// <summary>
        /// Reload fields on this class with the current database row values
        /// </summary>
        /// <returns>Permission objects as created by reloading values</returns>
        public virtual Permission Reload()
        {
            // GetById runs first, so if the lookup throws, this object keeps its old values rather
            // than being half refreshed.
            Permission fresh = Permission.GetById(this.Id, this.underlyingDataAccessProvider);
            this.Area = fresh.Area;
            this.Rights = fresh.Rights;
            return this;
        }

        /// <summary>
        /// Delete this row in the database
        /// </summary>
        public void Delete()
        {
            Permission.Delete(this.Id, this.underlyingDataAccessProvider);
        }

        /// <summary>
        /// Deletes row in the database
        /// </summary>
        /// <param name="id">Id number of Permission to delete</param>
        /// <param name="daProvider">The data access provider</param>
        internal static void Delete(long id, DataAccessProvider daProvider)
        {
            try
            {
                StoredProcedure sp = daProvider.PrepareStoredProcedure("mftPermissionDelete");
                sp.AddParam("id", DbType.Int64, id);

                int rowsAffected = sp.ExecuteNonQuery();
                // Deleting an id that no longer exists affects zero rows and throws, so repeating
                // a delete is not silently ignored.
                if (rowsAffected != 1)
                    throw MftContext
                        .ForDataLayer
                        .WrongNumberOfRowsAffectedByStoredProcedure("mftPermissionDelete", rowsAffected)
                        .ToDataLayerException();
            }
            catch (DataAccessException dae)
            {
                throw MftContext
                    .ForDataLayer
                    .FailedToExecuteStoredProcedure("mftPermissionDelete", dae)
                    .ToDataLayerException();
            }
        }

        /// <summary>
        /// Given an id, look up and return the Permission
        /// </summary>
        /// <param name="id">Id of the Permission to look up</param>
        /// <param name="daProvider">Data Access Provider</param>
        /// <returns>The Permission from the database</returns>
        internal static Permission GetById(long id, DataAccessProvider daProvider)
        {
            try
            {
                StoredProcedure sp = daProvider.PrepareStoredProcedure("mftPermissionSelectById");
                sp.AddParam("id", DbType.Int64, id);
                return sp.ExecuteReaderToOne<Permission, FillerFromRecord<Permission>>();
            }
            catch (DataAccessException dae)
            {
                throw MftContext
                    .ForDataLayer
                    .FailedToExecuteStoredProcedure("mftPermissionSelectById", dae)
                    .ToDataLayerException();
            }
        }

        /// <summary>
        /// Selects rows in the database matching certain criteria
        /// </summary>
        /// <param name="Area">Area to match</param>
        /// <param name="daProvider">Data Access Provider</param>
        /// <returns>List of Permission objects</returns>
        internal static List<Permission> GetByArea(string Area, DataAccessProvider daProvider)
        {
            try {
                StoredProcedure sp = daProvider.PrepareStoredProcedure("mftPermissionSelectByArea");
                sp.AddParam("area", DbType.String, Area);
                return sp.ExecuteReaderTo<Permission, FillerFromRecord<Permission>>();
            }
            catch (DataAccessException)
            {
                return new List<Permission>();
            }
        }

        /// <summary>
        /// All the permissions
        /// </summary>
        /// <param name="daProvider">Data Access Provider</param>
        /// <returns>List of Permission objects, ordered by Id</returns>
        internal static List<Permission> GetAll(DataAccessProvider daProvider)
        {
            try
            {
                StoredProcedure sp = daProvider.PrepareStoredProcedure("mftPermissionSelectAll");
                return sp.ExecuteReaderTo<Permission, FillerFromRecord<Permission>>();
            }
            catch (DataAccessException dae)
            {
                throw MftContext
                    .ForDataLayer
                    .FailedToExecuteStoredProcedure("mftPermissionSelectAll", dae)
                    .ToDataLayerException();
            }
        }

        /// <summary>
        /// Method of RecordFillable that fills this class given a database record
        /// </summary>
        /// <param name="dataRecord">Per method requirements, the record must be from a reader whose fields come (at least)
        /// in the order declared: id, area, rights</param>
        void RecordFillable.FillFromRecord(IDataRecord dataRecord)
        {
            // Extra trailing columns are allowed, but fewer than three is rejected before any
            // index is read.
            if (dataRecord.FieldCount < 3)
                throw MftContext
                    .ForDataLayer
                    .UnexpectedColumnCountFromStoredProcedure("Permission", "3",
                        dataRecord.FieldCount.ToString())
                    .ToDataLayerException();

            // Column names are checked by position, so a procedure that returns the same columns
            // in another order fails here instead of filling the wrong fields.
            if (dataRecord.GetName(0) != "id" || dataRecord.GetName(1) != "area" || dataRecord.GetName(2) != "rights")
                throw MftContext
                    .ForDataLayer
                    .UnexpectedColumnNameFromStoredProcedure("Permission")
                    .ToDataLayerException();

            // A NULL id becomes 0 and NULL text becomes null. A null Rights later makes
            // AllowsUserType throw on Contains.
            this.Id = dataRecord[0] != DBNull.Value ? dataRecord.GetInt64(0) : 0;
            this.Area = dataRecord[1] != DBNull.Value ? dataRecord.GetString(1) : null;
            this.Rights = dataRecord[2] != DBNull.Value ? dataRecord.GetString(2) : null;
        }

        /// <summary>
        /// Returns Id for use with other tools
        /// </summary>
        /// <returns>Id</returns>
        public long GetId() {
            return this.Id;
        }

        /// <summary>
        /// Protected getter for permission char to user type map
        /// </summary>
        protected internal static SortedList<char, PRILEVEX.DataLayer.Schema.Types.UserType> PermissionCharToUserTypeMap
        {
            get
            {
                // Both maps are rebuilt together if either is missing, so the two directions
                // always come from the same InitConversion call.
                if (Permission.permissionCharToUserTypeMap == null || Permission.userTypeToPermissionCharMap == null)
                    Permission.InitConversion();

                return Permission.permissionCharToUserTypeMap;
            }
        }

        /// <summary>
        /// Protected getter for user type to permission char map
        /// </summary>
        protected internal static SortedList<PRILEVEX.DataLayer.Schema.Types.UserType, char> UserTypeToPermissionCharMap
        {
            get
            {
                if (Permission.permissionCharToUserTypeMap == null || Permission.userTypeToPermissionCharMap == null)
                    Permission.InitConversion();

                return Permission.userTypeToPermissionCharMap;
            }
        }

        /// <summary>
        /// Sets up mapping of which letters map to which user types
        /// </summary>
        private static void InitConversion()
        {
            // Each letter maps to exactly one user type. The reverse map is built from this one,
            // so a duplicate letter or a user type listed twice would make Add throw during
            // initialisation.
            Permission.permissionCharToUserTypeMap = new SortedList<char, PRILEVEX.DataLayer.Schema.Types.UserType>
            {
                {'O', PRILEVEX.DataLayer.Schema.Types.UserType.ComplianceOfficer},
                {'A', PRILEVEX.DataLayer.Schema.Types.UserType.Administrator},
                {'U', PRILEVEX.DataLayer.Schema.Types.UserType.User},
                {'C', PRILEVEX.DataLayer.Schema.Types.UserType.Contact},
                {'P', PRILEVEX.DataLayer.Schema.Types.UserType.Public},
                {'B', PRILEVEX.DataLayer.Schema.Types.UserType.Billing},
            };

            Permission.userTypeToPermissionCharMap = new SortedList<Types.UserType, char>();
            // The reverse map is derived here rather than written out by hand, so adding a pair
            // above keeps both directions in step.
            foreach (KeyValuePair<char, PRILEVEX.DataLayer.Schema.Types.UserType> kvpair in Permission.permissionCharToUserTypeMap)
                Permission.userTypeToPermissionCharMap.Add(kvpair.Value, kvpair.Key);
        }

        /// <summary>
        /// Determines if this Permissions applies to a user type
        /// </summary>
        /// <param name="user">The User type</param>
        /// <returns>True if the permission applies, false otherwise</returns>
        public bool AllowsUser(User user)
        {
            // A null user is treated as an enabled Public user, so anonymous access is decided by
            // the 'P' letter.
            if (user != null)
                return this.AllowsUserType(user.Type, user.Status);
            else
                return this.AllowsUserType(Types.UserType.Public, Types.UserStatus.Enabled);
        }

        /// <summary>
        /// Determines if this Permission allows a certain user type
        /// </summary>
        /// <param name="userType">The User type</param>
        /// <param name="userStatus">The User status</param>
        /// <returns>True if the permission applies, false otherwise</returns>
        public bool AllowsUserType(Types.UserType userType, Types.UserStatus userStatus)
        {
            List<char> matches = new List<char>();

            SortedList<Types.UserType, char> conversions = Permission.UserTypeToPermissionCharMap;
            foreach (KeyValuePair<Types.UserType, char> kvpair in conversions)
            {
                // The user type is tested with HasFlag, so a combined type collects every matching
                // letter. For example, a type holding both Administrator and User yields 'A' and
                // 'U', and either one in Rights counts as a match.
                if (userType.HasFlag(kvpair.Key))
                    matches.Add(kvpair.Value);
            }

            // This needs Rights to be non-null. An empty Rights string never matches.
            bool match = matches.Any(u => this.Rights.Contains(u));
            bool overlicensed = Provider.ConfigProvider
                .GetLicenseConfig<Configs.UserLicense>()
                .Properties.IsOverlicensed;

            // A licensed status only grants access while the system is not over-licensed.
            // Otherwise the extra 'N' letter in Rights is needed, which lets the area be entered
            // regardless of licence. Without a letter match, 'N' alone grants nothing.
            if (match && (Types.UserStatusExtensions.IsLicensed(userStatus) && !overlicensed))
                return true;
            else if (match && this.Rights.Contains('N'))
                return true;
            else
                return false;
        }

        /// <summary>
        /// Convert a User type character to a User type
        /// </summary>
        /// <param name="c">The user type character</param>
        /// <returns>The user type corresponding to the character</returns>
        protected static Types.UserType CharToUserType(char c)
        {
            // Indexing throws KeyNotFoundException for a letter that is not in the map, such as
            // 'N'.
            return Permission.PermissionCharToUserTypeMap[c];
        }

        /// <summary>
        /// Convert a user type to a user type character
        /// </summary>
        /// <param name="userType">The user type (as opposed to area)</param>
        /// <returns>The user type character corresponding to the given user type</returns>
        protected static char UserTypeToChar(Types.UserType userType)
        {
            // Throws KeyNotFoundException for a combined flag value, because only the single
            // listed types are keys.
            return Permission.UserTypeToPermissionCharMap[userType];
        }
    }
}
