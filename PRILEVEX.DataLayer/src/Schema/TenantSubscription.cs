/*
 * Maps one tenant subscription row to an object and moves it to and from the database through
 * named stored procedures. An instance is built empty and filled through the Set methods, built
 * with every value by the internal constructor, or filled from a data record by FillFromRecord
 * when a lookup reads rows. Insert, Update, Reload and the instance Delete use the provider passed
 * to the constructor, while the static lookups and the static Delete take one as an argument. Most
 * data access failures are rethrown as data layer exceptions naming the procedure, but GetByMode
 * and GetByIdAndMode return an empty list instead.
 */
using System;
using System.Collections.Generic;
using System.Data;
using ObdeRen.DataAccess;
using PRILEVEX.DataLayer.Schema.Types;
using PRILEVEX.Logging;

namespace PRILEVEX.DataLayer.Schema
{
    /// <summary>
    /// RecordFillable is implemented explicitly, so FillFromRecord can be called only through that
    /// interface; IdAble is served by GetId.
    /// </summary>
    public class TenantSubscription : DataAccessAware, RecordFillable, IdAble
    {
        /// <summary>
        /// The setter is protected, so within this class only the internal constructor, Insert and
        /// FillFromRecord assign Id; Reload leaves it unchanged.
        /// </summary>
        public int Id { get; protected set; }

        public long TenantId { get; set; }

        /// <summary>
        /// Each Set method assigns its property without any check and returns the same object, so
        /// calls chain, for example new
        /// TenantSubscription(provider).SetTenantId(5).SetName("Basic").Insert().
        /// </summary>
        public TenantSubscription SetTenantId(long tenantId)
        {
            TenantId = tenantId;
            return this;
        }

        public SubscriptionMode Mode { get; set; }

        public TenantSubscription SetMode(SubscriptionMode mode)
        {
            Mode = mode;
            return this;
        }

        public string Name { get; set; }

        public TenantSubscription SetName(string name)
        {
            Name = name;
            return this;
        }

        public int FreeDaysCount { get; set; }

        public TenantSubscription SetFreeDaysCount(int freeDaysCount)
        {
            FreeDaysCount = freeDaysCount;
            return this;
        }

        /// <summary>
        /// No code here checks MinUsers against MaxUsers, or an Included count against its Max
        /// count; whatever values are set are sent unchanged.
        /// </summary>
        public int MinUsers { get; set; }

        public TenantSubscription SetMinUsers(int minUsers)
        {
            MinUsers = minUsers;
            return this;
        }

        public int MaxUsers { get; set; }

        public TenantSubscription SetMaxUsers(int maxUsers)
        {
            MaxUsers = maxUsers;
            return this;
        }

        public int IncludedWidgets { get; set; }

        public TenantSubscription SetIncludedWidgets(int includedWidgets)
        {
            IncludedWidgets = includedWidgets;
            return this;
        }

        public int MaxWidgets { get; set; }

        public TenantSubscription SetMaxWidgets(int maxWidgets)
        {
            MaxWidgets = maxWidgets;
            return this;
        }

        public int IncludedAgents { get; set; }

        public TenantSubscription SetIncludedAgents(int includedAgents)
        {
            IncludedAgents = includedAgents;
            return this;
        }

        public int MaxAgents { get; set; }

        public TenantSubscription SetMaxAgents(int maxAgents)
        {
            MaxAgents = maxAgents;
            return this;
        }

        /// <summary>
        /// The three prices are sent as DbType.Decimal and read back with GetDecimal, so no
        /// floating point rounding is added in this class.
        /// </summary>
        public decimal UserPrice { get; set; }

        public TenantSubscription SetUserPrice(decimal userPrice)
        {
            UserPrice = userPrice;
            return this;
        }

        public decimal WidgetPrice { get; set; }

        public TenantSubscription SetWidgetPrice(decimal widgetPrice)
        {
            WidgetPrice = widgetPrice;
            return this;
        }

        public decimal AgentPrice { get; set; }

        public TenantSubscription SetAgentPrice(decimal agentPrice)
        {
            AgentPrice = agentPrice;
            return this;
        }

        /// <summary>
        /// Passes null to the base constructor, so this object has no data access provider of its
        /// own.
        /// </summary>
        public TenantSubscription()
            : base(null)
        { }

        public TenantSubscription(DataAccessProvider dataProvider)
            : base(dataProvider)
        { }

