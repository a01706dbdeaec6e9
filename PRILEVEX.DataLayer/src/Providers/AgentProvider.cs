/*
 * Exposes Agent records through an instance whose methods each forward to a static member or
 * constructor of Schema.Agent, passing along the data access provider inherited from
 * DataAccessAware. The alias inside the namespace makes every Agent here mean Schema.Agent rather
 * than a same-named type from the imported namespaces. No state is kept besides that provider, so
 * the calls can come in any order. All public members are virtual, so a subclass can replace any
 * single operation.
 */
using System;
using System.Collections.Generic;
using ObdeRen.DataAccess;
using PRILEVEX.DataLayer.Schema;
using PRILEVEX.DataLayer.Schema.Types;

namespace PRILEVEX.DataLayer.Providers
{
    using Agent = Schema.Agent;

    public class AgentProvider : DataAccessAware
    {
        public AgentProvider(DataAccessProvider dataProvider)
            : base(dataProvider)
        {
        }
        #region Virtual Methods

        public virtual Agent GetById(int id)
        {
            return Agent.GetById(id, underlyingDataAccessProvider);
        }

        public virtual List<Agent> GetAll()
        {
            return Agent.GetAll(underlyingDataAccessProvider);
        }

        public virtual void Delete(int id)
        {
            Agent.Delete(id, underlyingDataAccessProvider);
        }

        /// <summary>
        /// Returns an Agent bound to the provider with no field values supplied; no insert call is
        /// made here.
        /// </summary>
        public virtual Agent Create()
        {
            return new Agent(underlyingDataAccessProvider);
        }

        public virtual Agent Create(
            string guid,
            string address,
            System.DateTime lastSuccessfulSyncTime,
            PRILEVEX.DataLayer.Schema.Types.AgentType type,
            PRILEVEX.DataLayer.Schema.Types.AgentState agentState,
            string name,
            PRILEVEX.DataLayer.Schema.Types.CommunicationState communicationState,
            string rawVersion)
        {
            // The literal 0 fills the constructor's first argument, which this overload's
            // parameters never expose; the object is only built, with no insert call here.
            return new Agent(
                0,
                guid,
                address,
                lastSuccessfulSyncTime,
                type,
                agentState,
                name,
                communicationState,
                rawVersion,
                underlyingDataAccessProvider);
        }
        #endregion

        #region GetByX methods
        public virtual List<Agent> GetByType(PRILEVEX.DataLayer.Schema.Types.AgentType type)
        {
            return Agent.GetByType(type, underlyingDataAccessProvider);
        }

        public virtual List<Agent> GetByTypeAndGuid(PRILEVEX.DataLayer.Schema.Types.AgentType type, string guid)
        {
            return Agent.GetByTypeAndGuid(type, guid, underlyingDataAccessProvider);
        }

        public virtual List<Agent> GetByGuid(string guid)
        {
            return Agent.GetByGuid(guid, underlyingDataAccessProvider);
        }

        #endregion
    }
}
