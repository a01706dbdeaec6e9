using System;
using System.Collections.Generic;
using System.Data;
using ObdeRen.DataAccess;
using ObdeRen.LoggingAndExceptions;
using PRILEVEX.DataLayer.Schema.Types;
using PRILEVEX.Logging;

namespace PRILEVEX.DataLayer.Schema
{
    /// <summary>
    /// Row object for one MFT_RULE_USER record linking a rule to an e-mail id, with IsIncluded
    /// telling whether that e-mail is included in or excluded from the rule.
    /// </summary>
    public class RuleUser : DataAccessAware, RecordFillable, IdAble
    {
        #region properties

        ///<summary>
        /// A number (Int32) representing the unique ID of this RuleUser. Obtained from insert method.<br />
        /// <br />
        ///</summary>
        public int Id { get; protected set; }


        ///<summary>
        /// A number (Int64) representing link to a unique ID of the Rule to which this RuleUser belongs. Settable through constructor OR property.<br />
        /// <br />
        ///</summary>
        public long RuleId { get; set; }
        public RuleUser SetRuleId(long ruleId)
        {
            // Only the link value changes; nothing is checked against the rule table here.
            RuleId = ruleId;
            return this;
        }


        ///<summary>
        /// A number (Int64) representing link to a unique ID of the external Email to which this RuleUser relates. Settable through constructor OR property.<br />
        /// <br />
        ///</summary>
        public long EmailId { get; set; }
        public RuleUser SetEmailId(long emailId)
        {
            EmailId = emailId;
            return this;
        }


        ///<summary>
        /// A number (byte) from a specific enumeration of possible values representing if this email is included or excluded in this rule (Tinyint, maps to enum YesNoByte). Settable through constructor OR property.<br />
        /// <br />
        /// Possible values:<br />
        /// 0 = No<br />
        /// 1 = Yes<br />
        ///</summary>
        public YesNoByte IsIncluded { get; set; }
        public RuleUser SetIsIncluded(YesNoByte isIncluded)
        {
            // The shown code does not prevent the same rule and e-mail pair from being stored
            // twice with different IsIncluded values.
            IsIncluded = isIncluded;
            return this;
        }


        #endregion

        #region methods

        ///<summary>
        /// Default constructor for this RuleUser class. Assumes the Data Access Provider to be used will be an instance of SQLServerDataAccessProvider that uses the ConnectionStringsAppSettingsKey. Use other constructor for more control.<br />
        /// <br />
        ///</summary>
        public RuleUser() : base(null) { }


        ///<summary>
        /// Constructor for this RuleUser class. Allows you to specify the Data Access Provider to be used (can be null, in which case DAL is not used).<br />
        /// <br />
        /// Returns the newly created RuleUser object for convenience.<br />
        ///<br />dataProvider - instance of the DataAccessProvider class<br />
        ///<br />
        ///</summary>
        public RuleUser(DataAccessProvider dataProvider) : base(dataProvider) { }


        ///<summary>
        /// Internal constructor for this RuleUser class. Allows you to specify ALL fields in constructor with specified Data Access Provider to be used (can be null, so DAL is skipped).<br />
        /// <br />
        /// Returns the newly created RuleUser object for convenience.<br />
        ///<br />id - a number (Int32) representing the unique ID of this RuleUser<br />
        ///<br />ruleId - a number (Int64) representing link to a unique ID of the Rule to which this RuleUser belongs<br />
        ///<br />emailId - a number (Int64) representing link to a unique ID of the external Email to which this RuleUser relates<br />
        ///<br />isIncluded - a number (byte) from a specific enumeration of possible values representing if this email is included or excluded in this rule<br />
        ///<br />dataProvider - instance of the DataAccessProvider class<br />
        ///<br />
        ///</summary>
        internal RuleUser(int id, long ruleId, long emailId, YesNoByte isIncluded, DataAccessProvider dataProvider) : base(dataProvider)
        {
            // Values are stored as given; no database access happens on construction.
            Id = id;
            RuleId = ruleId;
            EmailId = emailId;
            IsIncluded = isIncluded;
        }


