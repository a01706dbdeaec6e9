namespace PRILEVEX.DataLayer.Schema.Types
{
    // In a group of aliases the numbered name must be the one Enum.ToString() returns under Mono
    // (names are stored and localized); that depends on the whole list, so recheck after a change.

    /// <summary>
    /// mftAgent.type (INT). The installer creates one WebUi, one UploadManager and one
    /// PermanentStorage agent; the other folders reach the same rows under their own names.
    /// </summary>
    public enum AgentType
    {
        // The Exchange mail agent, announced to the upload manager.
        MailArchiva = ExchangeAgent, Agent = ExchangeAgent, Exchange = ExchangeAgent, ExchangeAgent = 1,
        // The web UI: its storage receives uploads and is served by the UI service file server.
        Host = WebUi, WebUi = 2, NonLocal = WebUi, PickupFolders = WebUi,
        // The upload manager: its storage is the destination of uploads, its Guid the file server key.
        UploadManager = 3, FileServer = UploadManager, System = UploadManager, StorageAgent = UploadManager, Local = UploadManager,
        FileArchiver = PermanentStorage, PermanentStorage = 4,
        Widget = 5,
        MsOutlook = 6
    }

    public static class AgentTypeExtensions
    {
        public static bool IsWebUiOrWidget(this AgentType type)
        {
            return type == AgentType.WebUi || type == AgentType.Widget;
        }
    }

    /// <summary>
    /// mftAgent.agentState (TINYINT). An announced agent is Inactive until registered
    /// (Active); unregistering makes it Inactive again.
    /// </summary>
    public enum AgentState : byte
    {
        New = Inactive, Pending = Inactive, Inactive = 0,
        Registered = Active, Idle = Active, Active = 1,
        Connected = 2,
        Disconnected = 3,
        Completed = 4,
        Disabled = 5,
        Uninstalled = 6, Deleted = Uninstalled
    }

    public static class AgentStateExtensions
    {
        public static bool IsConnected(this AgentState state)
        {
            return state == AgentState.Connected;
        }

        /// <summary>
        /// A registered agent takes settings and hands over transfers, connected or not.
        /// </summary>
        public static bool IsTransferringEnabled(this AgentState state)
        {
            return state == AgentState.Active || state == AgentState.Connected || state == AgentState.Disconnected;
        }

        public static bool IsAgentSyncEnabled(this AgentState state)
        {
            return state.IsTransferringEnabled();
        }
    }

    /// <summary>
    /// mftAgent.communicationState (TINYINT): whether the agent answered the last call.
    /// </summary>
    public enum CommunicationState : byte
    {
        Server = Available, Online = Available, InContact = Available, Success = Available, Succeeded = Available, Available = 0,
        // Not responding: the agent can only be contacted again.
        Client = Unavailable, MoreThan2Hours = Unavailable, Unavailable = 1,
        Disabled = 2,
        Outbound = 3
    }

    /// <summary>
    /// Keys of mftAgent.rawVersion; the agent's reported version string is the Display value.
    /// </summary>
    public enum VersionField
    {
        Major,
        Minor,
        Display, Revision = Display, Value2 = Display,
        Date
    }

    /// <summary>
    /// How the upload manager reaches a storage: through the web UI file server, directly by
    /// path, or through a mapped share with credentials.
    /// </summary>
    public enum StorageAccessMode
    {
        WebUi = 0,
        UNC = 1,
        NetworkShare = 2
    }
}
