/*
 * Carries a company name with server and agent keys as the credentials passed on each file server
 * call.
 */
using System;

namespace PRILEVEX.FileServer.Server
{
  [Serializable]
  public class AuthKey
  {
    public string ServerKey;

    public string AgentKey;

    public string Company;

    public AuthKey(string company, string serverKey, string agentKey)
    {
      Company = company;
      ServerKey = serverKey;
      AgentKey = agentKey;
    }
  }
}
