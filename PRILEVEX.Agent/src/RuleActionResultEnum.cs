namespace PRILEVEX.Agent
{
    /// <summary>
    /// Outcome of one rule action.
    /// </summary>
    public enum RuleActionResultEnum
    {
        Success,
        SuccessSkipped,
        Failure
    }
}
