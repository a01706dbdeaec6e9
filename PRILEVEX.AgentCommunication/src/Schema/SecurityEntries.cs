/*
 * Names the security and connection settings that the agent stores and reads as records.
 */
namespace PRILEVEX.AgentCommunication.Schema
{
    public enum SecurityEntries
    {
        AgentKey,
        ServerKey,
        AgentName,
        AgentAddress,
        ServerAddress,
        Company,
        FileAccessAddress,
        IsConnected,
        ReplacedImageUrl
    }
}