        /// <summary>
        /// Sets every column-backed property, Id included, so the object matches a stored row
        /// without a database call.
        /// </summary>
        internal TenantSubscription(int id,
                                    long tenantId,
                                    SubscriptionMode mode,
                                    string name,
                                    int freeDaysCount,
                                    int minUsers,
                                    int maxUsers,
                                    int includedWidgets,
                                    int maxWidgets,
                                    int includedAgents,
                                    int maxAgents,
                                    decimal userPrice,
                                    decimal widgetPrice,
                                    decimal agentPrice,
                                    DataAccessProvider dataProvider)
            : base(dataProvider)
        {
            Id = id;
            TenantId = tenantId;
            Mode = mode;
            Name = name;
            FreeDaysCount = freeDaysCount;
            MinUsers = minUsers;
            MaxUsers = maxUsers;
            IncludedWidgets = includedWidgets;
            MaxWidgets = maxWidgets;
            IncludedAgents = includedAgents;
            MaxAgents = maxAgents;
            UserPrice = userPrice;
            WidgetPrice = widgetPrice;
            AgentPrice = agentPrice;
        }

        /// <summary>
        /// Sends every property except Id to the insert procedure and takes the scalar result as
        /// the new row's id.
        /// </summary>
        public int Insert(bool keepOldId = false)
        {
            try
            {
                var sp = underlyingDataAccessProvider.PrepareStoredProcedure("mftTenantSubscriptionInsert");
                sp.AddParam("tenantId", DbType.Int64, TenantId);
                // The SubscriptionMode enum value is passed with DbType.Int32, matching how
                // FillFromRecord casts the mode column back from an int.
                sp.AddParam("mode", DbType.Int32, Mode);
                sp.AddParam("name", DbType.String, Name);
                sp.AddParam("freeDaysCount", DbType.Int32, FreeDaysCount);
                sp.AddParam("minUsers", DbType.Int32, MinUsers);
                sp.AddParam("maxUsers", DbType.Int32, MaxUsers);
                sp.AddParam("includedWidgets", DbType.Int32, IncludedWidgets);
                sp.AddParam("maxWidgets", DbType.Int32, MaxWidgets);
                sp.AddParam("includedAgents", DbType.Int32, IncludedAgents);
                sp.AddParam("maxAgents", DbType.Int32, MaxAgents);
                sp.AddParam("userPrice", DbType.Decimal, UserPrice);
                sp.AddParam("widgetPrice", DbType.Decimal, WidgetPrice);
                sp.AddParam("agentPrice", DbType.Decimal, AgentPrice);

                // The procedure's scalar result is read as an int; that value is returned whatever
                // keepOldId is.
                int insertedId = sp.ExecuteScalarToInt();

                // With keepOldId true the object keeps its current Id, so it can differ from the
                // returned id of the row just created.
                if (!keepOldId) Id = insertedId;

                return insertedId;
            }
            catch (ObdeRen.LoggingAndExceptions.DataAccessException dae)
            {
                throw MftContext.ForDataLayer.FailedToExecuteStoredProcedure("mftTenantSubscriptionInsert", dae)
                                .ToDataLayerException();
            }
        }

        /// <summary>
        /// Sends Id with all the other properties, so the row whose id equals Id gets every column
        /// overwritten with this object's current values.
        /// </summary>
        public virtual void Update()
        {
            try
            {
                var sp = underlyingDataAccessProvider.PrepareStoredProcedure("mftTenantSubscriptionUpdate");
                sp.AddParam("id", DbType.Int32, Id);
                sp.AddParam("tenantId", DbType.Int64, TenantId);
                sp.AddParam("mode", DbType.Int32, Mode);
                sp.AddParam("name", DbType.String, Name);
                sp.AddParam("freeDaysCount", DbType.Int32, FreeDaysCount);
                sp.AddParam("minUsers", DbType.Int32, MinUsers);
                sp.AddParam("maxUsers", DbType.Int32, MaxUsers);
                sp.AddParam("includedWidgets", DbType.Int32, IncludedWidgets);
                sp.AddParam("maxWidgets", DbType.Int32, MaxWidgets);
                sp.AddParam("includedAgents", DbType.Int32, IncludedAgents);
                sp.AddParam("maxAgents", DbType.Int32, MaxAgents);
                sp.AddParam("userPrice", DbType.Decimal, UserPrice);
                sp.AddParam("widgetPrice", DbType.Decimal, WidgetPrice);
                sp.AddParam("agentPrice", DbType.Decimal, AgentPrice);

                int affectedRows = sp.ExecuteNonQuery();

                // Exactly one row must change; for example, an Id of 0 on an object never inserted
                // usually matches no row, gives 0 and raises the wrong row count error.
                if (affectedRows != 1)
                    throw MftContext.ForDataLayer.WrongNumberOfRowsAffectedByStoredProcedure("mftTenantSubscriptionUpdate", affectedRows)
                                    .ToDataLayerException();
            }
            catch (ObdeRen.LoggingAndExceptions.DataAccessException dae)
            {
                throw MftContext.ForDataLayer.FailedToExecuteStoredProcedure("mftTenantSubscriptionUpdate", dae)
                                .ToDataLayerException();
            }
        }

