using System.CodeDom.Compiler;
using System.ServiceModel;

[ServiceContract(ConfigurationName = "UploadManagerContract")]
[GeneratedCode("System.ServiceModel", "4.0.0.0")]
public interface UploadManagerContract
{
    [OperationContract(
        Action = "http://tempuri.org/UploadManagerContract/IsAlive",
        ReplyAction = "http://tempuri.org/UploadManagerContract/IsAliveResponse")]
    bool IsAlive(string company);

    [OperationContract(
        Action = "http://tempuri.org/UploadManagerContract/AgentAnnounce",
        ReplyAction = "http://tempuri.org/UploadManagerContract/AgentAnnounceResponse")]
    bool AgentAnnounce(string company, string agentKey, string serverKey, string name, string address, string version);

    [OperationContract(
        Action = "http://tempuri.org/UploadManagerContract/IHazNewFiles",
        ReplyAction = "http://tempuri.org/UploadManagerContract/IHazNewFilesResponse")]
    bool IHazNewFiles(string company, string agentKey, string serverKey);
}
