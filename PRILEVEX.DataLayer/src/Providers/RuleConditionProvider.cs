/*
 * Forwards RuleCondition lookups, deletion and construction to static RuleCondition members, each
 * time passing the data access provider from the DataAccessAware base. Conditions can be fetched
 * one at a time or as a list per rule id.
 */
using System.Collections.Generic;
using ObdeRen.DataAccess;
using PRILEVEX.DataLayer.Schema;
using PRILEVEX.DataLayer.Schema.Types;

namespace PRILEVEX.DataLayer.Providers
{
    public class RuleConditionProvider : DataAccessAware
    {
        public RuleConditionProvider(DataAccessProvider dataProvider)
            : base(dataProvider)
        {
        }
        #region Virtual Methods

        public virtual RuleCondition GetById(long id)
        {
            return RuleCondition.GetById(id, underlyingDataAccessProvider);
        }

        public virtual List<RuleCondition> GetAll()
        {
            return RuleCondition.GetAll(underlyingDataAccessProvider);
        }

        public virtual void Delete(int id)
        {
            RuleCondition.Delete(id, underlyingDataAccessProvider);
        }

        public virtual RuleCondition Create()
        {
            return new RuleCondition(underlyingDataAccessProvider);
        }

        public virtual RuleCondition Create(
            long ruleId,
            long orderId,
            PRILEVEX.DataLayer.Schema.Types.YesNoByte isException,
            PRILEVEX.Conditions.Types.ConditionType type,
            string conditionData,
            PRILEVEX.DataLayer.Schema.Types.YesNoByte isEnabled)
        {
            // The order id, exception and enabled flags, condition type and raw condition data are
            // passed through as given after a literal 0; the object is built, with no insert call
            // here.
            return new RuleCondition(
                0,
                ruleId,
                orderId,
                isException,
                type,
                conditionData,
                isEnabled,
                underlyingDataAccessProvider);
        }
        #endregion

        #region GetByX methods
        /// <summary>
        /// Returns the list as the static call produces it; no sorting by order id happens here.
        /// </summary>
        public virtual List<RuleCondition> GetByRuleId(long ruleId)
        {
            return RuleCondition.GetByRuleId(ruleId, underlyingDataAccessProvider);
        }

        #endregion
    }
}
