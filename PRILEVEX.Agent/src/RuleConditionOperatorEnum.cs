namespace PRILEVEX.Agent
{
    /// <summary>
    /// How a rule's conditions or exceptions combine (the conditionAnd/exceptionAnd columns).
    /// </summary>
    public enum RuleConditionOperatorEnum
    {
        AND,
        OR
    }
}
