/*
 * Implements the WCF contract that agents call. Each call that uses a company first resolves its
 * data provider through CodataProvider.CompanyExists, and an unknown company gets false.
 * AgentAnnounce probes the caller's address through AgentServerContractClient before touching
 * stored data. It then updates a known agent, or inserts a new one in Pending state. IHazNewFiles
 * accepts a notice only from a known agent whose server key equals the company's shared secret,
 * and then signals ChronJob<Agent> that new jobs are waiting. Exceptions are logged and answered
 * with false rather than passed back to the caller.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using ObdeRen.LoggingAndExceptions;
using ObdeRen.WorkerThread;
using PRILEVEX.AgentClient;
using PRILEVEX.DataLayer;
using PRILEVEX.DataLayer.Schema;
using PRILEVEX.DataLayer.Schema.Types;
using PRILEVEX.FileServer.Server;
using PRILEVEX.Logging;
using Exception = System.Exception;

namespace PRILEVEX.UploadManager.WCF
{
    using Agent = PRILEVEX.DataLayer.Schema.Agent;

    class UploadManagerWcf : UploadManagerContract
    {
        #region UploadManagerContract Members

        /// <summary>
        /// Ignores the company argument and answers true after logging.
        /// </summary>
        public bool IsAlive(string company)
        {
            MftContext.ForUploadManager.GenericContext("WCF call IsAlive").Log();
            return true;
        }

        /// <summary>
        /// Returns true only when the company exists, the address answers the probe, and the agent
        /// was either created or allowed to update. All other outcomes, including exceptions, give
        /// false.
        /// </summary>
        public bool AgentAnnounce(string company, string agentKey, string serverKey, string name, string address, string version)
        {
            MftContext.ForUploadManager.GenericContext("WCF call AgentAnnounce").Log();
            try
            {
                DataLayerProvider provider;
                if(CodataProvider.CompanyExists(company, out provider))
                {
                    MftContext.ForUploadManager.GenericContext("Company exists").Log();

                    // The probe runs before any stored data is touched, so an unreachable address
                    // neither creates nor changes an agent.
                    if(CheckIfAgentAddressIsOk(agentKey, serverKey, address))
                    {
                        MftContext.ForUploadManager.GenericContext("Agent address is OK").Log();
                        Agent agent;
                        if(AgentExists(provider, agentKey, out agent))
                        {
                            MftContext.ForUploadManager.GenericContext("Agent already exists").Log();
                            // A known agent may update itself if it sends the company's shared
                            // secret, or if it is still Pending with any key. An active agent with
                            // the wrong key gets false.
                            if((serverKey != null && serverKey == provider.ConfigProvider.GetByPropertyName(ConfigEntries.InAgentSharedSecretKey).PropertyValue) || agent.AgentState == AgentState.Pending)
                            {
                                UpdateAgent(agent, name, address, version);
                                return true;
                            }
                        }
                        else
                        {
                            MftContext.ForUploadManager.GenericContext("Agent is new").Log();
                            // The agent key becomes the new record's Guid, which is what
                            // AgentExists later looks up. The new record starts as Pending with
                            // version field Value2 set.
                            provider.AgentProvider
                                .Create(agentKey, address, DateTime.Now, AgentType.MailArchiva, AgentState.Pending, name, CommunicationState.Succeeded, "")
                                .SetVersionAttribute(VersionField.Value2, version)
                                .Insert(false);
                            return true;
                        }
                    }
                }
            }
            catch(Exception e)
            {
                MftContext.ForUploadManager.ErrorExecutingWcfOperationContract(e).Log();
            }

            return false;
        }

        /// <summary>
        /// Builds the endpoint by removing trailing slashes from the address and appending "/ep1",
        /// so "…/svc/" and "…/svc" both give "…/svc/ep1". The probe's result is returned, and any
        /// exception while reaching the agent gives false.
        /// </summary>
        private bool CheckIfAgentAddressIsOk(string agentKey, string serverKey, string address)
        {
            try
            {
                AgentServerContractClient client = new AgentServerContractClient(address.TrimEnd("/".ToCharArray()) + "/ep1");
                bool isOk = client.IsAlive(new AuthKey(null, serverKey, agentKey));
                client.Close();
                return isOk;
            }
            catch(System.Exception e)
            {
                MftContext.ForUploadManager.GenericContext("Communication exception calling agent", e).ToUploadManagerException();
            }
            return false;
        }

        /// <summary>
        /// Overwrites the stored name, address and Value2 version field with the announced values,
        /// then saves.
        /// </summary>
        private void UpdateAgent(Agent agent, string name, string address, string version)
        {
            agent.Name = name;
            agent.Address = address;
            agent.Version.Set(VersionField.Value2, version);
            agent.Update();
        }

        /// <summary>
        /// Only agents of the agent-server type match. If several share the Guid, the first one
        /// returned is used.
        /// </summary>
        private bool AgentExists(DataLayerProvider provider, string key, out Agent agent)
        {
            agent = provider.AgentProvider.GetByTypeAndGuid(AgentType.MailArchiva, key).FirstOrDefault();
            return agent != null;
        }

        /// <summary>
        /// The Equals call throws if the stored secret is null, and the catch turns that into
        /// false. An unknown company also returns false but logs no warning.
        /// </summary>
        public bool IHazNewFiles(string company, string agentKey, string serverKey)
        {
            try
            {
                DataLayerProvider provider;
                if (CodataProvider.CompanyExists(company, out provider))
                {
                    Agent agent;
                    if (AgentExists(provider, agentKey, out agent) && provider.ConfigProvider.GetByPropertyName(ConfigEntries.InAgentSharedSecretKey).PropertyValue.Equals(serverKey))
                    {
                        if ((serverKey != null && serverKey == provider.ConfigProvider.GetByPropertyName(ConfigEntries.InAgentSharedSecretKey).PropertyValue) || agent.AgentState == AgentState.Pending)
                        {
                            // Called only after the agent and its key have been accepted.
                            ChronJob<Agent>.NewJobsAreWaiting();
                            return true;
                        }
                    }else{
                        MftContext.ForUploadManager.GenericContext("Unknown agent trying to communicate").Log(Severity.Warning);
                        return false;
                    }
                }
            }
            catch (Exception e)
            {
                MftContext.ForUploadManager.ErrorExecutingWcfOperationContract(e).Log();
            }
            return false;
        }

        /// <summary>
        /// Returns a list holding one newly constructed T, which is why T needs a parameterless
        /// constructor.
        /// </summary>
        public List<T> GenericTest<T>(string company)
            where T: Gt0, new()
        {
            return new List<T>(){ new T() };
        }

        #endregion
    }
}
