namespace PRILEVEX.Agent
{
    /// <summary>
    /// Whether disposing a data table closes its cursor (None) or leaves it open (KeepOpen), e.g.
    /// for a value stream that still reads through it.
    /// </summary>
    public enum DataTableCacheEnum
    {
        None,
        KeepOpen
    }
}
