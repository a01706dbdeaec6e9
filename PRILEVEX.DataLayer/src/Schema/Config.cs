/*
 * Stores each configuration entry as one database row of id, property name and string value, and
 * reaches it only through stored procedures on the data-access provider the instance was built
 * with. The static typed getters pass a ConfigEntries member to ConfigGeneric<T>, which calls
 * GetByPropertyName to look the row up or create an empty one. Rows read back go through
 * FillFromRecord, which checks the column layout, copies the values and then lets OnFillComplete
 * replace the domain or base-URL value with an application-setting override. Insert, Update,
 * Delete and the selectors each turn a data-access failure into a data-layer exception naming the
 * procedure.
 */
using System;
using System.Collections.Generic;
using ObdeRen.LoggingAndExceptions;
using PRILEVEX.DataLayer.Schema.Configs;
using PRILEVEX.DataLayer.Schema.Types;
using PRILEVEX.Logging;

namespace PRILEVEX.DataLayer.Schema {
    using System.Configuration;
    using System.Data;
    using System.Linq;
    using ObdeRen.DataAccess;

    public class Config : DataAccessAware, RecordFillable, IdAble {

        /// <summary>
        /// Returns the row for an entry, creating it on first use. The lookup name has its first
        /// letter lowered, while a created row keeps the enum's own casing. For ConfigEntries.Smtp
        /// the select passes "smtp"; if nothing comes back, a row named "Smtp" with an empty value
        /// is inserted and returned. When several rows match, the first one the procedure returns
        /// is used.
        /// </summary>
        internal static Config GetByPropertyName(ConfigEntries propertyName, DataAccessProvider daProvider) {
            var lookupName = propertyName.ToString();
            lookupName = lookupName.ToLower ()[0] + lookupName.Substring (1);
            var config = GetByPropertyName(lookupName, daProvider).FirstOrDefault();
            if (config == null) {
                config = new Config (daProvider) { PropertyName = propertyName.ToString () };
                config.PropertyValue = string.Empty;
                // Insert sets Id from the id the procedure returns, so the returned object can be
                // updated or deleted at once.
                config.Insert ();
            }
            return config;
        }

        /// <summary>
        /// Reads the value as an int and gives -1 whenever it does not parse. An empty value, null,
        /// "12a" or a number beyond the int range all give -1, so this cannot be told apart from a
        /// stored "-1". The setter stores the decimal text of the number.
        /// </summary>
        public int PropertyValueNumeric {
            get {
                try {
                    return int.Parse(PropertyValue);
                }
                catch (Exception) {
                    MftContext.ForDataLayer.GenericContext("Failed parsing property " + PropertyName ?? "<null> (" + PropertyValue ?? ") to int");
                    return -1;
                }
            }
            set {
                PropertyValue = value.ToString();
            }
        }

        /// <summary>
        /// bool.Parse accepts "True" or "false" in any case, with surrounding whitespace. Anything
        /// else, including empty or null, yields false. The setter writes "True" or "False".
        /// </summary>
        public bool PropertyValueBoolean {
            get
            {
                try
                {
                    return bool.Parse(PropertyValue);
                }
                catch (Exception)
                {
                    MftContext.ForDataLayer.GenericContext("Failed parsing property " + PropertyName ?? "<null> (" + PropertyValue ?? ") to int");
                    return false;
                }
            }
            set {
                PropertyValue = value.ToString();
            }
        }

        /// <summary>
        /// Each typed getter binds one ConfigEntries member to its view class. Because the row is
        /// created empty on the first call, the caller gets a wrapper unless the database call
        /// throws.
        /// </summary>
        internal static ConfigGeneric<AdConfig> GetAdConfig(DataAccessProvider daProvider) {
            return ConfigGeneric<AdConfig>.GetByPropertyName (ConfigEntries.ActiveDirectory, daProvider);
        }

        internal static ConfigGeneric<TransferSettings> GetTransferSettings(DataAccessProvider daProvider) {
            return ConfigGeneric<TransferSettings>.GetByPropertyName(ConfigEntries.TransferSettings, daProvider);
        }

        internal static ConfigGeneric<SmtpConfig> GetSmtpConfig(DataAccessProvider daProvider) {
            return ConfigGeneric<SmtpConfig>.GetByPropertyName (ConfigEntries.Smtp, daProvider);
        }

        public static ConfigGeneric<InstallSetup> GetInstallSetupConfig (DataAccessProvider daProvider) {
            return ConfigGeneric<InstallSetup>.GetByPropertyName (ConfigEntries.InstallSetup, daProvider);
        }

        /// <summary>
        /// Selects the entry by T's class name, which must match a ConfigEntries member exactly,
        /// case included; a call with AgentLicense looks for a member named AgentLicense. A name
        /// with no match throws instead of creating a row. The wrapper is typed on LicenseConfig,
        /// so its Properties object is a plain LicenseConfig, not a T.
        /// </summary>
        internal static ConfigGeneric<LicenseConfig> GetLicenseConfig<T>(DataAccessProvider daProvider) where T : LicenseConfig, new() {
            ConfigEntries type;
            bool success = (Enum.TryParse(typeof(T).Name, out type));
            if (success) {
                return ConfigGeneric<LicenseConfig>.GetByPropertyName (type, daProvider);
            }
            throw MftContext.GenericContext ("Invalid type " + typeof (T).Name + " for LicenseConfig type").ToException ();
        }

