/*
 * Reads the rows of the mftRuleCondition table for one rule and turns them into RuleCondition
 * objects, split into conditions and exceptions by the isException column. Both lookups go through
 * the base GetRowsByIndex with the RULE index, so they share the base class cursor and leave that
 * index current with its key range set. Each row must hold values of exactly the types cast here.
 */
using Microsoft.Isam.Esent.Interop;
using PRILEVEX.Agent;
using System;
using System.Collections.Generic;

namespace PRILEVEX.AgentStorage
{
    public class TableRuleConditions : DataTable
    {
        /// <summary>
        /// With cache mode None, Dispose closes the table cursor.
        /// </summary>
        public TableRuleConditions(IDataSession ds)
            : base(ds, "mftRuleCondition", DataTableCacheEnum.None)
        {

        }

        /// <summary>
        /// Only rows with isException false, in the order of the RULE index.
        /// </summary>
        public List<RuleCondition> ConditionsByRuleId(int ruleId)
        {
            List<RuleCondition> result = new List<RuleCondition>();

            // The ruleId is boxed as Int32, so MakeKey builds a numeric key. A rule with no rows
            // gives an empty list.
            foreach(IDictionary<String, Object> row in GetRowsByIndex("RULE", ruleId))
            {
                if(!((bool)row["isException"]))
                {
                    // The stored condition number is cast to RuleConditionEnum without a range
                    // check, so an unnamed number passes through. A null conditionData stays null.
                    result.Add(new RuleCondition((int)row["ruleConditionId"], (int)row["ruleId"], (int)row["orderId"], (bool)row["isException"], (RuleConditionEnum)((int)row["condition"]), (String)row["conditionData"]));
                }
                
            }

            return result;
        }

        /// <summary>
        /// The complement of ConditionsByRuleId, over the same RULE index rows.
        /// </summary>
        public List<RuleCondition> ExceptionsByRuleId(int ruleId)
        {
            List<RuleCondition> result = new List<RuleCondition>();

            // The rows are fetched again here, so calling both lookups reads the rule's rows
            // twice.
            foreach (IDictionary<String, Object> row in GetRowsByIndex("RULE", ruleId))
            {
                if((bool)row["isException"])
                {
                    result.Add(new RuleCondition((int)row["ruleConditionId"], (int)row["ruleId"], (int)row["orderId"], (bool)row["isException"], (RuleConditionEnum)((int)row["condition"]), (String)row["conditionData"]));
                }
            }

            return result;
        }

        /// <summary>
        /// An immutable snapshot of one condition row; changes to it are never written back.
        /// </summary>
        public class RuleCondition
        {
            private int _id;
            private int _ruleId;
            private int _orderId;
            private bool _isException;
            private RuleConditionEnum _condition;
            private String _conditionData;

            public RuleCondition(int id, int ruleId, int orderId, bool isException, RuleConditionEnum condition, String conditionData)
            {
                _id = id;
                _ruleId = ruleId;
                _orderId = orderId;
                _isException = isException;
                _condition = condition;
                _conditionData = conditionData;
            }

            public int Id { get { return _id; } }

            public int RuleId { get { return _ruleId; } }

            public int OrderId { get { return _orderId; } }

            public bool IsException { get { return _isException; } }

            public RuleConditionEnum Condition { get { return _condition; } }

            public String ConditionData {get {return _conditionData;} }
        }
    }
}
