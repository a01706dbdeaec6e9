namespace PRILEVEX.Agent
{
    /// <summary>
    /// Selects the parser assembly to load.
    /// </summary>
    public enum TransportAgentTypeEnum
    {
        Exchange2003,
        Exchange2007,
        Exchange2010
    }
}