        internal static ConfigGeneric<TenantDefaults> GetTenantDefaults(DataAccessProvider UnderlyingDataAccessProvider) {
            return ConfigGeneric<TenantDefaults>.GetByPropertyName(ConfigEntries.TenantDefaults, UnderlyingDataAccessProvider);
        }
        /// <summary>
        /// Runs after every fill from a database record. For the CodataDomain and BaseUrl rows,
        /// matched ignoring case, a non-blank domainOverride or baseUrlOverride application setting
        /// replaces the value just read. The row in the database stays as it was, but a later
        /// Update on this instance writes the override back. If reading the setting fails, the
        /// error is logged rather than thrown.
        /// </summary>
        void OnFillComplete() {
            if (string.Equals(PropertyName, ConfigEntries.CodataDomain.ToString(), StringComparison.OrdinalIgnoreCase)) {
                try {
                    string domainOverride = ConfigurationManager.AppSettings.Get("domainOverride");
                    if (!string.IsNullOrWhiteSpace(domainOverride)) {
                        MftContext.ForDataLayer.GenericContext ("Using Domain override " + domainOverride + " instead of " + PropertyValue).Log ();
                        PropertyValue = domainOverride;
                    }
                } catch (Exception ex) {

                    MftContext.ForDataLayer.GenericContext("Failed to use domain override", ex).Log(Severity.Error);

                }
            }
            if (string.Equals(PropertyName, ConfigEntries.BaseUrl.ToString(), StringComparison.OrdinalIgnoreCase)) {
                try {
                    string baseUrlOverride = ConfigurationManager.AppSettings.Get("baseUrlOverride");
                    if (!String.IsNullOrWhiteSpace(baseUrlOverride)) {
                        MftContext.ForDataLayer.GenericContext ("Using BaseUrl override " + baseUrlOverride + " instead of " + PropertyValue).Log ();
                        PropertyValue = baseUrlOverride;
                    }
                } catch (Exception ex) {

                    MftContext.ForDataLayer.GenericContext("Failed to use BaseUrl override", ex).Log(Severity.Error);

                }
            }
        }

        public static ConfigGeneric<RetentionPolicy> GetRetentionPolicyConfig (DataAccessProvider daProvider) {
            return ConfigGeneric<RetentionPolicy>.GetByPropertyName (ConfigEntries.RetentionPolicy, daProvider);
        }

        /// <summary>
        /// Zero for an object not yet inserted, or read from a row whose id column was null.
        /// </summary>
        public int Id { get; protected set; }
        public string PropertyName { get; set; }

        /// <summary>
        /// The fluent setters return the same instance, so name and value can be chained before
        /// Insert; they do not touch the database.
        /// </summary>
        public Config SetPropertyName(string propertyName) {
            this.PropertyName = propertyName;
            return this;
        }

        public string PropertyValue { get; set; }

        public Config SetPropertyValue(string propertyValue) {
            this.PropertyValue = propertyValue;
            return this;
        }

        public Config() : base (null) { }

        public Config(DataAccessProvider dataProvider) : base(dataProvider) { }
        internal Config(int id, string propertyName, string propertyValue, DataAccessProvider dataProvider) : base(dataProvider) {
            this.Id = id;
            this.PropertyName = propertyName;
            this.PropertyValue = propertyValue;
        }

        /// <summary>
        /// Inserts a new row from the current name and value and returns the id the procedure
        /// yields. With keepOldId true, the object's Id stays as it was, and the new id is
        /// available only from the return value.
        /// </summary>
        public int Insert(bool keepOldId = false) {
            try {
                StoredProcedure sp = underlyingDataAccessProvider.PrepareStoredProcedure("mftConfigInsert");
                sp.AddParam("propertyName", DbType.String, PropertyName);
                sp.AddParam("propertyValue", DbType.String, PropertyValue);
                var newId = sp.ExecuteScalarToInt();
                if (!keepOldId) {
                    Id = newId;
                }
                return newId;
            }
            catch (ObdeRen.LoggingAndExceptions.DataAccessException ex) {
                throw MftContext.ForDataLayer.FailedToExecuteStoredProcedure("mftConfigInsert", ex).ToDataLayerException();
            }
        }

