namespace PRILEVEX.Agent
{
    /// <summary>
    /// Type of an mftEmail row. Stored as a number in the legacy mft* rule tables; no value is named in the code.
    /// </summary>
    public enum UserTypeEnum
    {
    }
}
