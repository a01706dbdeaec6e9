namespace PRILEVEX.Agent
{
    /// <summary>
    /// Condition of an mftRuleCondition row. Stored as a number in the legacy mft* rule tables; no value is named in the code.
    /// </summary>
    public enum RuleConditionEnum
    {
    }
}
