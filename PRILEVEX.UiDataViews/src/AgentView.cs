/*
 * Turns an Agent into a view ready for JSON, where the raw state fields are hidden from the
 * serializer and replaced by derived action flags and a display caption. Each flag combines the
 * agent's communication side with its lifecycle state. Only server-side agents get connect,
 * disconnect, reconnect, register or unregister actions, and client-side agents only get contact.
 * The caption shows the communication state for non-server agents and the lifecycle state for
 * server agents.
 */
using System.Collections.Generic;
using System.Web.Script.Serialization;
using PRILEVEX.DataLayer;
using PRILEVEX.DataLayer.Schema;
using PRILEVEX.DataLayer.Schema.Types;

namespace PRILEVEX.UiDataViews
{
    using Agent = PRILEVEX.DataLayer.Schema.Agent;

    public class AgentView : IdAble
    {
        public int Id { get; set; }
        public string Name { get; set; }
        public string Address { get; set; }

        // ReSharper disable InconsistentNaming
        [ScriptIgnore]
        public AgentState State { get; set; }

        [ScriptIgnore]
        public CommunicationState CommunicationState { get; set; }

        /// <summary>
        /// CanConnect and CanUnregister test the same condition, so a registered server agent gets
        /// both actions at once.
        /// </summary>
        public bool CanConnect { get { return CommunicationState == CommunicationState.Server && State == AgentState.Registered;} }
        public bool CanDisconnect { get { return CommunicationState == CommunicationState.Server && State == AgentState.Connected; } }
        public bool CanReconnect { get { return CommunicationState == CommunicationState.Server && State == AgentState.Disconnected; } }
        public bool CanUnregister { get { return CommunicationState == CommunicationState.Server && State == AgentState.Registered; } }
        public bool CanRegister { get { return CommunicationState == CommunicationState.Server && State == AgentState.New; } }
        /// <summary>
        /// Contact depends only on the communication side; the lifecycle state is not checked.
        /// </summary>
        public bool CanContact { get { return CommunicationState == CommunicationState.Client; } }
        // ReSharper restore InconsistentNaming

        public string StateCaption { get { return CommunicationState != CommunicationState.Server ? CommunicationState.ToString() : State.ToString(); } }

        /// <summary>
        /// A null agent leaves every field at its default: Id is 0, Name and Address are null, and
        /// both states hold their zero values.
        /// </summary>
        public AgentView( Agent agent )
        {
            if ( agent != null )
            {
                Id = agent.Id;
                Name = agent.Name;
                Address = agent.Address;
                State = agent.AgentState;
                CommunicationState = agent.CommunicationState;
            }
        }

        public static AgentView FromAgent( Agent agent )
        {
            return agent.ToAgentView();
        }

        public static List<AgentView> FromAgentList( List<Agent> agentList )
        {
            return agentList.ToAgentViewList();
        }

        public long GetId()
        {
            return Id;
        }
    }
}
