namespace PRILEVEX.Agent
{
    /// <summary>
    /// Whether a rule matches a message.
    /// </summary>
    public enum RuleResolveResultEnum
    {
        RuleApplies,
        RuleDoesNotApply
    }
}
