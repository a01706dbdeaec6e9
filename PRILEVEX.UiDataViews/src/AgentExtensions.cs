/*
 * Converts data-layer Agent records into AgentView objects for the UI, one at a time or as a list.
 * The list form runs every item through the single-item conversion and keeps their order.
 */
using System.Collections.Generic;
using PRILEVEX.DataLayer.Schema;

namespace PRILEVEX.UiDataViews
{
    using Agent = PRILEVEX.DataLayer.Schema.Agent;

    public static class AgentExtensions
    {
        public static AgentView ToAgentView( this Agent agent )
        {
            return new AgentView( agent );
        }

        public static List<AgentView> ToAgentViewList( this List<Agent> agentList )
        {
            var agentViewList = new List<AgentView>();

            // A null list throws here, because ForEach is called on it.
            agentList.ForEach( agent => agentViewList.Add( agent.ToAgentView() ) );

            return agentViewList;
        }
    }
}
