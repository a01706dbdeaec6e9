/*
 * Persists a rule row through named stored procedures. Insert, Update, Delete and the static
 * readers each wrap one procedure and turn a DataAccessException into a data-layer exception. Rows
 * read back pass through FillFromRecord, which checks the column layout before mapping each column
 * to a property. Every Insert and Update first stamps a fresh VersionGuid and rebuilds
 * RuleDescription, an HTML summary built from the rule's fields and its enabled conditions.
 * Editing works on a temporary copy: DuplicateForEdit clones the rule and its conditions, and
 * CreateOrUpdateTempRule later promotes that copy so it replaces the source rule and takes its
 * order slot.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.ComponentModel.DataAnnotations;
using System.Data;
using System.Linq;
using System.Text;
using ObdeRen.DataAccess;
using ObdeRen.LoggingAndExceptions;
using ObdeRen.Util;
using PRILEVEX.Conditions;
using PRILEVEX.Conditions.Types;
using PRILEVEX.DataLayer.Schema.Types;
using PRILEVEX.Logging;

namespace PRILEVEX.DataLayer.Schema {
    /// <summary>
    /// One instance mirrors one rule row. Besides its own columns, it reaches related users,
    /// e-mails and conditions through the base class's data provider.
    /// </summary>
    public class Rule : DataAccessAware, RecordFillable, IdAble {

        public string TenantDomain;

        /// <summary>
        /// Only the internal constructor, FillFromRecord and Insert (when keepOldId is false)
        /// assign this. It is the key for Update, Delete, Reload and the condition lookups.
        /// </summary>
        public long Id { get; protected set; }
        public int OrderId { get; set; }
        /// <summary>
        /// Each SetX method assigns one property and returns this so calls can be chained. None of
        /// them writes to the database; Insert or Update must follow.
        /// </summary>
        public Rule SetOrderId(int orderId) {
            OrderId = orderId;
            return this;
        }
        public string Name { get; set; }
        public Rule SetName(string name) {
            Name = name;
            return this;
        }
        public string Description { get; set; }
        public Rule SetDescription(string description) {
            Description = description;
            return this;
        }
        public string RuleDescription { get; set; }
        public Rule SetRuleDescription(string ruleDescription) {
            RuleDescription = ruleDescription;
            return this;
        }
        public RuleDirection Direction { get; set; }
        public Rule SetDirection(RuleDirection direction) {
            Direction = direction;
            return this;
        }
        public YesNoByte IsEnabled { get; set; }
        public Rule SetIsEnabled(YesNoByte isEnabled) {
            IsEnabled = isEnabled;
            return this;
        }
        public YesNoByte IsForAllUsers { get; set; }
        public Rule SetIsForAllUsers(YesNoByte isForAllUsers) {
            IsForAllUsers = isForAllUsers;
            return this;
        }
        public YesNoByte HasUserExclude { get; set; }
        public Rule SetHasUserExclude(YesNoByte hasUserExclude) {
            HasUserExclude = hasUserExclude;
            return this;
        }
        public YesNoByte HasCondition { get; set; }
        public Rule SetHasCondition(YesNoByte hasCondition) {
            HasCondition = hasCondition;
            return this;
        }
        public LogicOperator ConditionMode { get; set; }
        public Rule SetConditionMode(LogicOperator conditionMode) {
            ConditionMode = conditionMode;
            return this;
        }
        public YesNoByte HasException { get; set; }
        public Rule SetHasException(YesNoByte hasException) {
            HasException = hasException;
            return this;
        }
        public LogicOperator ExceptionMode { get; set; }
        public Rule SetExceptionMode(LogicOperator exceptionMode) {
            ExceptionMode = exceptionMode;
            return this;
        }
        public DownloadAuthenticationMode AuthenticationMode { get; set; }
        public Rule SetAuthenticationMode(DownloadAuthenticationMode authenticationMode) {
            AuthenticationMode = authenticationMode;
            return this;
        }
        public int AttachmentProcessing { get; set; }
        public Rule SetAttachmentProcessing(int attachmentProcessing) {
            AttachmentProcessing = attachmentProcessing;
            return this;
        }
        public YesNoByte IsFailNotificationEnabled { get; set; }
        public Rule SetIsFailNotificationEnabled(YesNoByte isFailNotificationEnabled) {
            IsFailNotificationEnabled = isFailNotificationEnabled;
            return this;
        }
        public YesNoByte IsSuccessNotificationEnabled { get; set; }
        public Rule SetIsSuccessNotificationEnabled(YesNoByte isSuccessNotificationEnabled) {
            IsSuccessNotificationEnabled = isSuccessNotificationEnabled;
            return this;
        }
        public DownloadNotice DownloadNotificationMode { get; set; }
        public Rule SetDownloadNotificationMode(DownloadNotice downloadNotificationMode) {
            DownloadNotificationMode = downloadNotificationMode;
            return this;
        }
        public RuleAction RuleAction { get; set; }
        public Rule SetRuleAction(RuleAction ruleAction) {
            RuleAction = ruleAction;
            return this;
        }
        public string VersionGuid { get; set; }
        public Rule SetVersionGuid(string versionGuid) {
            VersionGuid = versionGuid;
            return this;
        }
        public double ExpirationDays { get; set; }
        public Rule SetExpirationDays(double expirationDays) {
            ExpirationDays = expirationDays;
            return this;
        }
        public int MaxDownloadsPerRecipient { get; set; }
        public Rule SetMaxDownloadsPerRecipient(int maxDownloadsPerRecipient) {
            MaxDownloadsPerRecipient = maxDownloadsPerRecipient;
            return this;
        }
        public YesNoByte IsTemporary { get; set; }
        public Rule SetIsTemporary(YesNoByte isTemporary) {
            IsTemporary = isTemporary;
            return this;
        }
        public long TempForId { get; set; }
        public Rule SetTempForId(long tempForId) {
            TempForId = tempForId;
            return this;
        }
        public DateTime CreationDate { get; set; }
        public Rule SetCreationDate(DateTime creationDate) {
            CreationDate = creationDate;
            return this;
        }
        public RuleAttachmentType AttachmentType { get; set; }
        public Rule SetAttachmentType(RuleAttachmentType attachmentType) {
            AttachmentType = attachmentType;
            return this;
        }
        
        /// <summary>
        /// Used when all column values are already known. Unlike the public constructors it also
        /// sets Id.
        /// </summary>
        internal Rule(long id, int orderId, string name, string description, string ruleDescription, RuleDirection direction, YesNoByte isEnabled, YesNoByte isForAllUsers, YesNoByte hasUserExclude, YesNoByte hasCondition, LogicOperator conditionMode, YesNoByte hasException, LogicOperator exceptionMode, DownloadAuthenticationMode authenticationMode, int attachmentProcessing, YesNoByte isFailNotificationEnabled, YesNoByte isSuccessNotificationEnabled, DownloadNotice downloadNotificationMode, RuleAction ruleAction, string versionGuid, double expirationDays, int maxDownloadsPerRecipient, YesNoByte isTemporary, long tempForId, DateTime creationDate, RuleAttachmentType attachmentType, DataAccessProvider dataProvider) : base(dataProvider) {
            Id = id;
            OrderId = orderId;
            Name = name;
            Description = description;
            RuleDescription = ruleDescription;
            Direction = direction;
            IsEnabled = isEnabled;
            IsForAllUsers = isForAllUsers;
            HasUserExclude = hasUserExclude;
            HasCondition = hasCondition;
            ConditionMode = conditionMode;
            HasException = hasException;
            ExceptionMode = exceptionMode;
            AuthenticationMode = authenticationMode;
            AttachmentProcessing = attachmentProcessing;
            IsFailNotificationEnabled = isFailNotificationEnabled;
            IsSuccessNotificationEnabled = isSuccessNotificationEnabled;
            DownloadNotificationMode = downloadNotificationMode;
            RuleAction = ruleAction;
            VersionGuid = versionGuid;
            ExpirationDays = expirationDays;
            MaxDownloadsPerRecipient = maxDownloadsPerRecipient;
            IsTemporary = isTemporary;
            TempForId = tempForId;
            CreationDate = creationDate;
            AttachmentType = attachmentType;
        }

        /// <summary>
        /// Passes null to the base, so no data access provider is supplied at construction.
        /// </summary>
        public Rule() : base(null) {
        }

        public Rule(DataAccessProvider dataProvider) : base(dataProvider) {
        }

        /// <summary>
        /// OnBeforeInsert runs before any parameter is added, so the new VersionGuid and rebuilt
        /// RuleDescription are the values written. The procedure's scalar result is the new row id.
        /// With keepOldId true, this object keeps its existing Id and only returns the new one.
        /// DuplicateForEdit relies on this so the original rule still points at its own row.
        /// </summary>
        public long Insert(bool keepOldId = false) {
            try {
                StoredProcedure sp = underlyingDataAccessProvider.PrepareStoredProcedure("mftRuleInsert");
                OnBeforeInsert();
                sp.AddParam("orderId", DbType.Int32, OrderId);
                sp.AddParam("name", DbType.String, Name);
                sp.AddParam("description", DbType.String, Description);
                sp.AddParam("ruleDescription", DbType.String, RuleDescription);
                sp.AddParam("direction", DbType.Byte, Direction);
                sp.AddParam("isEnabled", DbType.Byte, IsEnabled);
                sp.AddParam("isForAllUsers", DbType.Byte, IsForAllUsers);
                sp.AddParam("hasUserExclude", DbType.Byte, HasUserExclude);
                sp.AddParam("hasCondition", DbType.Byte, HasCondition);
                sp.AddParam("conditionMode", DbType.Byte, ConditionMode);
                sp.AddParam("hasException", DbType.Byte, HasException);
                sp.AddParam("exceptionMode", DbType.Byte, ExceptionMode);
                sp.AddParam("authenticationMode", DbType.Int32, AuthenticationMode);
                sp.AddParam("attachmentProcessing", DbType.Int32, AttachmentProcessing);
                sp.AddParam("isFailNotificationEnabled", DbType.Byte, IsFailNotificationEnabled);
                sp.AddParam("isSuccessNotificationEnabled", DbType.Byte, IsSuccessNotificationEnabled);
                sp.AddParam("downloadNotificationMode", DbType.Int32, DownloadNotificationMode);
                sp.AddParam("ruleAction", DbType.Byte, RuleAction);
                sp.AddParam("versionGuid", DbType.String, VersionGuid);
                sp.AddParam("expirationDays", DbType.Double, ExpirationDays);
                sp.AddParam("maxDownloadsPerRecipient", DbType.Int32, MaxDownloadsPerRecipient);
                sp.AddParam("isTemporary", DbType.Byte, IsTemporary);
                sp.AddParam("tempForId", DbType.Int64, TempForId);
                sp.AddParam("creationDate", DbType.DateTime, CreationDate);
                sp.AddParam("attachmentType", DbType.Byte, AttachmentType);
                // ExecuteScalarToLong turns the procedure's single result value into the id of the
                // inserted row.
                long id = sp.ExecuteScalarToLong();
                // Either way the new id is returned, so callers that kept the old Id can still
                // load the inserted copy.
                if (!keepOldId) {
                    Id = id;
                }
                return id;
            } catch (DataAccessException exception) {
                throw MftContext.ForDataLayer.FailedToExecuteStoredProcedure("mftRuleInsert", exception).ToDataLayerException();
            }
        }

        /// <summary>
        /// Writes every column back by Id after refreshing VersionGuid and RuleDescription. It
        /// expects exactly one affected row. Zero rows (for example an Id that no longer exists) or
        /// several rows raise a wrong-row-count data-layer exception.
        /// </summary>
        public virtual void Update() {
            try {
                var sp = underlyingDataAccessProvider.PrepareStoredProcedure("mftRuleUpdate");
                OnBeforeUpdate();
                sp.AddParam("ruleId", DbType.Int64, Id);
                sp.AddParam("orderId", DbType.Int32, OrderId);
                sp.AddParam("name", DbType.String, Name);
                sp.AddParam("description", DbType.String, Description);
                sp.AddParam("ruleDescription", DbType.String, RuleDescription);
                sp.AddParam("direction", DbType.Byte, Direction);
                sp.AddParam("isEnabled", DbType.Byte, IsEnabled);
                sp.AddParam("isForAllUsers", DbType.Byte, IsForAllUsers);
                sp.AddParam("hasUserExclude", DbType.Byte, HasUserExclude);
                sp.AddParam("hasCondition", DbType.Byte, HasCondition);
                sp.AddParam("conditionMode", DbType.Byte, ConditionMode);
                sp.AddParam("hasException", DbType.Byte, HasException);
                sp.AddParam("exceptionMode", DbType.Byte, ExceptionMode);
                sp.AddParam("authenticationMode", DbType.Int32, AuthenticationMode);
                sp.AddParam("attachmentProcessing", DbType.Int32, AttachmentProcessing);
                sp.AddParam("isFailNotificationEnabled", DbType.Byte, IsFailNotificationEnabled);
                sp.AddParam("isSuccessNotificationEnabled", DbType.Byte, IsSuccessNotificationEnabled);
                sp.AddParam("downloadNotificationMode", DbType.Int32, DownloadNotificationMode);
                sp.AddParam("ruleAction", DbType.Byte, RuleAction);
                sp.AddParam("versionGuid", DbType.String, VersionGuid);
                sp.AddParam("expirationDays", DbType.Double, ExpirationDays);
                sp.AddParam("maxDownloadsPerRecipient", DbType.Int32, MaxDownloadsPerRecipient);
                sp.AddParam("isTemporary", DbType.Byte, IsTemporary);
                sp.AddParam("tempForId", DbType.Int64, TempForId);
                sp.AddParam("creationDate", DbType.DateTime, CreationDate);
                sp.AddParam("attachmentType", DbType.Byte, AttachmentType);
                int res = sp.ExecuteNonQuery();
                if (res != 1) {
                    throw MftContext.ForDataLayer.WrongNumberOfRowsAffectedByStoredProcedure("mftRuleUpdate", res).ToDataLayerException();
                }
            } catch (DataAccessException exception) {
                throw MftContext.ForDataLayer.FailedToExecuteStoredProcedure("mftRuleUpdate", exception).ToDataLayerException();
            }
        }

        /// <summary>
        /// Re-reads the row by Id and copies every column except Id onto this instance, so
        /// references held elsewhere see the stored state. Unsaved in-memory changes are
        /// overwritten.
        /// </summary>
        public virtual Rule Reload() {
            Rule newer = GetById(Id, underlyingDataAccessProvider);
            OrderId = newer.OrderId;
            Name = newer.Name;
            Description = newer.Description;
            RuleDescription = newer.RuleDescription;
            Direction = newer.Direction;
            IsEnabled = newer.IsEnabled;
            IsForAllUsers = newer.IsForAllUsers;
            HasUserExclude = newer.HasUserExclude;
            HasCondition = newer.HasCondition;
            ConditionMode = newer.ConditionMode;
            HasException = newer.HasException;
            ExceptionMode = newer.ExceptionMode;
            AuthenticationMode = newer.AuthenticationMode;
            AttachmentProcessing = newer.AttachmentProcessing;
            IsFailNotificationEnabled = newer.IsFailNotificationEnabled;
            IsSuccessNotificationEnabled = newer.IsSuccessNotificationEnabled;
            DownloadNotificationMode = newer.DownloadNotificationMode;
            RuleAction = newer.RuleAction;
            VersionGuid = newer.VersionGuid;
            ExpirationDays = newer.ExpirationDays;
            MaxDownloadsPerRecipient = newer.MaxDownloadsPerRecipient;
            IsTemporary = newer.IsTemporary;
            TempForId = newer.TempForId;
            CreationDate = newer.CreationDate;
            AttachmentType = newer.AttachmentType;
            return this;
        }

        /// <summary>
        /// Deletes only the rule row. DeleteWithConditions also removes the rule's conditions.
        /// </summary>
        public void Delete() {
            Delete(Id, underlyingDataAccessProvider);
        }

        /// <summary>
        /// Requires exactly one affected row. Deleting an id that is absent (0 rows) raises the
        /// wrong-row-count exception.
        /// </summary>
        internal static void Delete(long id, DataAccessProvider daProvider) {
            try {
                var sp = daProvider.PrepareStoredProcedure("mftRuleDelete");
                sp.AddParam("ruleId", DbType.Int64, id);
                int res = sp.ExecuteNonQuery();
                if (res != 1) {
                    throw MftContext.ForDataLayer.WrongNumberOfRowsAffectedByStoredProcedure("mftRuleDelete", res).ToDataLayerException();
                }
            } catch (DataAccessException exception) {
                throw MftContext.ForDataLayer.FailedToExecuteStoredProcedure("mftRuleDelete", exception).ToDataLayerException();
            }
        }

        /// <summary>
        /// FillerFromRecord&lt;Rule&gt; builds each Rule and runs FillFromRecord on the single
        /// expected row.
        /// </summary>
        internal static Rule GetById(long id, DataAccessProvider daProvider) {
            try {
                var sp = daProvider.PrepareStoredProcedure("mftRuleSelectById");
                sp.AddParam("ruleId", DbType.Int64, id);
                return sp.ExecuteReaderToOne<Rule, FillerFromRecord<Rule>>();
            } catch (DataAccessException exception) {
                throw MftContext.ForDataLayer.FailedToExecuteStoredProcedure("mftRuleSelectById", exception).ToDataLayerException();
            }
        }

        /// <summary>
        /// Lists rules by their temporary flag, for example to find pending edit copies.
        /// </summary>
        internal static List<Rule> GetByIsTemporary(YesNoByte IsTemporary, DataAccessProvider daProvider) {
            try {
                var sp = daProvider.PrepareStoredProcedure("mftRuleSelectByIsTemporary");
                sp.AddParam("isTemporary", DbType.Byte, IsTemporary);
                return sp.ExecuteReaderTo<Rule, FillerFromRecord<Rule>>();
            } catch (DataAccessException exception) {
                throw MftContext.ForDataLayer.FailedToExecuteStoredProcedure("mftRuleSelectByIsTemporary", exception).ToDataLayerException();
            }
        }

        /// <summary>
        /// Returns every rule row. MoveUpAndSave, MoveDownAndSave and CreateOrUpdateTempRule filter
        /// and sort this list in memory.
        /// </summary>
        internal static List<Rule> GetAll(DataAccessProvider daProvider) {
            try {
                var sp = daProvider.PrepareStoredProcedure("mftRuleSelectAll");
                return sp.ExecuteReaderTo<Rule, FillerFromRecord<Rule>>();
            } catch (DataAccessException exception) {
                throw MftContext.ForDataLayer.FailedToExecuteStoredProcedure("mftRuleSelectAll", exception).ToDataLayerException();
            }
        }

        /// <summary>
        /// At least 26 columns are required, and the first 26 must carry these exact names in this
        /// order. Extra trailing columns are ignored. Each typed getter must match the column type
        /// the procedure returns: authenticationMode and downloadNotificationMode are read as
        /// Int32, matching how Insert and Update send them. The other enum columns are read as
        /// bytes.
        /// </summary>
        void RecordFillable.FillFromRecord(IDataRecord dataRecord) {
            if (dataRecord.FieldCount < 26) {
                throw MftContext.ForDataLayer.UnexpectedColumnCountFromStoredProcedure("Rule", "26", dataRecord.FieldCount.ToString()).ToDataLayerException();
            }
            if (dataRecord.GetName(0) != "ruleId" || dataRecord.GetName(1) != "orderId" || dataRecord.GetName(2) != "name" || dataRecord.GetName(3) != "description" || dataRecord.GetName(4) != "ruleDescription" || dataRecord.GetName(5) != "direction" || dataRecord.GetName(6) != "isEnabled" || dataRecord.GetName(7) != "isForAllUsers" || dataRecord.GetName(8) != "hasUserExclude" || dataRecord.GetName(9) != "hasCondition" || dataRecord.GetName(10) != "conditionMode" || dataRecord.GetName(11) != "hasException" || dataRecord.GetName(12) != "exceptionMode" || dataRecord.GetName(13) != "authenticationMode" || dataRecord.GetName(14) != "attachmentProcessing" || dataRecord.GetName(15) != "isFailNotificationEnabled" || dataRecord.GetName(16) != "isSuccessNotificationEnabled" || dataRecord.GetName(17) != "downloadNotificationMode" || dataRecord.GetName(18) != "ruleAction" || dataRecord.GetName(19) != "versionGuid" || dataRecord.GetName(20) != "expirationDays" || dataRecord.GetName(21) != "maxDownloadsPerRecipient" || dataRecord.GetName(22) != "isTemporary" || dataRecord.GetName(23) != "tempForId" || dataRecord.GetName(24) != "creationDate" || dataRecord.GetName(25) != "attachmentType") {
                throw MftContext.ForDataLayer.UnexpectedColumnNameFromStoredProcedure("Rule").ToDataLayerException();
            }
            // A NULL column becomes 0, null or, for creationDate, a fixed default date, instead of
            // an exception.
            Id = dataRecord.IsDBNull(0) ? 0 : dataRecord.GetInt64(0);
            OrderId = dataRecord.IsDBNull(1) ? 0 : dataRecord.GetInt32(1);
            Name = dataRecord.IsDBNull(2) ? null : dataRecord.GetString(2);
            Description = dataRecord.IsDBNull(3) ? null : dataRecord.GetString(3);
            RuleDescription = dataRecord.IsDBNull(4) ? null : dataRecord.GetString(4);
            Direction = (RuleDirection)(dataRecord.IsDBNull(5) ? 0 : dataRecord.GetByte(5));
            IsEnabled = (YesNoByte)(dataRecord.IsDBNull(6) ? 0 : dataRecord.GetByte(6));
            IsForAllUsers = (YesNoByte)(dataRecord.IsDBNull(7) ? 0 : dataRecord.GetByte(7));
            HasUserExclude = (YesNoByte)(dataRecord.IsDBNull(8) ? 0 : dataRecord.GetByte(8));
            HasCondition = (YesNoByte)(dataRecord.IsDBNull(9) ? 0 : dataRecord.GetByte(9));
            ConditionMode = (LogicOperator)(dataRecord.IsDBNull(10) ? 0 : dataRecord.GetByte(10));
            HasException = (YesNoByte)(dataRecord.IsDBNull(11) ? 0 : dataRecord.GetByte(11));
            ExceptionMode = (LogicOperator)(dataRecord.IsDBNull(12) ? 0 : dataRecord.GetByte(12));
            AuthenticationMode = (DownloadAuthenticationMode)(dataRecord.IsDBNull(13) ? 0 : dataRecord.GetInt32(13));
            AttachmentProcessing = dataRecord.IsDBNull(14) ? 0 : dataRecord.GetInt32(14);
            IsFailNotificationEnabled = (YesNoByte)(dataRecord.IsDBNull(15) ? 0 : dataRecord.GetByte(15));
            IsSuccessNotificationEnabled = (YesNoByte)(dataRecord.IsDBNull(16) ? 0 : dataRecord.GetByte(16));
            DownloadNotificationMode = (DownloadNotice)(dataRecord.IsDBNull(17) ? 0 : dataRecord.GetInt32(17));
            RuleAction = (RuleAction)(dataRecord.IsDBNull(18) ? 0 : dataRecord.GetByte(18));
            VersionGuid = dataRecord.IsDBNull(19) ? null : dataRecord.GetString(19);
            ExpirationDays = dataRecord.IsDBNull(20) ? 0 : dataRecord.GetDouble(20);
            MaxDownloadsPerRecipient = dataRecord.IsDBNull(21) ? 0 : dataRecord.GetInt32(21);
            IsTemporary = (YesNoByte)(dataRecord.IsDBNull(22) ? 0 : dataRecord.GetByte(22));
            TempForId = dataRecord.IsDBNull(23) ? 0 : dataRecord.GetInt64(23);
            CreationDate = dataRecord.IsDBNull(24) ? new DateTime(1980, 1, 1) : dataRecord.GetDateTime(24);
            AttachmentType = (RuleAttachmentType)(dataRecord.IsDBNull(25) ? 0 : dataRecord.GetByte(25));
        }

        public long GetId() {
            return Id;
        }

        /// <summary>
        /// Both hooks run before parameters are added. Changing this order would store a stale
        /// VersionGuid or description.
        /// </summary>
        private void OnBeforeInsert() {
            ChangeVersion();
            RecomputeRuleDescription();
        }

        private void OnBeforeUpdate() {
            ChangeVersion();
            RecomputeRuleDescription();
        }

        /// <summary>
        /// The "N" format gives 32 hex digits with no hyphens. Each save therefore produces a new
        /// version token.
        /// </summary>
        internal void ChangeVersion() {
            VersionGuid = Guid.NewGuid().ToString("N");
        }

        /// <summary>
        /// Resolves the rule's recipients as User objects in three steps. First it collects e-mail
        /// addresses, either from every enabled user of at least User type with a default e-mail,
        /// or from the rule's included rule-user rows. Next, when HasUserExclude is set, it drops
        /// every address that also appears in the excluded rows; the comparison is exact string
        /// equality. Finally it maps each remaining address back to a user through the first e-mail
        /// record found for it.
        /// </summary>
        public List<User> GetIncludedUsers() {
            IEnumerable<string> included;

            if (IsForAllUsers.ToBool()) {
                included = GetDataProvider().UserProvider
                    .GetAll()
                    .Where(user => user.Type.IsAtLeast(UserType.User) &&
                        user.Status == UserStatus.Enabled &&
                        user.DefaultEmailId != -1) // do not include users whose default email has been deleted
                    .Select(user => user.DefaultEmail.EmailAddress);
            } else {
                included = GetDataProvider().RuleUserProvider
                    .GetByRuleIdAndIsIncluded(Id, YesNoByte.Yes)
                    .Select(ruleUser => GetDataProvider().EmailProvider.GetById(ruleUser.EmailId).EmailAddress);
            }

            if (HasUserExclude.ToBool()) {
                var excludedList = GetDataProvider().RuleUserProvider
                    .GetByRuleIdAndIsIncluded(Id, YesNoByte.No)
                    .Select(ruleUser => GetDataProvider().EmailProvider.GetById(ruleUser.EmailId).EmailAddress);
                // ToList materialises the filtered addresses before the final lookup.
                included = included.Where(item => !excludedList.Contains(item)).ToList();
            }

            // Each address costs one more e-mail lookup. A user reached both through the rule and
            // through several addresses can appear more than once.
            return included.Select(emailAddress => GetDataProvider().EmailProvider.GetByEmailAddress(emailAddress).FirstOrDefault().User).ToList();
        }

        /// <summary>
        /// Exposes Direction as a one-element array for list-style binding. The setter ORs every
        /// incoming value into one byte. For example, values with bytes 1 and 2 give Direction 3.
        /// An empty array leaves Direction at 0.
        /// </summary>
        public RuleDirection[] DirectionRead {
            get {
                return new RuleDirection[] { Direction };
            }
            set {
                Direction = 0;
                foreach (RuleDirection val in value) {
                    Direction = (RuleDirection)((byte)Direction | (byte)val);
                }
            }
        }

        /// <summary>
        /// Reads Yes whenever Direction is anything other than All. Setting No resets Direction to
        /// All. Setting Yes changes nothing, so the concrete direction must come through Direction
        /// or DirectionRead.
        /// </summary>
        public YesNoByte HasDirection {
            get {
                return (Direction == RuleDirection.All).ToYesNoByte().Negate();
            }
            set {
                if (!value.ToBool()) {
                    Direction = RuleDirection.All;
                }
            }
        }

        /// <summary>
        /// Copies only the user-editable fields from an edited rule and stamps a new VersionGuid.
        /// Id, OrderId, RuleDescription, RuleAction, AttachmentType, AttachmentProcessing,
        /// ExpirationDays, MaxDownloadsPerRecipient and the temporary fields keep their current
        /// values. Nothing is saved here.
        /// </summary>
        public void LoadEditableFieldsFrom(Rule editedRule) {
            AuthenticationMode = editedRule.AuthenticationMode;
            Name = editedRule.Name;
            Description = editedRule.Description;
            Direction = editedRule.Direction;
            IsEnabled = editedRule.IsEnabled;
            IsForAllUsers = editedRule.IsForAllUsers;
            HasUserExclude = editedRule.HasUserExclude;
            HasCondition = editedRule.HasCondition;
            ConditionMode = editedRule.ConditionMode;
            HasException = editedRule.HasException;
            ExceptionMode = editedRule.ExceptionMode;
            IsFailNotificationEnabled = editedRule.IsFailNotificationEnabled;
            IsSuccessNotificationEnabled = editedRule.IsSuccessNotificationEnabled;
            DownloadNotificationMode = editedRule.DownloadNotificationMode;
            VersionGuid = Guid.NewGuid().ToString("N");
        }

        public void DenullifyForInsert() {
        }

		#region GUI Properties

        /// <summary>
        /// UI wrapper over ExpirationDays. The attributes accept values from 0.00001 up to 100000
        /// days and reject an empty entry.
        /// </summary>
        [DisplayName("[ExpireAfterSimple]")]
        [Range(.00001, 100000, ErrorMessage = "[InvalidExpiration]")]
        [Required(ErrorMessage = "[ExpirationRequired]")]
        [DataType("double", ErrorMessage = "[InvalidExpiration]")]
        public double ExpirationDaysUi {
            get {
                return ExpirationDays;
            }
            set {
                ExpirationDays = value;
            }
        }

        /// <summary>
        /// UI wrapper over MaxDownloadsPerRecipient. The pattern allows surrounding spaces and
        /// leading zeros before one to seven digits that start with a non-zero digit, and Range
        /// then caps the value at 100000. For example, " 0042 " passes both checks as 42, while "0"
        /// fails the pattern.
        /// </summary>
        [Required(ErrorMessage = "[MaxDownloadsRequired]")]
        [DataType("int", ErrorMessage = "[InvalidMaxDownloads]")]
        [RegularExpression(@"^\s*0*[1-9][0-9]{0,6}\s*$", ErrorMessage = "[InvalidMaxDownloads]")]
        [DisplayName("[MaxDownloadsPerRecipient]")]
        [Range(1, 100000, ErrorMessage = "[InvalidMaxDownloads]")]
        public int MaxDownloadsUi {
            get {
                return MaxDownloadsPerRecipient;
            }
            set {
                MaxDownloadsPerRecipient = value;
            }
        }

        /// <summary>
        /// Same value as Name, with a display name and a required check for form binding.
        /// </summary>
        [DisplayName("[Name]")]
        [Required(ErrorMessage = "[NameRequired]")]
        public string NameUi {
            get {
                return Name;
            }
            set {
                Name = value;
            }
        }

        /// <summary>
        /// Same value as Description, with a display name and a required check for form binding.
        /// </summary>
        [DisplayName("[Description]")]
        [Required(ErrorMessage = "[DescriptionRequired]")]
        public string DescriptionUi {
            get {
                return Description;
            }
            set {
                Description = value;
            }
        }
		#endregion

        /// <summary>
        /// Picks the non-temporary rule with the highest OrderId below this one and swaps
        /// positions. With orders 3, 5 and 8 and this rule at 8, it ends at 5 and the other rule at
        /// 8. When no rule lies below, nothing changes.
        /// </summary>
        public void MoveUpAndSave() {
            SwapRuleOrderIdAndSave(GetAll(UnderlyingDataAccessProvider).Where(rule => (rule.OrderId < this.OrderId) && !(rule.IsTemporary.ToBool())).OrderByDescending(rule => rule.OrderId).FirstOrDefault());
        }

        /// <summary>
        /// The mirror of MoveUpAndSave: it takes the non-temporary rule with the lowest OrderId
        /// above this one.
        /// </summary>
        public void MoveDownAndSave() {
            SwapRuleOrderIdAndSave(GetAll(UnderlyingDataAccessProvider).Where(rule => (rule.OrderId > this.OrderId) && !(rule.IsTemporary.ToBool())).OrderBy(rule => rule.OrderId).FirstOrDefault());
        }

        /// <summary>
        /// A null neighbour means the rule is already at an end, so nothing is written. Both rules
        /// are saved, the neighbour first. Each Update also renews that rule's version token and
        /// description.
        /// </summary>
        private void SwapRuleOrderIdAndSave(Rule swapRule) {
            if (swapRule != null) {
                int temp = this.OrderId;
                this.OrderId = swapRule.OrderId;
                swapRule.OrderId = temp;

                swapRule.Update();
                this.Update();
            }
        }

        /// <summary>
        /// Builds the editable temporary copy. Insert(true) writes a new row from this rule's
        /// current fields but leaves this.Id unchanged. It does, however, refresh this object's
        /// VersionGuid and RuleDescription in memory. The new row is then loaded, and the
        /// original's conditions are cloned onto it. Finally the copy is marked temporary and
        /// linked back through TempForId. That last Update rebuilds the copy's description from the
        /// cloned conditions, since they now belong to its Id.
        /// </summary>
        public Rule DuplicateForEdit() {
            if (IsTemporary.ToBool()) {
                throw MftContext.ForWebUi.UnableToDuplicateTempRule().ToWebUiException();
            }

            // Captured before the Insert so the conditions are read from the original rule and
            // TempForId points back to it.
            long originalId = this.Id;
            long duplicatedRuleId = this.Insert(true);
            Rule tempRule = Rule.GetById(duplicatedRuleId, underlyingDataAccessProvider);
            RuleCondition.GetByRuleId(originalId, underlyingDataAccessProvider).ForEach(condition => {
                CloneCondition(condition, tempRule.Id);
            });

            tempRule.IsTemporary = YesNoByte.Yes;
            tempRule.CreationDate = DateTime.Now;
            tempRule.TempForId = originalId;
            tempRule.Update();

            return tempRule;
        }

        /// <summary>
        /// Conditions are deleted before the rule row. Each Delete call expects exactly one
        /// affected row.
        /// </summary>
        public void DeleteWithConditions() {
            RuleCondition.GetByRuleId(this.Id, underlyingDataAccessProvider).ForEach(condition => {
                condition.Delete();
            });

            this.Delete();
        }

        /// <summary>
        /// Reuses RuleCondition's Insert(true) so the source condition keeps its own Id. The new
        /// row is then re-read and moved to the target rule with a second write.
        /// </summary>
        private void CloneCondition(RuleCondition condition, long ruleId) {
            long conditionId = condition.Insert(true);
            RuleCondition clone = RuleCondition.GetById(conditionId, underlyingDataAccessProvider);
            clone.RuleId = ruleId;
            clone.Update();
        }

        /// <summary>
        /// Commits a temporary copy; non-temporary rules are left untouched. An edit copy
        /// (TempForId &gt; 0) takes its source's OrderId, and the source with its conditions is
        /// deleted. A new rule instead gets the highest OrderId among all rules plus one, so orders
        /// 1, 2 and 7 give 8. The flag is cleared and saved last. TempForId itself is not reset, so
        /// IsRuleUpdate keeps reporting true afterwards.
        /// </summary>
        public void CreateOrUpdateTempRule() {
            if (IsTemporary.ToBool()) {
                if (TempForId > 0) {
                    Rule src = GetById(TempForId, underlyingDataAccessProvider);
                    OrderId = src.OrderId;
                    src.DeleteWithConditions();
                } else {
                    OrderId = GetAll(UnderlyingDataAccessProvider).Max(rule => rule.OrderId) + 1;
                }
                IsTemporary = YesNoByte.No;

                Update();
            }
        }

        /// <summary>
        /// A rule counts as new when it has no source rule, meaning TempForId is 0 or negative.
        /// </summary>
        public bool IsRuleCreate() {
            return TempForId <= 0;
        }

        public bool IsRuleUpdate() {
            return !IsRuleCreate();
        }

        /// <summary>
        /// Collects the rule's enabled non-exception conditions, keyed by condition type.
        /// ToDictionary throws if two of them share a type, so at most one enabled condition per
        /// type is expected. It reads from the database on each call.
        /// </summary>
        public Dictionary<ConditionType, ConditionBase> GetEnabledConditions() {
            var list = RuleCondition.GetByRuleId(Id, UnderlyingDataAccessProvider)
                .Where(condition => !condition.IsException.ToBool() && condition.IsEnabled.ToBool())
                .Select(rule => rule.ConditionSettings)
                .ToDictionary(conditionSettings => conditionSettings.GetConditionType());
            return list;
        }

        /// <summary>
        /// The same as GetEnabledConditions, but it keeps only rows flagged as exceptions.
        /// </summary>
        public Dictionary<ConditionType, ConditionBase> GetEnabledExceptions() {
            var list = RuleCondition.GetByRuleId(Id, UnderlyingDataAccessProvider)
                .Where(condition => condition.IsException.ToBool() && condition.IsEnabled.ToBool())
                .Select(rule => rule.ConditionSettings)
                .ToDictionary(conditionSettings => conditionSettings.GetConditionType());
            return list;
        }

        /// <summary>
        /// Gives the description text without its anchors. Every opening anchor tag is removed
        /// first, then every closing tag, so the text inside each link remains. A null description
        /// yields an empty string.
        /// </summary>
        public string RuleDescriptionWithoutLinks {
            get {
                if (RuleDescription != null) {
                    string res = ObdeRen.Util.RegexHelper.ReplaceAll("<a [^>]*>", RuleDescription, "");
                    res = ObdeRen.Util.RegexHelper.ReplaceAll("</a>", res, "");
                    return res;
                }
                return "";
            }
        }

        /// <summary>
        /// Builds the HTML summary shown for a rule. Braced tokens such as {AppliesTo} are written
        /// as they are, and each section is a clickable anchor that calls OnJump2 with a step name.
        /// Conditions and exceptions are read from the database by Id, so the result depends on
        /// which rows belong to the rule at that moment. RuleDescription is assigned only after the
        /// whole text is built.
        /// </summary>
        public void RecomputeRuleDescription() {
            try {
                StringBuilder sb = new StringBuilder();

                String brk = "<br />";
                String indentOpened = "<span class='indented'>";
                String indentClose = "</span>";

                sb.Append("{AppliesTo} " + RenderClickable("User", IsForAllUsers.ToBool() ? "{AllUsers}" : "{SelectedUsers}"));

                // Aggregate without a seed throws on an empty sequence, so this relies on
                // EnumToCondensedList returning at least one item for every Direction value.
                // No direction (None, which has no resource) reads as all messages.
                String dir = Extensions.EnumToCondensedList(Direction == RuleDirection.None ? RuleDirection.All : Direction).Select(item => "{RuleDirection" + item + "}").Aggregate((accu, item) => accu + " {And} " + item);
                sb.Append(" {AndChecks} " + RenderClickable("Direction", dir + " {Messages}"));

                // Conditions appear only when HasCondition is set and at least one enabled
                // condition exists. This also keeps Aggregate, which has no seed, away from an
                // empty sequence.
                var conditions = GetEnabledConditions();
                if (HasCondition.ToBool() && conditions.Count > 0) {
                    sb.Append(brk);
                    sb.Append("{When} ");
                    // The mode is written as a braced token, such as {And} or {Or}.
                    String conditionMergeText = ", {" + ConditionMode + "}" + brk + indentOpened;
                    // Aggregate keeps the first condition as it is. Each later one is appended
                    // after the separator and closed with the span. For A then B the result is "A,
                    // {Mode}<br /><span class='indented'>B</span>".
                    sb.Append(conditions.Values.Select(item => RenderClickableCondition("Condition", item.GetConditionType().ToString(), item.Description.TrimEnd()))
                        .Aggregate((accu, item) => accu.TrimEnd() + conditionMergeText + item.TrimEnd() + indentClose));
                }

                var exceptions = GetEnabledExceptions();
                if (HasException.ToBool() && exceptions.Count > 0) {
                    sb.Append(brk);
                    sb.Append("{ExceptIf} ");
                    // Unlike conditions, the exception mode is written as the enum name in lower
                    // case, without braces.
                    String conditionMergeText = ", " + ExceptionMode.ToString().ToLower() + brk + indentOpened;
                    sb.Append(exceptions.Values.Select(item => RenderClickableCondition("Exception", item.GetConditionType().ToString(), item.Description.TrimEnd()))
                        .Aggregate((accu, item) => accu.TrimEnd() + conditionMergeText + item.TrimEnd() + indentClose));
                }

                sb.Append(brk);
                sb.Append("{ThenItReplaces} " + RenderClickable("Action", "{RuleAttachmentType" + AttachmentType + "}") + " {WithLinksSoThat} ");

                sb.Append(brk);
                // Opens an Action anchor with no text or closing tag. The closing tag is appended
                // just before the final period, so everything from the download rights to the
                // notification list forms one link.
                sb.Append(RenderClickable("Action", "", true));
                sb.Append((AuthenticationMode.IsStandardAuthentication() ? "{Anyone}" : "{AuthenticatedRecipients}") + " {CanDownloadThemUpTo} ");

                sb.Append(MaxDownloadsPerRecipient + " {TimesOverTheNext} ");
                // Math.Round uses banker's rounding to one decimal, so 2.46 shows as 2.5 and 2.25
                // as 2.2.
                sb.Append(Math.Round(ExpirationDays, 1) + " {Days},");

                sb.Append(brk);

                // Tracks whether an item has already been written, so ", " is placed only between
                // notification items.
                bool first = false;
                // The "no notifications" text is used only when all three notification settings
                // are off. Otherwise the list that follows carries the enabled items.
                if (!IsFailNotificationEnabled.ToBool() && !IsSuccessNotificationEnabled.ToBool() && DownloadNotificationMode == DownloadNotice.None){
                    sb.Append("{WithNoNotifications}");
                } else {
                    sb.Append("{WithSenderNotificationsFor} ");
                }
                
                // The download mode is rendered as its enum name in braces. With a mode set and
                // only success enabled, the text reads "{WithSenderNotificationsFor} {Mode},
                // {UploadSuccess}".
                if (DownloadNotificationMode != DownloadNotice.None) {
                    sb.Append("{" + DownloadNotificationMode + "}");
                    first = true;
                }

                if (IsFailNotificationEnabled.ToBool()) {
                    if (first) {
                        sb.Append(", ");
                    }
                    sb.Append("{UploadFailure}");
                    first = true;
                }

                // Success is always the last item, so it does not need to set first.
                if (IsSuccessNotificationEnabled.ToBool()) {
                    if (first) {
                        sb.Append(", ");
                    }
                    sb.Append("{UploadSuccess}");
                }

                sb.Append("</a>");
                sb.Append(".");

                RuleDescription = sb.ToString();

            } catch (Exception ex) {
                MftContext.ForDataLayer.GenericContext("Failed to render rule description", ex).ToDataLayerException();
            }
        }

        private string RenderLink(string urlBase, string urlPart, string text, bool openTagOnly = false) {
            return "<a href='" + urlBase + urlPart + "/" + Id + "'>" + (openTagOnly ? "" : (text + "</a>"));
        }

        /// <summary>
        /// Produces an anchor without an href that calls OnJump2 with the step name. With
        /// openTagOnly the text and closing tag are left out, so the caller must close the anchor
        /// itself.
        /// </summary>
        private string RenderClickable(string step, string text, bool openTagOnly = false) {
            return "<a class=\"link-without-href\" onclick=\"OnJump2('" + step + "'); return false;\">" + (openTagOnly ? "" : (text + "</a>"));
        }

        /// <summary>
        /// Like RenderClickable, but it also passes the condition type so the handler can target a
        /// specific condition.
        /// </summary>
        private string RenderClickableCondition(string step, string condType, string text, bool openTagOnly = false) {
            return "<a class=\"link-without-href\" onclick=\"OnJump2('" + step + "', '" + condType + "'); return false;\">" + (openTagOnly ? "" : (text + "</a>"));
        }

        /// <summary>
        /// Bool view of IsFailNotificationEnabled for checkbox binding. It converts in both
        /// directions.
        /// </summary>
        [DisplayName("[FailNotificationOption]")]
        public bool FailNotificationBool {
            get { return this.IsFailNotificationEnabled.ToBool(); }
            set { this.IsFailNotificationEnabled = value.ToYesNoByte(); }
        }

        /// <summary>
        /// Bool view of IsSuccessNotificationEnabled for checkbox binding. It converts in both
        /// directions.
        /// </summary>
        [DisplayName("[SuccessNotificationOption]")]
        public bool SuccessNotificationBool {
            get { return this.IsSuccessNotificationEnabled.ToBool(); }
            set { this.IsSuccessNotificationEnabled = value.ToYesNoByte(); }
        }
    }
}
