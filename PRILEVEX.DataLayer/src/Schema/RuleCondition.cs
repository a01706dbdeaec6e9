using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Text;
using ObdeRen.DataAccess;
using ObdeRen.LoggingAndExceptions;
using PRILEVEX.Conditions;
using PRILEVEX.Conditions.Types;
using PRILEVEX.DataLayer.Providers;
using PRILEVEX.DataLayer.Schema.Types;
using PRILEVEX.Logging;

namespace PRILEVEX.DataLayer.Schema
{
    /// <summary>
    /// Row object for one MFT_RULE_CONDITION record. ConditionData holds the serialized condition
    /// settings; the parsed form lives in conditionSettings and is written back into ConditionData
    /// just before every insert or update.
    /// </summary>
    public class RuleCondition : DataAccessAware, RecordFillable, IdAble
    {
        #region constants

        // same as names of derived classes from ConditionBase without the word Condition at the end
        private const string ConditionPrefix = "PRILEVEX.Conditions.";
        /// <summary>
        /// Appended after the ConditionType enum name to build a type name, so an enum member
        /// called X resolves to the class XCondition.
        /// </summary>
        private const string ConditionSuffix = "Condition";
        /// <summary>
        /// Assembly-qualifying suffix; without it System.Type.GetType only searches the calling
        /// assembly and mscorlib and would return null for condition classes.
        /// </summary>
        private const string ConditionAssembly = ", PRILEVEX.Conditions";        

        #endregion

        #region variables

        // parsed ConditionSettings from ConditionData string
        protected ConditionBase conditionSettings;

        #endregion

        #region properties

        ///<summary>
        /// A number (Int64) representing the unique ID of this RuleCondition. Obtained from insert method.<br />
        /// <br />
        ///</summary>
        public long Id { get; protected set; }


        ///<summary>
        /// A number (Int64) representing link to a unique ID of the Rule to which this RuleCondition belongs. Settable through constructor OR property.<br />
        /// <br />
        ///</summary>
        public long RuleId { get; set; }
        public RuleCondition SetRuleId(long ruleId)
        {
            // Changing RuleId here does not touch conditionSettings or the parent rule; those are
            // only involved on Insert or Update.
            RuleId = ruleId;
            return this;
        }


        ///<summary>
        /// filler only property<br />
        /// A Rule based on the current RuleId.<br />
        ///</summary>
        public Rule Rule
        {
            get
            {
                // Every read of this property runs a new database query through a new
                // RuleProvider, so repeated reads cost one round trip each and never return a
                // cached object.
                return new RuleProvider(underlyingDataAccessProvider).GetById(RuleId);
            }
        }


        ///<summary>
        /// A number (Int64) representing the local order of rules (used in backend processing). Settable through constructor OR property.<br />
        /// <br />
        ///</summary>
        public long OrderId { get; set; }
        public RuleCondition SetOrderId(long orderId)
        {
            OrderId = orderId;
            return this;
        }


        ///<summary>
        /// A number (byte) from a specific enumeration of possible values representing if this rule condition is an exception condition (Tinyint, maps to enum YesNoByte). Settable through constructor OR property.<br />
        /// <br />
        /// Possible values:<br />
        /// 0 = No<br />
        /// 1 = Yes<br />
        ///</summary>
        public YesNoByte IsException { get; set; }
        public RuleCondition SetIsException(YesNoByte isException)
        {
            IsException = isException;
            return this;
        }


        ///<summary>
        /// A number (byte) from a specific enumeration of possible values representing what type this RuleCondition is (Tinyint, maps to enum ConditionType). Settable through constructor OR property.<br />
        /// <br />
        ///</summary>
        public ConditionType Type { get; set; }
        public RuleCondition SetType(ConditionType type)
        {
            Type = type;
            return this;
        }


        ///<summary>
        /// A string representing condition specific data (Maps to varchar(1024) MS SQL datatype and String C# type). Settable through constructor OR property.<br />
        /// <br />
        ///</summary>
        public string ConditionData { get; set; }
        public RuleCondition SetConditionData(string conditionData)
        {
            ConditionData = conditionData;
            return this;
        }


        ///<summary>
        /// A number (byte) from a specific enumeration of possible values representing whether this condition is enabled (Tinyint, maps to enum YesNoByte). Settable through constructor OR property.<br />
        /// <br />
        /// Possible values:<br />
        /// 0 = No<br />
        /// 1 = Yes<br />
        ///</summary>
        public YesNoByte IsEnabled { get; set; }
        public RuleCondition SetIsEnabled(YesNoByte isEnabled)
        {
            IsEnabled = isEnabled;
            return this;
        }


