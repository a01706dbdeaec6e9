/*
 * Names the four tables: security, message data, file data and file content.
 */
namespace PRILEVEX.AgentCommunication.Schema
{
    public enum TableName
    {
        Security,
        MessageData,
        FileData,
        FileContent
    }
}
