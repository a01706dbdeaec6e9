/*
 * WCF service contract through which agents reach the upload manager: a liveness probe, a
 * self-announcement with address and version, and a new-files notice.
 */
using System.ServiceModel;

namespace PRILEVEX.UploadManager.WCF
{
    [ServiceContract]
    public interface UploadManagerContract
    {
        [OperationContract()]
        bool IsAlive(string company);

        [OperationContract()]
        bool AgentAnnounce(string company, string agentKey, string serverKey, string name, string address, string version);

        [OperationContract()]
        bool IHazNewFiles(string company, string agentKey, string serverKey);
    }
}