        #endregion

        #region methods

        ///<summary>
        /// Default constructor for this RuleCondition class. Assumes the Data Access Provider to be used will be an instance of SQLServerDataAccessProvider that uses the ConnectionStringsAppSettingsKey. Use other constructor for more control.<br />
        /// <br />
        ///</summary>
        public RuleCondition() : base(null) { }


        ///<summary>
        /// Constructor for this RuleCondition class. Allows you to specify the Data Access Provider to be used (can be null, in which case DAL is not used).<br />
        /// <br />
        /// Returns the newly created RuleCondition object for convenience.<br />
        ///<br />dataProvider - instance of the DataAccessProvider class<br />
        ///<br />
        ///</summary>
        public RuleCondition(DataAccessProvider dataProvider) : base(dataProvider) { }


        ///<summary>
        /// Internal constructor for this RuleCondition class. Allows you to specify ALL fields in constructor with specified Data Access Provider to be used (can be null, so DAL is skipped).<br />
        /// <br />
        /// Returns the newly created RuleCondition object for convenience.<br />
        ///<br />id - a number (Int64) representing the unique ID of this RuleCondition<br />
        ///<br />ruleId - a number (Int64) representing link to a unique ID of the Rule to which this RuleCondition belongs<br />
        ///<br />orderId - a number (Int64) representing the local order of rules (used in backend processing)<br />
        ///<br />isException - a number (byte) from a specific enumeration of possible values representing if this rule condition is an exception condition<br />
        ///<br />type - a number (byte) from a specific enumeration of possible values representing what type this RuleCondition is<br />
        ///<br />conditionData - a string representing condition specific data<br />
        ///<br />isEnabled - a number (byte) from a specific enumeration of possible values representing whether this condition is enabled<br />
        ///<br />dataProvider - instance of the DataAccessProvider class<br />
        ///<br />
        ///</summary>
        internal RuleCondition(long id, long ruleId, long orderId, YesNoByte isException, ConditionType type, string conditionData, YesNoByte isEnabled, DataAccessProvider dataProvider) : base(dataProvider)
        {
            // Fields must all be set before OnAfterConstructor runs, because it builds the
            // settings object from Type.
            Id = id;
            RuleId = ruleId;
            OrderId = orderId;
            IsException = isException;
            Type = type;
            ConditionData = conditionData;
            IsEnabled = isEnabled;

            // Parses the passed conditionData into conditionSettings; without condition data,
            // fresh defaults for the current Type are used.
            if (!string.IsNullOrEmpty(conditionData))
            {
                DeserializeConditionSettings();
            }
            else
            {
                OnAfterConstructor();
            }
        }


        ///<summary>
        /// A wrapper around stored procedure mftRuleConditionInsert, which inserts a new record into MFT_RULE_CONDITION table.<br />
        /// <br />
        /// Returns the newly inserted record identifier (Id field associated with this object will also be set to the same exact value), for convenience.<br />
        ///<br />keepOldId - keeps the old id of the object, when set to true
        ///</summary>
        public long Insert(bool keepOldId = false)
        {
            // Any DataAccessException thrown while preparing or running the procedure is rewrapped
            // as a data layer exception naming mftRuleConditionInsert.
            try
            {
                StoredProcedure storedProc = underlyingDataAccessProvider.PrepareStoredProcedure("mftRuleConditionInsert");
                // Must run before the parameters are added: it serializes conditionSettings into
                // ConditionData, and adding the conditionData parameter first would send the stale
                // string. It also updates the parent rule before this row is written.
                OnBeforeInsert();
                storedProc.AddParam("ruleId", DbType.Int64, RuleId);
                storedProc.AddParam("orderId", DbType.Int64, OrderId);
                storedProc.AddParam("isException", DbType.Byte, IsException);
                storedProc.AddParam("type", DbType.Byte, Type);
                storedProc.AddParam("conditionData", DbType.String, ConditionData);
                storedProc.AddParam("isEnabled", DbType.Byte, IsEnabled);
                // The procedure is expected to return the new identity as a single scalar.
                long newId = storedProc.ExecuteScalarToLong();
                // With keepOldId true the returned id is reported to the caller but this object
                // still carries its previous Id, so a later Update or Delete on it targets the old
                // row.
                if (keepOldId == false)
                {
                    Id = newId;
                }
                return newId;
            } catch (DataAccessException e)
            {
                throw MftContext.ForDataLayer.FailedToExecuteStoredProcedure("mftRuleConditionInsert", e).ToDataLayerException();
            }
        }