        ///<summary>
        /// A wrapper around stored procedure mftRuleUserInsert, which inserts a new record into MFT_RULE_USER table.<br />
        /// <br />
        /// Returns the newly inserted record identifier (Id field associated with this object will also be set to the same exact value), for convenience.<br />
        ///<br />keepOldId - keeps the old id of the object, when set to true
        ///</summary>
        public int Insert(bool keepOldId = false)
        {
            try
            {
                // Any DataAccessException is rewrapped as a data layer exception naming
                // mftRuleUserInsert.
                StoredProcedure storedProc = underlyingDataAccessProvider.PrepareStoredProcedure("mftRuleUserInsert");
                storedProc.AddParam("ruleId", DbType.Int64, RuleId);
                storedProc.AddParam("emailId", DbType.Int64, EmailId);
                storedProc.AddParam("isIncluded", DbType.Byte, IsIncluded);
                // The id is Int32 although RuleId and EmailId are Int64; the procedure must return
                // an Int32 scalar.
                int newId = storedProc.ExecuteScalarToInt();
                // With keepOldId true the object keeps its previous Id for later Update or Delete.
                if (keepOldId == false)
                {
                    Id = newId;
                }
                return newId;
            }
            catch (DataAccessException e)
            {
                throw MftContext.ForDataLayer.FailedToExecuteStoredProcedure("mftRuleUserInsert", e).ToDataLayerException();
            }
        }


        ///<summary>
        /// A wrapper around stored procedure mftRuleUserUpdate, which performs update to one specific MFT_RULE_USER record and sets all fields to the info from Id field.<br />
        /// <br />
        ///</summary>
        public virtual void Update()
        {
            try
            {
                StoredProcedure storedProc = underlyingDataAccessProvider.PrepareStoredProcedure("mftRuleUserUpdate");
                storedProc.AddParam("ruleUserId", DbType.Int32, Id);
                storedProc.AddParam("ruleId", DbType.Int64, RuleId);
                storedProc.AddParam("emailId", DbType.Int64, EmailId);
                storedProc.AddParam("isIncluded", DbType.Byte, IsIncluded);
                int rowsAffected = storedProc.ExecuteNonQuery();
                // Exactly one row must change; zero means the Id is missing.
                if (rowsAffected != 1)
                {
                    throw MftContext.ForDataLayer.WrongNumberOfRowsAffectedByStoredProcedure("mftRuleUserUpdate", rowsAffected).ToDataLayerException();
                }
            }
            catch (DataAccessException e)
            {
                throw MftContext.ForDataLayer.FailedToExecuteStoredProcedure("mftRuleUserUpdate", e).ToDataLayerException();
            }
        }


        ///<summary>
        /// Performs a reload of the values of this instance of RuleUser class from the database via the GetById stored procedure.<br />
        /// <br />
        /// Returns the modified instance of the same object, for convenience.<br />
        ///</summary>
        public virtual RuleUser Reload()
        {
            // Id is kept; the other fields are copied from the stored record.
            RuleUser ruleUser = GetById(Id, underlyingDataAccessProvider);
            RuleId = ruleUser.RuleId;
            EmailId = ruleUser.EmailId;
            IsIncluded = ruleUser.IsIncluded;
            return this;
        }


        ///<summary>
        /// A wrapper around stored procedure mftRuleUserDelete, which deletes one specific MFT_RULE_USER record.<br />
        /// <br />
        ///</summary>
        public void Delete()
        {
            // The object keeps its Id and values after deletion.
            Delete(Id, underlyingDataAccessProvider);
        }


        ///<summary>
        /// A wrapper around stored procedure mftRuleUserDelete, which deletes one specific MFT_RULE_USER record.<br />
        /// <br />
        ///<br />id - a number (Int32) representing the unique ID of this RuleUser<br />
        ///<br />daProvider - instance of the DataAccessProvider class<br />
        ///<br />
        ///</summary>
        internal static void Delete(int id, DataAccessProvider daProvider)
        {
            try
            {
                StoredProcedure storedProc = daProvider.PrepareStoredProcedure("mftRuleUserDelete");
                storedProc.AddParam("ruleUserId", DbType.Int32, id);
                int rowsAffected = storedProc.ExecuteNonQuery();
                // A missing row counts as failure and throws.
                if (rowsAffected != 1)
                {
                    throw MftContext.ForDataLayer.WrongNumberOfRowsAffectedByStoredProcedure("mftRuleUserDelete", rowsAffected).ToDataLayerException();
                }
            }
            catch (DataAccessException e)
            {
                throw MftContext.ForDataLayer.FailedToExecuteStoredProcedure("mftRuleUserDelete", e).ToDataLayerException();
            }
        }


