/*
 * Stores and loads a typed link between two users, a parent and a child, through named stored
 * procedures for insert, update, delete and several lookups. Instance methods run against the
 * provider given to the constructor, held by the base class, while the static lookups take a
 * provider explicitly. Rows coming back from the database are turned into objects by
 * FillFromRecord, which checks the column layout before reading values. Child and Parent are not
 * stored users: each read looks the user up again by id. Each procedure call translates a
 * DataAccessException into a data-layer exception naming the failing procedure.
 */
using System;
using System.Collections.Generic;
using ObdeRen.DataAccess;
using ObdeRen.LoggingAndExceptions;
using System.Data;
using PRILEVEX.DataLayer.Providers;
using PRILEVEX.DataLayer.Schema.Types;
using PRILEVEX.Logging;

namespace PRILEVEX.DataLayer.Schema
{
    public class UserRelation : DataAccessAware, RecordFillable, IdAble
    {
        /// <summary>
        /// Only Insert, the internal constructor and FillFromRecord assign this, so outside code
        /// cannot invent an id that does not come from the database.
        /// </summary>
        public long Id
        {
            get;
            protected set;
        }

        public UserRelationType Type
        {
            get;
            set;
        }

        /// <summary>
        /// Returns this so setup can be chained, e.g. new
        /// UserRelation(p).SetType(t).SetChildId(3).SetParentId(9).Insert().
        /// </summary>
        public UserRelation SetType(UserRelationType type)
        {
            Type = type;
            return this;
        }
        
        public long ChildId
        {
            get;
            set;
        }

        public UserRelation SetChildId(long childId)
        {
            ChildId = childId;
            return this;
        }
        /// <summary>
        /// Every read creates a new UserProvider over this object's provider and queries by the
        /// current ChildId, so nothing is cached: repeated reads repeat the lookup, and changing
        /// ChildId changes what is returned.
        /// </summary>
        public User Child
        {
            get
            {
                UserProvider up = new UserProvider(underlyingDataAccessProvider);
                return up.GetById(ChildId);
            }
        }

        
        public long ParentId
        {
            get;
            set;
        }

        public UserRelation SetParentId(long parentId)
        {
            ParentId = parentId;
            return this;
        }
        /// <summary>
        /// Same uncached lookup as Child, keyed by ParentId.
        /// </summary>
        public User Parent
        {
            get
            {
                UserProvider up = new UserProvider(underlyingDataAccessProvider);
                return up.GetById(ParentId);
            }
        }

        /// <summary>
        /// The cast makes the null argument pick the base constructor that takes a
        /// DataAccessProvider; the instance then has no provider for its own database calls.
        /// </summary>
        public UserRelation() : base((DataAccessProvider)null)
        {

        }

        public UserRelation(DataAccessProvider dataProvider)
            : base(dataProvider)
        {

        }

        /// <summary>
        /// Builds a fully populated instance, including Id, which public code cannot set directly.
        /// </summary>
        internal UserRelation(long id, UserRelationType type, long childId, long parentId, DataAccessProvider dataProvider)
            : base(dataProvider)
        {
            this.Id = id;
            this.Type = type;
            this.ChildId = childId;
            this.ParentId = parentId;
        }
        
        /// <summary>
        /// The procedure's scalar result is taken as the new row id. With keepOldId true the id is
        /// still returned but Id is left alone, e.g. Id 5 and a returned 42 leaves Id at 5 and
        /// returns 42.
        /// </summary>
        public long Insert(bool keepOldId=false)
        {
            try
            {
                StoredProcedure sp = underlyingDataAccessProvider.PrepareStoredProcedure("mftUserRelationInsert");
                
                // Type is sent as a byte, so relation type values have to fit in 0 to 255 to
                // round-trip through FillFromRecord.
                sp.AddParam("type", DbType.Byte, this.Type);
                
                sp.AddParam("childId", DbType.Int64, this.ChildId);
                
                sp.AddParam("parentId", DbType.Int64, this.ParentId);
                
                long id = sp.ExecuteScalarToLong();
                if (!keepOldId) this.Id = id;
                
                return id;
            }
            catch (ObdeRen.LoggingAndExceptions.DataAccessException dae)
            {
                throw MftContext.ForDataLayer.FailedToExecuteStoredProcedure("mftUserRelationInsert", dae).ToDataLayerException();
            }
        }