        ///<summary>
        /// A wrapper around stored procedure mftRuleConditionUpdate, which performs update to one specific MFT_RULE_CONDITION record and sets all fields to the info from Id field.<br />
        /// <br />
        ///</summary>
        public virtual void Update()
        {
            try
            {
                StoredProcedure storedProc = underlyingDataAccessProvider.PrepareStoredProcedure("mftRuleConditionUpdate");
                // Same ordering rule as Insert: settings must be serialized before ConditionData
                // is bound as a parameter.
                OnBeforeUpdate();
                storedProc.AddParam("ruleConditionId", DbType.Int64, Id);
                storedProc.AddParam("ruleId", DbType.Int64, RuleId);
                storedProc.AddParam("orderId", DbType.Int64, OrderId);
                storedProc.AddParam("isException", DbType.Byte, IsException);
                storedProc.AddParam("type", DbType.Byte, Type);
                storedProc.AddParam("conditionData", DbType.String, ConditionData);
                storedProc.AddParam("isEnabled", DbType.Byte, IsEnabled);
                int rowsAffected = storedProc.ExecuteNonQuery();
                // Exactly one row must change; zero means the Id no longer exists, more than one
                // means the key is not unique. Both raise an error.
                if (rowsAffected != 1)
                {
                    throw MftContext.ForDataLayer.WrongNumberOfRowsAffectedByStoredProcedure("mftRuleConditionUpdate", rowsAffected).ToDataLayerException();
                }
            }
            catch (DataAccessException e)
            {
                throw MftContext.ForDataLayer.FailedToExecuteStoredProcedure("mftRuleConditionUpdate", e).ToDataLayerException();
            }
        }


        ///<summary>
        /// Performs a reload of the values of this instance of RuleCondition class from the database via the GetById stored procedure.<br />
        /// <br />
        /// Returns the modified instance of the same object, for convenience.<br />
        ///</summary>
        public virtual RuleCondition Reload()
        {
            // Reads by the current Id; all other fields are then copied from the fresh record. Id
            // itself is left unchanged.
            RuleCondition ruleCondition = GetById(Id, underlyingDataAccessProvider);
            RuleId = ruleCondition.RuleId;
            OrderId = ruleCondition.OrderId;
            IsException = ruleCondition.IsException;
            Type = ruleCondition.Type;
            // conditionSettings is refreshed together with ConditionData.
            ConditionData = ruleCondition.ConditionData;
            conditionSettings = ruleCondition.conditionSettings;
            IsEnabled = ruleCondition.IsEnabled;
            return this;
        }


        ///<summary>
        /// A wrapper around stored procedure mftRuleConditionDelete, which deletes one specific MFT_RULE_CONDITION record.<br />
        /// <br />
        ///</summary>
        public void Delete()
        {
            // Only the row is deleted; the in-memory object keeps its Id and values.
            Delete(Id, underlyingDataAccessProvider);
        }


        ///<summary>
        /// A wrapper around stored procedure mftRuleConditionDelete, which deletes one specific MFT_RULE_CONDITION record.<br />
        /// <br />
        ///<br />id - a number (Int64) representing the unique ID of this RuleCondition<br />
        ///<br />daProvider - instance of the DataAccessProvider class<br />
        ///<br />
        ///</summary>
        internal static void Delete(long id, DataAccessProvider daProvider)
        {
            try
            {
                StoredProcedure storedProc = daProvider.PrepareStoredProcedure("mftRuleConditionDelete");
                storedProc.AddParam("ruleConditionId", DbType.Int64, id);
                int rowsAffected = storedProc.ExecuteNonQuery();
                // A missing row counts as failure: deleting an id that is already gone throws
                // instead of passing silently.
                if (rowsAffected != 1)
                {
                    throw MftContext.ForDataLayer.WrongNumberOfRowsAffectedByStoredProcedure("mftRuleConditionDelete", rowsAffected).ToDataLayerException();
                }
            }
            catch (DataAccessException e)
            {
                throw MftContext.ForDataLayer.FailedToExecuteStoredProcedure("mftRuleConditionDelete", e).ToDataLayerException();
            }
        }


