using System;
using System.Collections.Generic;
using System.Data;
using System.Text;
using ObdeRen.DataAccess;
using ObdeRen.LoggingAndExceptions;
using PRILEVEX.DataLayer.Providers;
using PRILEVEX.Logging;

namespace PRILEVEX.DataLayer.Schema
{
    /// <summary>
    /// Row object for one MFT_RULE_FOLDER record; folders form a tree through FolderParentId.
    /// </summary>
    public class RuleFolder : DataAccessAware, RecordFillable, IdAble
    {
        #region properties

        ///<summary>
        /// A number (Int32) representing the unique ID of this RuleFolder. Obtained from insert method.<br />
        /// <br />
        ///</summary>
        public int Id { get; protected set; }


        ///<summary>
        /// A number (Int32) representing link to a unique ID of the RuleFolder to which this RuleFolder belongs. Settable through constructor OR property.<br />
        /// <br />
        ///</summary>
        public int FolderParentId { get; set; }
        public RuleFolder SetFolderParentId(int folderParentId)
        {
            // No check that the parent differs from this folder or is not a descendant; cycles are
            // not prevented here.
            FolderParentId = folderParentId;
            return this;
        }


        ///<summary>
        /// filler only property<br />
        /// A RuleFolder based on the current FolderParentId.<br />
        ///</summary>
        public RuleFolder FolderParent
        {
            get
            {
                // Queries the database on every read through a new RuleFolderProvider; nothing is
                // cached.
                return new RuleFolderProvider(underlyingDataAccessProvider).GetById(FolderParentId);
            }
        }


        ///<summary>
        /// A string representing a folder name which aims to categorize rules (Maps to varchar(50) MS SQL datatype and String C# type). Settable through constructor OR property.<br />
        /// <br />
        ///</summary>
        public string FolderName { get; set; }
        public RuleFolder SetFolderName(string folderName)
        {
            FolderName = folderName;
            return this;
        }


        ///<summary>
        /// A string representing description of this folder (Maps to varchar(max) MS SQL datatype and String C# type). Settable through constructor OR property.<br />
        /// <br />
        ///</summary>
        public string FolderDescription { get; set; }
        public RuleFolder SetFolderDescription(string folderDescription)
        {
            FolderDescription = folderDescription;
            return this;
        }


        #endregion

        #region methods

        ///<summary>
        /// Default constructor for this RuleFolder class. Assumes the Data Access Provider to be used will be an instance of SQLServerDataAccessProvider that uses the ConnectionStringsAppSettingsKey. Use other constructor for more control.<br />
        /// <br />
        ///</summary>
        public RuleFolder() : base(null) { }


        ///<summary>
        /// Constructor for this RuleFolder class. Allows you to specify the Data Access Provider to be used (can be null, in which case DAL is not used).<br />
        /// <br />
        /// Returns the newly created RuleFolder object for convenience.<br />
        ///<br />dataProvider - instance of the DataAccessProvider class<br />
        ///<br />
        ///</summary>
        public RuleFolder(DataAccessProvider dataProvider) : base(dataProvider) { }


        ///<summary>
        /// Internal constructor for this RuleFolder class. Allows you to specify ALL fields in constructor with specified Data Access Provider to be used (can be null, so DAL is skipped).<br />
        /// <br />
        /// Returns the newly created RuleFolder object for convenience.<br />
        ///<br />id - a number (Int32) representing the unique ID of this RuleFolder<br />
        ///<br />folderParentId - a number (Int32) representing link to a unique ID of the RuleFolder to which this RuleFolder belongs<br />
        ///<br />folderName - a string representing a folder name which aims to categorize rules<br />
        ///<br />folderDescription - a string representing description of this folder<br />
        ///<br />dataProvider - instance of the DataAccessProvider class<br />
        ///<br />
        ///</summary>
        internal RuleFolder(int id, int folderParentId, string folderName, string folderDescription, DataAccessProvider dataProvider) : base(dataProvider)
        {
            // Unlike RuleCondition, no post-construction step; values are stored as given.
            Id = id;
            FolderParentId = folderParentId;
            FolderName = folderName;
            FolderDescription = folderDescription;
        }


