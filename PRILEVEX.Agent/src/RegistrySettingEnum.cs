namespace PRILEVEX.Agent
{
    /// <summary>
    /// Names are used directly as registry value names.
    /// </summary>
    public enum RegistrySettingEnum
    {
        LogPath,
        AgentDataPath,
        TransportAgentGuid,
        AgentEnabled
    }
}
