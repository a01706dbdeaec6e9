/*
 * Ties email ids to rule ids through RuleUser rows carrying an isIncluded flag. Each method
 * forwards to a static RuleUser member or constructor with the data access provider inherited from
 * DataAccessAware, and the four lookups filter by email id or rule id, optionally narrowed by that
 * flag.
 */
using System.Collections.Generic;
using ObdeRen.DataAccess;
using PRILEVEX.DataLayer.Schema;
using PRILEVEX.DataLayer.Schema.Types;

namespace PRILEVEX.DataLayer.Providers
{
    public class RuleUserProvider : DataAccessAware
    {
        public RuleUserProvider(DataAccessProvider dataProvider)
            : base(dataProvider)
        {
        }
        #region Virtual Methods

        public virtual RuleUser GetById(int id)
        {
            return RuleUser.GetById(id, underlyingDataAccessProvider);
        }

        public virtual List<RuleUser> GetAll()
        {
            return RuleUser.GetAll(underlyingDataAccessProvider);
        }

        public virtual void Delete(int id)
        {
            RuleUser.Delete(id, underlyingDataAccessProvider);
        }

        public virtual RuleUser Create()
        {
            return new RuleUser(underlyingDataAccessProvider);
        }

        public virtual RuleUser Create(
            long ruleId,
            long emailId,
            PRILEVEX.DataLayer.Schema.Types.YesNoByte isIncluded)
        {
            // A literal 0 heads the constructor arguments; the rule id, email id and flag come
            // from the caller and no insert call is made here.
            return new RuleUser(
                0,
                ruleId,
                emailId,
                isIncluded,
                underlyingDataAccessProvider);
        }
        #endregion

        #region GetByX methods
        public virtual List<RuleUser> GetByEmailId(long emailId)
        {
            return RuleUser.GetByEmailId(emailId, underlyingDataAccessProvider);
        }

        public virtual List<RuleUser> GetByRuleId(long ruleId)
        {
            return RuleUser.GetByRuleId(ruleId, underlyingDataAccessProvider);
        }

        /// <summary>
        /// The YesNoByte value narrows the email id match, so rows with the other flag value are
        /// left out of the list.
        /// </summary>
        public virtual List<RuleUser> GetByEmailIdAndIsIncluded(long emailId, PRILEVEX.DataLayer.Schema.Types.YesNoByte isIncluded)
        {
            return RuleUser.GetByEmailIdAndIsIncluded(emailId, isIncluded, underlyingDataAccessProvider);
        }

        public virtual List<RuleUser> GetByRuleIdAndIsIncluded(long ruleId, PRILEVEX.DataLayer.Schema.Types.YesNoByte isIncluded)
        {
            return RuleUser.GetByRuleIdAndIsIncluded(ruleId, isIncluded, underlyingDataAccessProvider);
        }

        #endregion
    }
}