        /// <summary>
        /// Writes all three fields back to the row identified by Id, so Id must already hold a
        /// stored row's id.
        /// </summary>
        public virtual void Update()
        {
            try
            {
                StoredProcedure sp = underlyingDataAccessProvider.PrepareStoredProcedure("mftUserRelationUpdate");
                
                sp.AddParam("relationId", DbType.Int64, this.Id);
                
                sp.AddParam("type", DbType.Byte, this.Type);
                
                sp.AddParam("childId", DbType.Int64, this.ChildId);
                
                sp.AddParam("parentId", DbType.Int64, this.ParentId);
                
                int rows = sp.ExecuteNonQuery();
                // Exactly one row must change: 0 means no row had this Id, and more than 1 means
                // the key matched several rows; both are reported as errors.
                if (rows != 1)
                {
                    throw MftContext.ForDataLayer.WrongNumberOfRowsAffectedByStoredProcedure("mftUserRelationUpdate", rows).ToDataLayerException();
                }
            }
            catch (ObdeRen.LoggingAndExceptions.DataAccessException dae)
            {
                throw MftContext.ForDataLayer.FailedToExecuteStoredProcedure("mftUserRelationUpdate", dae).ToDataLayerException();
            }
        }

        /// <summary>
        /// Reads the stored row by Id and copies Type, ChildId and ParentId onto this object,
        /// discarding unsaved local changes; Id itself is kept.
        /// </summary>
        public virtual UserRelation Reload()
        {
            UserRelation loadedSelf = UserRelation.GetById(this.Id, underlyingDataAccessProvider);

            this.Type = loadedSelf.Type;
            
            this.ChildId = loadedSelf.ChildId;
            
            this.ParentId = loadedSelf.ParentId;
            
            return this;
        }

        /// <summary>
        /// Deletes by the current Id; this object keeps its field values afterwards, so a later
        /// Update on it would find no row and fail the one-row check.
        /// </summary>
        public void Delete()
        {
            Delete(this.Id, underlyingDataAccessProvider);
        }

        /// <summary>
        /// Shared by the instance Delete and internal callers that only hold an id.
        /// </summary>
        internal static void Delete(long id, DataAccessProvider daProvider)
        {
            try
            {
                StoredProcedure sp = daProvider.PrepareStoredProcedure("mftUserRelationDelete");
                sp.AddParam("relationId", DbType.Int64, id);
                int rows = sp.ExecuteNonQuery();
                // As in Update, anything other than one deleted row, including a missing id, is
                // raised as an error.
                if (rows != 1)
                {
                    throw MftContext.ForDataLayer.WrongNumberOfRowsAffectedByStoredProcedure("mftUserRelationDelete", rows).ToDataLayerException();
                }

            }
            catch (ObdeRen.LoggingAndExceptions.DataAccessException dae)
            {
                throw MftContext.ForDataLayer.FailedToExecuteStoredProcedure("mftUserRelationDelete", dae).ToDataLayerException();
            }
        }


        /// <summary>
        /// The filler type maps the returned row onto a UserRelation through FillFromRecord, so a
        /// changed column layout in the procedure fails there.
        /// </summary>
        internal static UserRelation GetById(long id, DataAccessProvider daProvider)
        {
            try
            {
                StoredProcedure sp = daProvider.PrepareStoredProcedure("mftUserRelationSelectById");
                sp.AddParam("relationId", DbType.Int64, id);
                return sp.ExecuteReaderToOne<UserRelation, FillerFromRecord<UserRelation>>();
            }
            catch (DataAccessException dae)
            {
                throw MftContext.ForDataLayer.FailedToExecuteStoredProcedure("mftUserRelationSelectById", dae).ToDataLayerException();
            }
        }
		
