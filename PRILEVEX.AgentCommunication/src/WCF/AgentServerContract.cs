/*
 * Declares the WCF contract an agent server exposes for liveness checks, agent registration, mail
 * server connection, transfer packages, settings sync, and file reads and deletes. Every operation
 * takes an AuthKey as its first argument.
 */
using System.ServiceModel;
using PRILEVEX.FileServer.Server;

namespace PRILEVEX.AgentCommunication.WCF
{
    [ServiceContract]
    public interface AgentServerContract
    {
        /// <summary>
        /// Only members marked OperationContract are exposed by the service, so a method added here
        /// without it is not callable by clients.
        /// </summary>
        [OperationContract]
        bool IsAlive(AuthKey key);

        [OperationContract]
        bool RegisterAgent(AuthKey key);

        [OperationContract]
        bool UnregisterAgent(AuthKey key);

        [OperationContract]
        bool ConnectToMailServer(AuthKey key, string company, string fileAccessUrl);

        [OperationContract]
        bool DisconnectFromMailServer(AuthKey key);

        [OperationContract]
        FilesTransferPackage GetNewTransferData(AuthKey key);

        [OperationContract]
        bool DeleteTransfers(AuthKey key, string[] messageGuidList);

        [OperationContract]
        string GetSettingsVersion(AuthKey key);

        [OperationContract]
        bool SyncSettings(AuthKey key, SettingsTransferPackage settingsPackage);

        [OperationContract]
        bool FileExists(AuthKey key, string fileRelativePath);

        [OperationContract]
        System.IO.Stream GetFileStream(AuthKey key, string fileRelativePath);

        /// <summary>
        /// Because seek and len are int, a block can only start within the first 2,147,483,647
        /// bytes of a file.
        /// </summary>
        [OperationContract]
        byte[] GetFileBlock(AuthKey key, string fileRelativePath, int seek, int len);

        [OperationContract]
        bool TryDeleteFile(AuthKey key, string fileRelativePath);
    }
}