        ///<summary>
        /// A wrapper around stored procedure mftRuleFolderInsert, which inserts a new record into MFT_RULE_FOLDER table.<br />
        /// <br />
        /// Returns the newly inserted record identifier (Id field associated with this object will also be set to the same exact value), for convenience.<br />
        ///<br />keepOldId - keeps the old id of the object, when set to true
        ///</summary>
        public int Insert(bool keepOldId = false)
        {
            try
            {
                // Any DataAccessException is rewrapped as a data layer exception naming
                // mftRuleFolderInsert.
                StoredProcedure storedProc = underlyingDataAccessProvider.PrepareStoredProcedure("mftRuleFolderInsert");
                storedProc.AddParam("folderParentId", DbType.Int32, FolderParentId);
                storedProc.AddParam("folderName", DbType.String, FolderName);
                storedProc.AddParam("folderDescription", DbType.String, FolderDescription);
                // The procedure must return the new Int32 identity as a scalar.
                int newId = storedProc.ExecuteScalarToInt();
                // With keepOldId true the object keeps its previous Id, so later Update or Delete
                // act on that old row.
                if (keepOldId == false)
                {
                    Id = newId;
                }
                return newId;
            }
            catch (DataAccessException e)
            {
                throw MftContext.ForDataLayer.FailedToExecuteStoredProcedure("mftRuleFolderInsert", e).ToDataLayerException();
            }
        }


        ///<summary>
        /// A wrapper around stored procedure mftRuleFolderUpdate, which performs update to one specific MFT_RULE_FOLDER record and sets all fields to the info from Id field.<br />
        /// <br />
        ///</summary>
        public virtual void Update()
        {
            try
            {
                StoredProcedure storedProc = underlyingDataAccessProvider.PrepareStoredProcedure("mftRuleFolderUpdate");
                storedProc.AddParam("folderId", DbType.Int32, Id);
                storedProc.AddParam("folderParentId", DbType.Int32, FolderParentId);
                storedProc.AddParam("folderName", DbType.String, FolderName);
                storedProc.AddParam("folderDescription", DbType.String, FolderDescription);
                int rowsAffected = storedProc.ExecuteNonQuery();
                // Exactly one row must change; any other count, including zero for a missing Id,
                // throws.
                if (rowsAffected != 1)
                {
                    throw MftContext.ForDataLayer.WrongNumberOfRowsAffectedByStoredProcedure("mftRuleFolderUpdate", rowsAffected).ToDataLayerException();
                }
            }
            catch (DataAccessException e)
            {
                throw MftContext.ForDataLayer.FailedToExecuteStoredProcedure("mftRuleFolderUpdate", e).ToDataLayerException();
            }
        }


        ///<summary>
        /// Performs a reload of the values of this instance of RuleFolder class from the database via the GetById stored procedure.<br />
        /// <br />
        /// Returns the modified instance of the same object, for convenience.<br />
        ///</summary>
        public virtual RuleFolder Reload()
        {
            // Id is kept; the three other fields are replaced with the stored values.
            RuleFolder ruleFolder = GetById(Id, underlyingDataAccessProvider);
            FolderParentId = ruleFolder.FolderParentId;
            FolderName = ruleFolder.FolderName;
            FolderDescription = ruleFolder.FolderDescription;
            return this;
        }


        ///<summary>
        /// A wrapper around stored procedure mftRuleFolderDelete, which deletes one specific MFT_RULE_FOLDER record.<br />
        /// <br />
        ///</summary>
        public void Delete()
        {
            // The object keeps its Id and values after the row is removed.
            Delete(Id, underlyingDataAccessProvider);
        }