        ///<summary>
        /// A wrapper around stored procedure mftRuleUserSelectById, which gets one specific record from database based on parameters and fills the current RuleUser object with values.<br />
        /// <br />
        /// Returns a filled instance of the RuleUser class.<br />
        ///<br />id - a number (Int32) representing the unique ID of this RuleUser<br />
        ///<br />daProvider - instance of the DataAccessProvider class<br />
        ///<br />
        ///</summary>
        internal static RuleUser GetById(int id, DataAccessProvider daProvider)
        {
            try
            {
                StoredProcedure storedProc = daProvider.PrepareStoredProcedure("mftRuleUserSelectById");
                storedProc.AddParam("ruleUserId", DbType.Int32, id);
                return storedProc.ExecuteReaderToOne<RuleUser, FillerFromRecord<RuleUser>>();
            }
            catch (DataAccessException e)
            {
                throw MftContext.ForDataLayer.FailedToExecuteStoredProcedure("mftRuleUserSelectById", e).ToDataLayerException();
            }
        }


        ///<summary>
        /// A wrapper around stored procedure mftRuleUserSelectByEmailId, which gets many specific records from database based on parameters and fills the current RuleUser object with values.<br />
        /// <br />
        /// Returns a generic typed collection embedded with objects of this class.<br />
        ///<br />EmailId - a number (Int64) representing link to a unique ID of the external Email to which this RuleUser relates<br />
        ///<br />daProvider - instance of the DataAccessProvider class<br />
        ///<br />
        ///</summary>
        internal static List<RuleUser> GetByEmailId(long EmailId, DataAccessProvider daProvider)
        {
            try
            {
                StoredProcedure storedProc = daProvider.PrepareStoredProcedure("mftRuleUserSelectByEmailId");
                storedProc.AddParam("emailId", DbType.Int64, EmailId);
                return storedProc.ExecuteReaderTo<RuleUser, FillerFromRecord<RuleUser>>();
            }
            catch (DataAccessException e)
            {
                // A database failure is rethrown, so it is not confused with an e-mail with
                // no rules.
                throw MftContext.ForDataLayer.FailedToExecuteStoredProcedure("mftRuleUserSelectByEmailId", e).ToDataLayerException();
            }
        }


        ///<summary>
        /// A wrapper around stored procedure mftRuleUserSelectByRuleId, which gets many specific records from database based on parameters and fills the current RuleUser object with values.<br />
        /// <br />
        /// Returns a generic typed collection embedded with objects of this class.<br />
        ///<br />RuleId - a number (Int64) representing link to a unique ID of the Rule to which this RuleUser belongs<br />
        ///<br />daProvider - instance of the DataAccessProvider class<br />
        ///<br />
        ///</summary>
        internal static List<RuleUser> GetByRuleId(long RuleId, DataAccessProvider daProvider)
        {
            try
            {
                StoredProcedure storedProc = daProvider.PrepareStoredProcedure("mftRuleUserSelectByRuleId");
                storedProc.AddParam("ruleId", DbType.Int64, RuleId);
                return storedProc.ExecuteReaderTo<RuleUser, FillerFromRecord<RuleUser>>();
            }
            catch (DataAccessException e)
            {
                // Failure is rethrown; only "no users for this rule" gives an empty list.
                throw MftContext.ForDataLayer.FailedToExecuteStoredProcedure("mftRuleUserSelectByRuleId", e).ToDataLayerException();
            }
        }


        ///<summary>
        /// A wrapper around stored procedure mftRuleUserSelectByEmailIdAndIsIncluded, which gets many specific records from database based on parameters and fills the current RuleUser object with values.<br />
        /// <br />
        /// Returns a generic typed collection embedded with objects of this class.<br />
        ///<br />EmailId - a number (Int64) representing link to a unique ID of the external Email to which this RuleUser relates<br />
        ///<br />IsIncluded - a number (byte) from a specific enumeration of possible values representing if this email is included or excluded in this rule<br />
        ///<br />daProvider - instance of the DataAccessProvider class<br />
        ///<br />
        ///</summary>
        internal static List<RuleUser> GetByEmailIdAndIsIncluded(long EmailId, YesNoByte IsIncluded, DataAccessProvider daProvider)
        {
            try
            {
                StoredProcedure storedProc = daProvider.PrepareStoredProcedure("mftRuleUserSelectByEmailIdAndIsIncluded");
                storedProc.AddParam("emailId", DbType.Int64, EmailId);
                // Filters on the raw byte of the YesNoByte, 0 or 1.
                storedProc.AddParam("isIncluded", DbType.Byte, IsIncluded);
                return storedProc.ExecuteReaderTo<RuleUser, FillerFromRecord<RuleUser>>();
            }
            catch (DataAccessException e)
            {
                // Failure is rethrown as a data layer exception.
                throw MftContext.ForDataLayer.FailedToExecuteStoredProcedure("mftRuleUserSelectByEmailIdAndIsIncluded", e).ToDataLayerException();
            }
        }


