using System;

namespace PRILEVEX.Agent
{
    /// <summary>
    /// Any request that can tell its type and serialize itself.
    /// </summary>
    public interface IClientDataRequest
    {
        ClientDataRequestTypeEnum Type {get;}
        string TableName { get; }
        byte[] Serialize();
    }
}
