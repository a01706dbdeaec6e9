namespace PRILEVEX.Agent
{
    /// <summary>
    /// Gives the on/off switch of the transport sink for one mail server version: the registry value AgentEnabled,
    /// which the sink reads before it hands a message to the agent.
    /// </summary>
    public static class AgentTransportControlLoader
    {
        public static IAgentTransportControl LoadAgentTransportController(TransportAgentTypeEnum type)
        {
            return new AgentTransportControl(type);
        }

        private class AgentTransportControl : IAgentTransportControl
        {
            public AgentTransportControl(TransportAgentTypeEnum type)
            {
                Type = type;
            }

            public TransportAgentTypeEnum Type { get; private set; }

            /// <summary>
            /// Unknown while the value is not set (or not True/False).
            /// </summary>
            public AgentTransportStatusEnum Status
            {
                get
                {
                    bool enabled;
                    return !bool.TryParse(RegistrySettings.GetSetting(RegistrySettingEnum.AgentEnabled, null), out enabled)
                        ? AgentTransportStatusEnum.Unknown
                        : enabled ? AgentTransportStatusEnum.Started : AgentTransportStatusEnum.Stopped;
                }
                set { RegistrySettings.UpdateSetting(RegistrySettingEnum.AgentEnabled, (value == AgentTransportStatusEnum.Started).ToString()); }
            }

            public void Dispose()
            {
            }
        }
    }
}
