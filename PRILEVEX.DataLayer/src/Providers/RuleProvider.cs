/*
 * Routes every Rule lookup, deletion and construction through the Rule schema type, passing the
 * inherited underlyingDataAccessProvider with each call so they all share one connection source.
 * The provider keeps no fields of its own: each method forwards its arguments unchanged and
 * returns the schema result directly. GetById and GetAll read records, Delete removes one by id,
 * and both Create overloads only build objects in memory.
 */
using System;
using System.Collections.Generic;
using ObdeRen.DataAccess;
using PRILEVEX.DataLayer.Schema;
using PRILEVEX.DataLayer.Schema.Types;

namespace PRILEVEX.DataLayer.Providers
{
    /// <summary>
    /// Wrapper over Rule records; Create forwards the full rule configuration.
    /// </summary>
    public class RuleProvider : DataAccessAware
    {
        /// <summary>
        /// The data provider goes to the DataAccessAware base; every method below reads it back
        /// through the inherited underlyingDataAccessProvider field.
        /// </summary>
        public RuleProvider(DataAccessProvider dataProvider)
            : base(dataProvider)
        {
        }
        #region Virtual Methods

        /// <summary>
        /// Takes a long id while Delete below takes an int, so the two methods do not accept the
        /// same id range.
        /// </summary>
        public virtual Rule GetById(long id)
        {
            return Rule.GetById(id, underlyingDataAccessProvider);
        }

        /// <summary>
        /// The schema type's list is returned as is; this provider neither filters nor orders it.
        /// </summary>
        public virtual List<Rule> GetAll()
        {
            return Rule.GetAll(underlyingDataAccessProvider);
        }

        /// <summary>
        /// Goes straight to Rule.Delete with the shared data access; the int id is forwarded as
        /// given.
        /// </summary>
        public virtual void Delete(int id)
        {
            Rule.Delete(id, underlyingDataAccessProvider);
        }

        /// <summary>
        /// Supplies no field values, only the data access, so the caller fills in the rule before
        /// using it.
        /// </summary>
        public virtual Rule Create()
        {
            return new Rule(underlyingDataAccessProvider);
        }

        /// <summary>
        /// Id 0 makes an unsaved rule; every flag and mode is passed straight through, so related
        /// values such as hasCondition and conditionMode must be kept consistent by the caller.
        /// </summary>
        public virtual Rule Create(
            int orderId,
            string name,
            string description,
            string ruleDescription,
            PRILEVEX.DataLayer.Schema.Types.RuleDirection direction,
            PRILEVEX.DataLayer.Schema.Types.YesNoByte isEnabled,
            PRILEVEX.DataLayer.Schema.Types.YesNoByte isForAllUsers,
            PRILEVEX.DataLayer.Schema.Types.YesNoByte hasUserExclude,
            PRILEVEX.DataLayer.Schema.Types.YesNoByte hasCondition,
            PRILEVEX.DataLayer.Schema.Types.LogicOperator conditionMode,
            PRILEVEX.DataLayer.Schema.Types.YesNoByte hasException,
            PRILEVEX.DataLayer.Schema.Types.LogicOperator exceptionMode,
            PRILEVEX.DataLayer.Schema.Types.DownloadAuthenticationMode authenticationMode,
            int attachmentProcessing,
            PRILEVEX.DataLayer.Schema.Types.YesNoByte isFailNotificationEnabled,
            PRILEVEX.DataLayer.Schema.Types.YesNoByte isSuccessNotificationEnabled,
            PRILEVEX.DataLayer.Schema.Types.DownloadNotice downloadNotificationMode,
            PRILEVEX.DataLayer.Schema.Types.RuleAction ruleAction,
            string versionGuid,
            double expirationDays,
            int maxDownloadsPerRecipient,
            PRILEVEX.DataLayer.Schema.Types.YesNoByte isTemporary,
            long tempForId,
            System.DateTime creationDate,
            PRILEVEX.DataLayer.Schema.Types.RuleAttachmentType attachmentType)
        {
            // Arguments reach the Rule constructor in parameter order, with 0 first and the data
            // access last; many neighbouring parameters share the YesNoByte type, so swapping two
            // of them still compiles.
            return new Rule(
                0,
                orderId,
                name,
                description,
                ruleDescription,
                direction,
                isEnabled,
                isForAllUsers,
                hasUserExclude,
                hasCondition,
                conditionMode,
                hasException,
                exceptionMode,
                authenticationMode,
                attachmentProcessing,
                isFailNotificationEnabled,
                isSuccessNotificationEnabled,
                downloadNotificationMode,
                ruleAction,
                versionGuid,
                expirationDays,
                maxDownloadsPerRecipient,
                isTemporary,
                tempForId,
                creationDate,
                attachmentType,
                underlyingDataAccessProvider);
        }
        #endregion

        #region GetByX methods
        /// <summary>
        /// Filters rules on the isTemporary flag; the flag value is supplied by the caller.
        /// </summary>
        public virtual List<Rule> GetByIsTemporary(PRILEVEX.DataLayer.Schema.Types.YesNoByte isTemporary)
        {
            // The flag is forwarded unchanged to Rule.GetByIsTemporary, and the matching list
            // comes back as is.
            return Rule.GetByIsTemporary(isTemporary, underlyingDataAccessProvider);
        }

        #endregion
    }
}
