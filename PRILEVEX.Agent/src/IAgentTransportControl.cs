using System;

namespace PRILEVEX.Agent
{
    /// <summary>
    /// Control handle for an agent of one server version.
    /// </summary>
    public interface IAgentTransportControl : IDisposable
    {
        TransportAgentTypeEnum Type { get; }
        AgentTransportStatusEnum Status { get; set; }
    }
}
