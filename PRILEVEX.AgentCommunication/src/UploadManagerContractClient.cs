using PRILEVEX.WcfCommon;
using System;
using System.CodeDom.Compiler;
using System.Collections.Generic;
using System.Diagnostics;
using System.ServiceModel;

[DebuggerStepThrough()]
[GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
public class UploadManagerContractClient : ClientBase<UploadManagerContract>, UploadManagerContract
{
    public UploadManagerContractClient(string remoteAddress) : base(EndpointConfigurator.GetWcfBinding(), new EndpointAddress(remoteAddress)) { }


    public bool IsAlive(string company)
    {
        return this.Channel.IsAlive(company);
    }

    public bool AgentAnnounce(string company, string agentKey, string serverKey, string name, string address, string version)
    {
        return this.Channel.AgentAnnounce(company, agentKey, serverKey, name, address, version);
    }

    public bool IHazNewFiles(string company, string agentKey, string serverKey)
    {
        return this.Channel.IHazNewFiles(company, agentKey, serverKey);
    }

    public List<T> GenericTest<T>(string company) where T : Gt0, new()
    {
        return new List<T> { new T() }; // dummy method!
    }
}

public class Gt0
{
    public int A = new Random().Next(); }
public class Gt1 : Gt0
{
    public int B = new Random().Next();
}
