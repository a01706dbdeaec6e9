namespace PRILEVEX.Agent
{
    /// <summary>
    /// Running state of a transport agent.
    /// </summary>
    public enum AgentTransportStatusEnum
    {
        Started,
        Stopped,
        Unknown
    }
}