        /// <summary>
        /// Writes name and value to the row with this Id and expects exactly one row changed. Zero
        /// rows, as for an Id that no longer exists, or more than one raise a data-layer exception.
        /// </summary>
        public virtual void Update() {
            try {
                StoredProcedure sp = underlyingDataAccessProvider.PrepareStoredProcedure("mftConfigUpdate");
                sp.AddParam("configId", DbType.Int32, Id);
                sp.AddParam("propertyName", DbType.String, PropertyName);
                sp.AddParam("propertyValue", DbType.String, PropertyValue);
                int numRows = sp.ExecuteNonQuery();
                if (numRows != 1) {
                    throw MftContext.ForDataLayer.WrongNumberOfRowsAffectedByStoredProcedure("mftConfigUpdate", numRows).ToDataLayerException();
                }
            }
            catch (ObdeRen.LoggingAndExceptions.DataAccessException ex) {
                throw MftContext.ForDataLayer.FailedToExecuteStoredProcedure("mftConfigUpdate", ex).ToDataLayerException();
            }
        }

        /// <summary>
        /// Rereads the row by Id and copies only name and value into this instance. The fresh copy
        /// has passed through FillFromRecord, so the domain and base-URL overrides apply to it
        /// again.
        /// </summary>
        public virtual Config Reload () {
            var other = Config.GetById (Id, underlyingDataAccessProvider);
            PropertyName = other.PropertyName;
            PropertyValue = other.PropertyValue;
            return this;
        }

        public void Delete() {
            Delete(Id, underlyingDataAccessProvider);
        }

        /// <summary>
        /// Like Update, this succeeds only when exactly one row is affected.
        /// </summary>
        internal static void Delete(int id, DataAccessProvider daProvider) {
            try {
                StoredProcedure sp = daProvider.PrepareStoredProcedure("mftConfigDelete");
                sp.AddParam("configId", DbType.Int32, id);
                int numRows = sp.ExecuteNonQuery();
                if (numRows != 1) {
                    throw MftContext.ForDataLayer.WrongNumberOfRowsAffectedByStoredProcedure("mftConfigDelete", numRows).ToDataLayerException();
                }
            }
            catch (ObdeRen.LoggingAndExceptions.DataAccessException ex) {
                throw MftContext.ForDataLayer.FailedToExecuteStoredProcedure("mftConfigDelete", ex).ToDataLayerException();
            }
        }

        internal static Config GetById(int id, DataAccessProvider daProvider) {
            try {
                StoredProcedure sp = daProvider.PrepareStoredProcedure("mftConfigSelectById");
                sp.AddParam("configId", DbType.Int32, id);
                return sp.ExecuteReaderToOne<Config, FillerFromRecord<Config>>();
            }
            catch (ObdeRen.LoggingAndExceptions.DataAccessException ex) {
                throw MftContext.ForDataLayer.FailedToExecuteStoredProcedure("mftConfigSelectById", ex).ToDataLayerException();
            }
        }

        /// <summary>
        /// Returns every row the procedure matches for the given name; the list may be empty.
        /// </summary>
        internal static List<Config> GetByPropertyName(string PropertyName, DataAccessProvider daProvider) {
            try {
                StoredProcedure sp = daProvider.PrepareStoredProcedure("mftConfigSelectByPropertyName");
                sp.AddParam("propertyName", DbType.String, PropertyName);
                return sp.ExecuteReaderTo<Config, FillerFromRecord<Config>>();
            }
            catch (ObdeRen.LoggingAndExceptions.DataAccessException ex) {
                throw MftContext.ForDataLayer.FailedToExecuteStoredProcedure("mftConfigSelectByPropertyName", ex).ToDataLayerException();
            }
        }

        internal static List<Config> GetAll(DataAccessProvider daProvider) {
            try {
                StoredProcedure sp = daProvider.PrepareStoredProcedure("mftConfigSelectAll");
                return sp.ExecuteReaderTo<Config, FillerFromRecord<Config>>();
            }
            catch (ObdeRen.LoggingAndExceptions.DataAccessException ex) {
                throw MftContext.ForDataLayer.FailedToExecuteStoredProcedure("mftConfigSelectAll", ex).ToDataLayerException();
            }
        }

        /// <summary>
        /// Requires at least three columns, named configId, propertyName and propertyValue in that
        /// order; any further columns are ignored. Null columns become Id 0 or null strings.
        /// OnFillComplete runs last, so the overrides see the stored value.
        /// </summary>
        void RecordFillable.FillFromRecord(IDataRecord dataRecord) {
            if (dataRecord.FieldCount < 3) {
                throw MftContext.ForDataLayer.UnexpectedColumnCountFromStoredProcedure("Config", "3", dataRecord.FieldCount.ToString()).ToDataLayerException();
            }
            if (dataRecord.GetName(0) != "configId" || dataRecord.GetName(1) != "propertyName" || dataRecord.GetName(2) != "propertyValue") {
                throw MftContext.ForDataLayer.UnexpectedColumnNameFromStoredProcedure("Config").ToDataLayerException();
            }
            this.Id = dataRecord[0] == DBNull.Value ? 0 : dataRecord.GetInt32(0);
            this.PropertyName = dataRecord[1] == DBNull.Value ? null : dataRecord.GetString(1);
            this.PropertyValue = dataRecord[2] == DBNull.Value ? null : dataRecord.GetString(2);
            OnFillComplete ();
        }

        public long GetId() {
            return Id;
        }
    }
}
