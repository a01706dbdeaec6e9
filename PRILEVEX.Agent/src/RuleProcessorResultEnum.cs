namespace PRILEVEX.Agent
{
    /// <summary>
    /// Tells whether the forks must be applied.
    /// </summary>
    public enum RuleProcessorResultEnum
    {
        NoModifications,
        ProcessForks
    }
}