        /// <summary>
        /// Fetches the row with the current Id through the same provider and copies each value
        /// except Id onto this object, discarding unsaved changes, then returns this for chaining.
        /// </summary>
        public virtual TenantSubscription Reload()
        {
            var freshCopy = GetById(Id, underlyingDataAccessProvider);

            TenantId = freshCopy.TenantId;
            Mode = freshCopy.Mode;
            Name = freshCopy.Name;
            FreeDaysCount = freshCopy.FreeDaysCount;
            MinUsers = freshCopy.MinUsers;
            MaxUsers = freshCopy.MaxUsers;
            IncludedWidgets = freshCopy.IncludedWidgets;
            MaxWidgets = freshCopy.MaxWidgets;
            IncludedAgents = freshCopy.IncludedAgents;
            MaxAgents = freshCopy.MaxAgents;
            UserPrice = freshCopy.UserPrice;
            WidgetPrice = freshCopy.WidgetPrice;
            AgentPrice = freshCopy.AgentPrice;

            return this;
        }

        /// <summary>
        /// Uses this object's Id and provider; the object's properties are left as they were after
        /// the row is removed.
        /// </summary>
        public void Delete()
        {
            Delete(Id, underlyingDataAccessProvider);
        }

        /// <summary>
        /// Deletes by id alone, so callers holding only an id and a provider can remove a row
        /// without loading it.
        /// </summary>
        internal static void Delete(int id, DataAccessProvider daProvider)
        {
            try
            {
                var sp = daProvider.PrepareStoredProcedure("mftTenantSubscriptionDelete");
                sp.AddParam("id", DbType.Int32, id);

                int affectedRows = sp.ExecuteNonQuery();

                // Any count other than one, such as 0 for an id with no row, is reported as an
                // error, just as Update does.
                if (affectedRows != 1)
                    throw MftContext.ForDataLayer.WrongNumberOfRowsAffectedByStoredProcedure("mftTenantSubscriptionDelete", affectedRows)
                                    .ToDataLayerException();
            }
            catch (ObdeRen.LoggingAndExceptions.DataAccessException dae)
            {
                throw MftContext.ForDataLayer.FailedToExecuteStoredProcedure("mftTenantSubscriptionDelete", dae)
                                .ToDataLayerException();
            }
        }

        /// <summary>
        /// Runs the select-by-id procedure and reads a single subscription from its result, with
        /// rows filled through this class's FillFromRecord.
        /// </summary>
        internal static TenantSubscription GetById(int id, DataAccessProvider daProvider)
        {
            try
            {
                var sp = daProvider.PrepareStoredProcedure("mftTenantSubscriptionSelectById");
                sp.AddParam("id", DbType.Int32, id);

                return sp.ExecuteReaderToOne<TenantSubscription, FillerFromRecord<TenantSubscription>>();
            }
            catch (ObdeRen.LoggingAndExceptions.DataAccessException dae)
            {
                throw MftContext.ForDataLayer.FailedToExecuteStoredProcedure("mftTenantSubscriptionSelectById", dae)
                                .ToDataLayerException();
            }
        }

        /// <summary>
        /// The parameter named Mode, not the property, is what gets sent, since this method is
        /// static and has no instance.
        /// </summary>
        internal static List<TenantSubscription> GetByMode(SubscriptionMode Mode, DataAccessProvider daProvider)
        {
            try
            {
                var sp = daProvider.PrepareStoredProcedure("mftTenantSubscriptionSelectByMode");
                sp.AddParam("mode", DbType.Int32, Mode);

                return sp.ExecuteReaderTo<TenantSubscription, FillerFromRecord<TenantSubscription>>();
            }
            catch (ObdeRen.LoggingAndExceptions.DataAccessException)
            {
                // On a data access failure this returns an empty list, so a caller sees the same
                // result as when no subscription has that mode.
                return new List<TenantSubscription>();
            }
        }

        /// <summary>
        /// Returns a list rather than one object even though an id is given, so callers read the
        /// match, if any, from the list.
        /// </summary>
        internal static List<TenantSubscription> GetByIdAndMode(int Id,
                                                                SubscriptionMode Mode,
                                                                DataAccessProvider daProvider)
        {
            try
            {
                var sp = daProvider.PrepareStoredProcedure("mftTenantSubscriptionSelectByIdAndMode");
                sp.AddParam("id", DbType.Int32, Id);
                sp.AddParam("mode", DbType.Int32, Mode);

                return sp.ExecuteReaderTo<TenantSubscription, FillerFromRecord<TenantSubscription>>();
            }
            catch (ObdeRen.LoggingAndExceptions.DataAccessException)
            {
                // Like GetByMode, failure is turned into an empty list rather than an exception.
                return new List<TenantSubscription>();
            }
        }

