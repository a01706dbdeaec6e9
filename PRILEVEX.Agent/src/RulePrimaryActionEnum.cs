namespace PRILEVEX.Agent
{
    /// <summary>
    /// Primary action of an mftRule row. Stored as a number in the legacy mft* rule tables; no value is named in the code.
    /// </summary>
    public enum RulePrimaryActionEnum
    {
    }
}