        ///<summary>
        /// A wrapper around stored procedure mftRuleConditionSelectById, which gets one specific record from database based on parameters and fills the current RuleCondition object with values.<br />
        /// <br />
        /// Returns a filled instance of the RuleCondition class.<br />
        ///<br />id - a number (Int64) representing the unique ID of this RuleCondition<br />
        ///<br />daProvider - instance of the DataAccessProvider class<br />
        ///<br />
        ///</summary>
        internal static RuleCondition GetById(long id, DataAccessProvider daProvider)
        {
            try
            {
                StoredProcedure storedProc = daProvider.PrepareStoredProcedure("mftRuleConditionSelectById");
                storedProc.AddParam("ruleConditionId", DbType.Int64, id);
                // Returns at most one object built through the RecordFillable fill below, which
                // also parses ConditionData into settings.
                return storedProc.ExecuteReaderToOne<RuleCondition, FillerFromRecord<RuleCondition>>();
            }
            catch (DataAccessException e)
            {
                throw MftContext.ForDataLayer.FailedToExecuteStoredProcedure("mftRuleConditionSelectById", e).ToDataLayerException();
            }
        }


        ///<summary>
        /// A wrapper around stored procedure mftRuleConditionSelectByRuleId, which gets many specific records from database based on parameters and fills the current RuleCondition object with values.<br />
        /// <br />
        /// Returns a generic typed collection embedded with objects of this class.<br />
        ///<br />RuleId - a number (Int64) representing link to a unique ID of the Rule to which this RuleCondition belongs<br />
        ///<br />daProvider - instance of the DataAccessProvider class<br />
        ///<br />
        ///</summary>
        internal static List<RuleCondition> GetByRuleId(long RuleId, DataAccessProvider daProvider)
        {
            try
            {
                StoredProcedure storedProc = daProvider.PrepareStoredProcedure("mftRuleConditionSelectByRuleId");
                storedProc.AddParam("ruleId", DbType.Int64, RuleId);
                // Each returned condition is filled by FillFromRecord, so ConditionData is
                // deserialized for every row.
                return storedProc.ExecuteReaderTo<RuleCondition, FillerFromRecord<RuleCondition>>();
            }
            catch (DataAccessException e)
            {
                throw MftContext.ForDataLayer.FailedToExecuteStoredProcedure("mftRuleConditionSelectByRuleId", e).ToDataLayerException();
            }
        }


        ///<summary>
        /// A wrapper around stored procedure mftRuleConditionSelectAll, which gets many specific records from database based on parameters and fills the current RuleCondition object with values.<br />
        /// <br />
        /// Returns a generic typed collection embedded with objects of this class.<br />
        ///<br />daProvider - instance of the DataAccessProvider class<br />
        ///<br />
        ///</summary>
        internal static List<RuleCondition> GetAll(DataAccessProvider daProvider)
        {
            try
            {
                StoredProcedure storedProc = daProvider.PrepareStoredProcedure("mftRuleConditionSelectAll");
                return storedProc.ExecuteReaderTo<RuleCondition, FillerFromRecord<RuleCondition>>();
            }
            catch (DataAccessException e)
            {
                throw MftContext.ForDataLayer.FailedToExecuteStoredProcedure("mftRuleConditionSelectAll", e).ToDataLayerException();
            }
        }