        ///<summary>
        /// A wrapper around stored procedure mftRuleFolderDelete, which deletes one specific MFT_RULE_FOLDER record.<br />
        /// <br />
        ///<br />id - a number (Int32) representing the unique ID of this RuleFolder<br />
        ///<br />daProvider - instance of the DataAccessProvider class<br />
        ///<br />
        ///</summary>
        internal static void Delete(int id, DataAccessProvider daProvider)
        {
            try
            {
                StoredProcedure storedProc = daProvider.PrepareStoredProcedure("mftRuleFolderDelete");
                storedProc.AddParam("folderId", DbType.Int32, id);
                int rowsAffected = storedProc.ExecuteNonQuery();
                // Deleting an id that no longer exists throws rather than succeeding quietly.
                if (rowsAffected != 1)
                {
                    throw MftContext.ForDataLayer.WrongNumberOfRowsAffectedByStoredProcedure("mftRuleFolderDelete", rowsAffected).ToDataLayerException();
                }
            }
            catch (DataAccessException e)
            {
                throw MftContext.ForDataLayer.FailedToExecuteStoredProcedure("mftRuleFolderDelete", e).ToDataLayerException();
            }
        }


        ///<summary>
        /// A wrapper around stored procedure mftRuleFolderSelectById, which gets one specific record from database based on parameters and fills the current RuleFolder object with values.<br />
        /// <br />
        /// Returns a filled instance of the RuleFolder class.<br />
        ///<br />id - a number (Int32) representing the unique ID of this RuleFolder<br />
        ///<br />daProvider - instance of the DataAccessProvider class<br />
        ///<br />
        ///</summary>
        internal static RuleFolder GetById(int id, DataAccessProvider daProvider)
        {
            try
            {
                StoredProcedure storedProc = daProvider.PrepareStoredProcedure("mftRuleFolderSelectById");
                storedProc.AddParam("folderId", DbType.Int32, id);
                // Built through FillFromRecord, so column names and order are checked.
                return storedProc.ExecuteReaderToOne<RuleFolder, FillerFromRecord<RuleFolder>>();
            }
            catch (DataAccessException e)
            {
                throw MftContext.ForDataLayer.FailedToExecuteStoredProcedure("mftRuleFolderSelectById", e).ToDataLayerException();
            }
        }


        ///<summary>
        /// A wrapper around stored procedure mftRuleFolderSelectAll, which gets many specific records from database based on parameters and fills the current RuleFolder object with values.<br />
        /// <br />
        /// Returns a generic typed collection embedded with objects of this class.<br />
        ///<br />daProvider - instance of the DataAccessProvider class<br />
        ///<br />
        ///</summary>
        internal static List<RuleFolder> GetAll(DataAccessProvider daProvider)
        {
            try
            {
                StoredProcedure storedProc = daProvider.PrepareStoredProcedure("mftRuleFolderSelectAll");
                // Unlike the filtered reads in the sibling classes, a failure here is rethrown,
                // not turned into an empty list.
                return storedProc.ExecuteReaderTo<RuleFolder, FillerFromRecord<RuleFolder>>();
            }
            catch (DataAccessException e)
            {
                throw MftContext.ForDataLayer.FailedToExecuteStoredProcedure("mftRuleFolderSelectAll", e).ToDataLayerException();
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
                throw MftContext.ForDataLayer.UnexpectedColumnCountFromStoredProcedure("RuleFolder", "4", dataRecord.FieldCount.ToString()).ToDataLayerException();

            // check column names
            if (dataRecord.GetName(0) != "folderId" || dataRecord.GetName(1) != "folderParentId" || dataRecord.GetName(2) != "folderName" || dataRecord.GetName(3) != "folderDescription")
                throw MftContext.ForDataLayer.UnexpectedColumnNameFromStoredProcedure("RuleFolder").ToDataLayerException();

            // real fill part
            Id = (dataRecord[0] != DBNull.Value) ? dataRecord.GetInt32(0) : 0;
            // A NULL parent reads as 0, so a root folder and a folder whose parent id is 0 look
            // the same.
            FolderParentId = (dataRecord[1] != DBNull.Value) ? dataRecord.GetInt32(1) : 0;
            FolderName = (dataRecord[2] != DBNull.Value) ? dataRecord.GetString(2) : null;
            FolderDescription = (dataRecord[3] != DBNull.Value) ? dataRecord.GetString(3) : null;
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