        /// <summary>
        /// Unlike the mode lookups, a failure here is rethrown as a data layer exception naming the
        /// procedure.
        /// </summary>
        internal static List<TenantSubscription> GetAll(DataAccessProvider daProvider)
        {
            try
            {
                var sp = daProvider.PrepareStoredProcedure("mftTenantSubscriptionSelectAll");

                return sp.ExecuteReaderTo<TenantSubscription, FillerFromRecord<TenantSubscription>>();
            }
            catch (ObdeRen.LoggingAndExceptions.DataAccessException dae)
            {
                throw MftContext.ForDataLayer.FailedToExecuteStoredProcedure("mftTenantSubscriptionSelectAll", dae)
                                .ToDataLayerException();
            }
        }

        /// <summary>
        /// Checks the record's shape before assigning anything, so a failed check leaves this
        /// object's properties as they were.
        /// </summary>
        void RecordFillable.FillFromRecord(IDataRecord dataRecord)
        {
            // At least 14 columns are required; extra columns after the fourteenth pass this check
            // and are ignored.
            if (dataRecord.FieldCount < 14)
                throw MftContext.ForDataLayer.UnexpectedColumnCountFromStoredProcedure("TenantSubscription", "14", dataRecord.FieldCount.ToString())
                                .ToDataLayerException();

            // Each of the first 14 column names must match exactly, in this order and with this
            // letter case; for example "Id" in place of "id" fails the check.
            if (dataRecord.GetName(0) != "id" ||
                dataRecord.GetName(1) != "tenantId" ||
                dataRecord.GetName(2) != "mode" ||
                dataRecord.GetName(3) != "name" ||
                dataRecord.GetName(4) != "freeDaysCount" ||
                dataRecord.GetName(5) != "minUsers" ||
                dataRecord.GetName(6) != "maxUsers" ||
                dataRecord.GetName(7) != "includedWidgets" ||
                dataRecord.GetName(8) != "maxWidgets" ||
                dataRecord.GetName(9) != "includedAgents" ||
                dataRecord.GetName(10) != "maxAgents" ||
                dataRecord.GetName(11) != "userPrice" ||
                dataRecord.GetName(12) != "widgetPrice" ||
                dataRecord.GetName(13) != "agentPrice")
                throw MftContext.ForDataLayer.UnexpectedColumnNameFromStoredProcedure("TenantSubscription")
                                .ToDataLayerException();

            // A database NULL becomes the type's default: 0 for the int and long columns, 0 for
            // the prices, and null for Name.
            Id = dataRecord[0] != DBNull.Value ? dataRecord.GetInt32(0) : default(int);
            TenantId = dataRecord[1] != DBNull.Value ? dataRecord.GetInt64(1) : default(long);
            // A NULL mode is cast from 0, so it becomes whatever SubscriptionMode value 0 is, and
            // any other int is cast without checking it is a defined member.
            Mode = (SubscriptionMode)(dataRecord[2] != DBNull.Value ? dataRecord.GetInt32(2) : default(int));
            Name = dataRecord[3] != DBNull.Value ? dataRecord.GetString(3) : default(string);
            FreeDaysCount = dataRecord[4] != DBNull.Value ? dataRecord.GetInt32(4) : default(int);
            MinUsers = dataRecord[5] != DBNull.Value ? dataRecord.GetInt32(5) : default(int);
            MaxUsers = dataRecord[6] != DBNull.Value ? dataRecord.GetInt32(6) : default(int);
            IncludedWidgets = dataRecord[7] != DBNull.Value ? dataRecord.GetInt32(7) : default(int);
            MaxWidgets = dataRecord[8] != DBNull.Value ? dataRecord.GetInt32(8) : default(int);
            IncludedAgents = dataRecord[9] != DBNull.Value ? dataRecord.GetInt32(9) : default(int);
            MaxAgents = dataRecord[10] != DBNull.Value ? dataRecord.GetInt32(10) : default(int);
            UserPrice = dataRecord[11] != DBNull.Value ? dataRecord.GetDecimal(11) : default(decimal);
            WidgetPrice = dataRecord[12] != DBNull.Value ? dataRecord.GetDecimal(12) : default(decimal);
            AgentPrice = dataRecord[13] != DBNull.Value ? dataRecord.GetDecimal(13) : default(decimal);
        }

        /// <summary>
        /// Widens the int Id to the long that IdAble expects; the value itself never changes, for
        /// example Id 42 returns 42L.
        /// </summary>
        public long GetId()
        {
            return Id;
        }
    }
}