        /// <summary>
        /// Returns every relation in which the given user is the parent; the list may hold several
        /// entries, one per row returned.
        /// </summary>
        internal static List<UserRelation> GetByParentId(long ParentId, DataAccessProvider daProvider)
        {
            try
            {
                StoredProcedure sp = daProvider.PrepareStoredProcedure("mftUserRelationSelectByParentId");
                sp.AddParam("parentId", DbType.Int64, ParentId);
                return sp.ExecuteReaderTo<UserRelation, FillerFromRecord<UserRelation>>();
            }
            catch (DataAccessException dae)
            {
                throw MftContext.ForDataLayer.FailedToExecuteStoredProcedure("mftUserRelationSelectByParentId", dae).ToDataLayerException();
            }
        }

        /// <summary>
        /// Mirror of GetByParentId, matching on the child side instead.
        /// </summary>
        internal static List<UserRelation> GetByChildId(long ChildId, DataAccessProvider daProvider)
        {
            try
            {
                StoredProcedure sp = daProvider.PrepareStoredProcedure("mftUserRelationSelectByChildId");
                sp.AddParam("childId", DbType.Int64, ChildId);
                return sp.ExecuteReaderTo<UserRelation, FillerFromRecord<UserRelation>>();
            }
            catch (DataAccessException dae)
            {
                throw MftContext.ForDataLayer.FailedToExecuteStoredProcedure("mftUserRelationSelectByChildId", dae).ToDataLayerException();
            }
        }

        /// <summary>
        /// Narrows the parent lookup to one relation type; the type goes as a byte, as in Insert.
        /// </summary>
        internal static List<UserRelation> GetByParentIdAndType(long ParentId, UserRelationType Type, DataAccessProvider daProvider)
        {
            try
            {
                StoredProcedure sp = daProvider.PrepareStoredProcedure("mftUserRelationSelectByParentIdAndType");
                sp.AddParam("parentId", DbType.Int64, ParentId);
                sp.AddParam("type", DbType.Byte, Type);
                return sp.ExecuteReaderTo<UserRelation, FillerFromRecord<UserRelation>>();
            }
            catch (DataAccessException dae)
            {
                throw MftContext.ForDataLayer.FailedToExecuteStoredProcedure("mftUserRelationSelectByParentIdAndType", dae).ToDataLayerException();
            }
        }

        
        internal static List<UserRelation> GetByChildIdAndType(long ChildId, UserRelationType Type, DataAccessProvider daProvider)
        {
            try
            {
                StoredProcedure sp = daProvider.PrepareStoredProcedure("mftUserRelationSelectByChildIdAndType");
                sp.AddParam("childId", DbType.Int64, ChildId);
                sp.AddParam("type", DbType.Byte, Type);
                return sp.ExecuteReaderTo<UserRelation, FillerFromRecord<UserRelation>>();
            }
            catch (DataAccessException dae)
            {
                throw MftContext.ForDataLayer.FailedToExecuteStoredProcedure("mftUserRelationSelectByChildIdAndType", dae).ToDataLayerException();
            }
        }

        
        /// <summary>
        /// Returns a list rather than one object, so callers must handle zero or several relations
        /// between the same two users.
        /// </summary>
        internal static List<UserRelation> GetByParentIdAndChildId(long ParentId, long ChildId, DataAccessProvider daProvider)
        {
            try
            {
                StoredProcedure sp = daProvider.PrepareStoredProcedure("mftUserRelationSelectByParentIdAndChildId");
                sp.AddParam("parentId", DbType.Int64, ParentId);
                sp.AddParam("childId", DbType.Int64, ChildId);
                return sp.ExecuteReaderTo<UserRelation, FillerFromRecord<UserRelation>>();
            }
            catch (DataAccessException dae)
            {
                throw MftContext.ForDataLayer.FailedToExecuteStoredProcedure("mftUserRelationSelectByParentIdAndChildId", dae).ToDataLayerException();
            }
        }

        
        /// <summary>
        /// Most specific lookup, matching parent, child and type together; the result is still a
        /// list.
        /// </summary>
        internal static List<UserRelation> GetByParentIdAndChildIdAndType(long ParentId, long ChildId, UserRelationType Type, DataAccessProvider daProvider)
        {
            try
            {
                StoredProcedure sp = daProvider.PrepareStoredProcedure("mftUserRelationSelectByParentIdAndChildIdAndType");
                sp.AddParam("parentId", DbType.Int64, ParentId);
                sp.AddParam("childId", DbType.Int64, ChildId);
                sp.AddParam("type", DbType.Byte, Type);
                return sp.ExecuteReaderTo<UserRelation, FillerFromRecord<UserRelation>>();
            }
            catch (DataAccessException dae)
            {
                throw MftContext.ForDataLayer.FailedToExecuteStoredProcedure("mftUserRelationSelectByParentIdAndChildIdAndType", dae).ToDataLayerException();
            }
        }

        
        /// <summary>
        /// Unfiltered; the list holds one object per row in the table.
        /// </summary>
        internal static List<UserRelation> GetAll(DataAccessProvider daProvider)
        {
            try
            {
                StoredProcedure sp = daProvider.PrepareStoredProcedure("mftUserRelationSelectAll");
                return sp.ExecuteReaderTo<UserRelation, FillerFromRecord<UserRelation>>();
            }
            catch (DataAccessException dae)
            {
                throw MftContext.ForDataLayer.FailedToExecuteStoredProcedure("mftUserRelationSelectAll", dae).ToDataLayerException();
            }
        }