        ///<summary>
        /// Fills all values of this object from the real IDataRecord (can also be IDataReader).<br />
        /// <br />
        ///<br />dataRecord - any object that implements IDataRecord<br />
        ///<br />
        ///</summary>
        void RecordFillable.FillFromRecord(IDataRecord dataRecord)
        {
            // check column count
            if (dataRecord.FieldCount < 7)
                throw MftContext.ForDataLayer.UnexpectedColumnCountFromStoredProcedure(this.GetType().Name, "7", dataRecord.FieldCount.ToString()).ToDataLayerException();

            // check column names
            if (dataRecord.GetName(0) != "ruleConditionId" || dataRecord.GetName(1) != "ruleId" || dataRecord.GetName(2) != "orderId" || dataRecord.GetName(3) != "isException" || dataRecord.GetName(4) != "type" || dataRecord.GetName(5) != "conditionData" || dataRecord.GetName(6) != "isEnabled")
                throw MftContext.ForDataLayer.UnexpectedColumnNameFromStoredProcedure(this.GetType().Name).ToDataLayerException();

            // real fill part
            Id = (dataRecord[0] != DBNull.Value) ? dataRecord.GetInt64(0) : 0;
            // NULL columns map to 0, null or the zero enum value rather than throwing, so a NULL
            // key reads as id 0.
            RuleId = (dataRecord[1] != DBNull.Value) ? dataRecord.GetInt64(1) : 0;
            OrderId = (dataRecord[2] != DBNull.Value) ? dataRecord.GetInt64(2) : 0;
            IsException = (YesNoByte)((dataRecord[3] != DBNull.Value) ? dataRecord.GetByte(3) : 0);
            Type = (ConditionType)((dataRecord[4] != DBNull.Value) ? dataRecord.GetByte(4) : 0);
            // ConditionData may become null here and is then passed on to
            // ConditionBase.Deserialize in OnFillComplete.
            ConditionData = (dataRecord[5] != DBNull.Value) ? dataRecord.GetString(5) : null;
            IsEnabled = (YesNoByte)((dataRecord[6] != DBNull.Value) ? dataRecord.GetByte(6) : 0);

            // Must come after all columns are read, because deserialization uses the ConditionData
            // just filled.
            OnFillComplete();
        }


        /// <summary>
        /// Gets the ID value which is automatically populated by RecordFillable.FillFromRecord implementation. This method is part of the IdAble interface.<br />
        /// </summary>
        public long GetId()
        {
            // Widened to long to satisfy IdAble.
            return Id;
        }

        /// <summary>
        /// Takes a class name without the Condition suffix; System.Type.GetType returns null rather
        /// than throwing when no such type exists in the conditions assembly.
        /// </summary>
        public static Type GetConditionTypeFromConditionClassName(string conditionClassName)
        {
            // Example: passing "X" resolves "PRILEVEX.Conditions.XCondition, PRILEVEX.Conditions".
            return System.Type.GetType(ConditionPrefix + conditionClassName + ConditionSuffix + ConditionAssembly);
        }

        #endregion

        #region properties for class field helpers

        /// <summary>
        /// This property name hides the ConditionType enum inside the class; that is why the enum
        /// is only used through the Type property here.
        /// </summary>
        public Type ConditionType
        {
            get
            {
                string typeString = "";
                try
                {
                    // Type formats as the enum member name, or as a plain number when the value is
                    // not defined, giving a name that will not resolve.
                    typeString = ConditionPrefix + Type + ConditionSuffix + ConditionAssembly;
                    // GetType without throwOnError returns null for an unknown name, so the catch
                    // mostly sees load errors, not missing types.
                    return System.Type.GetType(typeString);
                }
                catch (Exception e)
                {
                    throw MftContext.ForDataLayer.FailedToGetConditionType(typeString, e).ToException();
                }
            }
        }

        public ConditionBase ConditionSettings
        {
            // Lazily creates default settings for the current Type when nothing has been created
            // or deserialized yet; later changes to Type do not rebuild a cached instance.
            get { return (conditionSettings == null) ? conditionSettings = ConditionBase.New(ConditionType) : conditionSettings; }
        }

        #endregion

        #region helper methods

        /// <summary>
        /// Insert and Update share the same pre-steps: update the parent rule, then serialize the
        /// settings.
        /// </summary>
        private void OnBeforeInsert()
        {
            ChangeRuleVersion();
            SerializeConditionSettings();
        }

        private void OnBeforeUpdate()
        {
            ChangeRuleVersion();
            SerializeConditionSettings();
        }

        private void ChangeRuleVersion()
        {
            // Each read of Rule runs a query, so this loads the parent rule twice; the second copy
            // is the one updated.
            if (Rule != null)
            {
                // Updating the parent rule with unchanged values is done only for its side effect
                // on the rule row, before this condition is saved.
                Rule.Update();
            }
        }

        private void OnFillComplete()
        {
            DeserializeConditionSettings();
        }

        private void DeserializeConditionSettings()
        {
            conditionSettings = ConditionBase.Deserialize(this.ConditionData);
        }


        private void SerializeConditionSettings()
        {
            // When settings were never created or deserialized, ConditionData is left as set by
            // the caller.
            if (conditionSettings != null)
            {
                this.ConditionData = conditionSettings.SerializeToString();
            }
        }

        private void OnAfterConstructor()
        {
            conditionSettings = ConditionBase.New(this.ConditionType);
        }

        #endregion
    }
}
