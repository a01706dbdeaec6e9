namespace PRILEVEX.Agent
{
    /// <summary>
    /// Unmodified copy versus a copy made by a rule.
    /// </summary>
    public enum EmailMessageForkTypeEnum
    {
        NoModification,
        Rule
    }
}