        /// <summary>
        /// Implemented explicitly, so it is reachable only through the RecordFillable interface, as
        /// the filler used by the lookups does.
        /// </summary>
        void RecordFillable.FillFromRecord(IDataRecord dataRecord)
        {
            // At least four columns are required; extra trailing columns are tolerated and
            // ignored.
            if (dataRecord.FieldCount < 4)
            {
                throw MftContext.ForDataLayer.UnexpectedColumnCountFromStoredProcedure("UserRelation", "4", dataRecord.FieldCount.ToString()).ToDataLayerException();
            }
            // Columns are checked by position and exact name, so reordering or renaming them in a
            // procedure's result raises an error here instead of filling wrong fields.
            if (dataRecord.GetName(0) != "relationId" || dataRecord.GetName(1) != "type" || dataRecord.GetName(2) != "childId" || dataRecord.GetName(3) != "parentId")
            {
                throw MftContext.ForDataLayer.UnexpectedColumnNameFromStoredProcedure("UserRelation").ToDataLayerException();
            }

            // Database NULLs become zero values rather than errors, e.g. a record (17, NULL, 3, 9)
            // yields Id 17, Type as the enum value 0, ChildId 3, ParentId 9.
            Id = dataRecord[0] != DBNull.Value ? dataRecord.GetInt64(0) : default(long);
            // The column is read with GetByte before the cast, so it must be stored as a single
            // byte.
            Type = (UserRelationType)(dataRecord[1] != DBNull.Value ? dataRecord.GetByte(1) : default(byte));
            ChildId = dataRecord[2] != DBNull.Value ? dataRecord.GetInt64(2) : default(long);
            ParentId = dataRecord[3] != DBNull.Value ? dataRecord.GetInt64(3) : default(long);
        }	

        /// <summary>
        /// Gives IdAble the same value as the Id property.
        /// </summary>
        public long GetId()
        {
            return Id;
        }

    }

}
