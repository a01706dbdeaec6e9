namespace PRILEVEX.Agent
{
    /// <summary>
    /// Type of an mftRule row. Stored as a number in the legacy mft* rule tables; no value is named in the code.
    /// </summary>
    public enum RuleTypeEnum
    {
    }
}
