/*
 * Reads the mftRuleUser table through DataTable's index lookups and turns each row into a
 * read-only RuleUser holding its ruleUserId, ruleId and userSelectionId columns.
 */
using Microsoft.Isam.Esent.Interop;
using PRILEVEX.Agent;
using System;
using System.Collections.Generic;

namespace PRILEVEX.AgentStorage
{
    public class TableRuleUsers : DataTable
    {
        public TableRuleUsers(IDataSession ds)
            : base(ds, "mftRuleUser", DataTableCacheEnum.None)
        {

        }

        /// <summary>
        /// Looks up the two-column RULE_USER index with ruleId first and userId second, keeping
        /// only the first match, or null when none matches. The int casts need all three columns
        /// stored as Long, so GetColumnData boxes Int32 values.
        /// </summary>
        public RuleUser UserByUserIdAndRuleId(int ruleId, int userId)
        {
            List<IDictionary<String, Object>> result = GetRowsByIndex("RULE_USER", new Object[] { ruleId, userId });
            if (result.Count > 0)
            {
                return new RuleUser((int)result[0]["ruleUserId"], (int)result[0]["ruleId"], (int)result[0]["userSelectionId"]);
            }
            return null;
        }

        /// <summary>
        /// Returns every row whose RULE index key equals ruleId, in index order, or an empty list.
        /// </summary>
        public List<RuleUser> UsersByRuleId(int ruleId)
        {
            List<RuleUser> result = new List<RuleUser>();

            foreach (IDictionary<String, Object> row in GetRowsByIndex("RULE", ruleId))
            {
                result.Add(new RuleUser((int)row["ruleUserId"], (int)row["ruleId"], (int)row["userSelectionId"]));
            }
            return result;
        }

        public class RuleUser
        {
            private int _id;
            private int _ruleId;
            private int _userSelectionId;

            public RuleUser(int id, int ruleId, int userSelectionId)
            {
                _id = id;
                _ruleId = ruleId;
                _userSelectionId = userSelectionId;
            }

            public int Id { get { return _id; } }

            public int RuleId { get { return _ruleId; } }

            public int UserSelectionId { get { return _userSelectionId; } }
        }
    }
}