        ///<summary>
        /// A wrapper around stored procedure mftRuleUserSelectByRuleIdAndIsIncluded, which gets many specific records from database based on parameters and fills the current RuleUser object with values.<br />
        /// <br />
        /// Returns a generic typed collection embedded with objects of this class.<br />
        ///<br />RuleId - a number (Int64) representing link to a unique ID of the Rule to which this RuleUser belongs<br />
        ///<br />IsIncluded - a number (byte) from a specific enumeration of possible values representing if this email is included or excluded in this rule<br />
        ///<br />daProvider - instance of the DataAccessProvider class<br />
        ///<br />
        ///</summary>
        internal static List<RuleUser> GetByRuleIdAndIsIncluded(long RuleId, YesNoByte IsIncluded, DataAccessProvider daProvider)
        {
            try
            {
                StoredProcedure storedProc = daProvider.PrepareStoredProcedure("mftRuleUserSelectByRuleIdAndIsIncluded");
                storedProc.AddParam("ruleId", DbType.Int64, RuleId);
                storedProc.AddParam("isIncluded", DbType.Byte, IsIncluded);
                return storedProc.ExecuteReaderTo<RuleUser, FillerFromRecord<RuleUser>>();
            }
            catch (DataAccessException e)
            {
                // Failure is rethrown as a data layer exception.
                throw MftContext.ForDataLayer.FailedToExecuteStoredProcedure("mftRuleUserSelectByRuleIdAndIsIncluded", e).ToDataLayerException();
            }
        }


        ///<summary>
        /// A wrapper around stored procedure mftRuleUserSelectAll, which gets many specific records from database based on parameters and fills the current RuleUser object with values.<br />
        /// <br />
        /// Returns a generic typed collection embedded with objects of this class.<br />
        ///<br />daProvider - instance of the DataAccessProvider class<br />
        ///<br />
        ///</summary>
        internal static List<RuleUser> GetAll(DataAccessProvider daProvider)
        {
            try
            {
                StoredProcedure storedProc = daProvider.PrepareStoredProcedure("mftRuleUserSelectAll");
                return storedProc.ExecuteReaderTo<RuleUser, FillerFromRecord<RuleUser>>();
            }
            catch (DataAccessException e)
            {
                // Unlike the filtered reads above, a failure here is rethrown.
                throw MftContext.ForDataLayer.FailedToExecuteStoredProcedure("mftRuleUserSelectAll", e).ToDataLayerException();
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
            if (dataRecord.FieldCount < 4)
                throw MftContext.ForDataLayer.UnexpectedColumnCountFromStoredProcedure("RuleUser", "4", dataRecord.FieldCount.ToString()).ToDataLayerException();

            // check column names
            if (dataRecord.GetName(0) != "ruleUserId" || dataRecord.GetName(1) != "ruleId" || dataRecord.GetName(2) != "emailId" || dataRecord.GetName(3) != "isIncluded")
                throw MftContext.ForDataLayer.UnexpectedColumnNameFromStoredProcedure("RuleUser").ToDataLayerException();

            // real fill part
            Id = (dataRecord[0] != DBNull.Value) ? dataRecord.GetInt32(0) : 0;
            // Columns are read by position after the name check, so a procedure must return them
            // in exactly this order; NULL values become 0.
            RuleId = (dataRecord[1] != DBNull.Value) ? dataRecord.GetInt64(1) : 0;
            EmailId = (dataRecord[2] != DBNull.Value) ? dataRecord.GetInt64(2) : 0;
            IsIncluded = (YesNoByte)((dataRecord[3] != DBNull.Value) ? dataRecord.GetByte(3) : 0);
        }


        /// <summary>
        /// Gets the ID value which is automatically populated by RecordFillable.FillFromRecord implementation. This method is part of the IdAble interface.<br />
        /// </summary>
        public long GetId()
        {
            // Int32 Id widened to long for IdAble.
            return Id;
        }

        #endregion
    }
}
