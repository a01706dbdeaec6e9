/*
 * Declares agent-related texts: agent list labels and license counts, the image-replacement page
 * texts, command and communication errors, and one caption per agent or communication state.
 * UsedLicenses is the only method; every other member is a fixed string property.
 */
using System.Linq.Expressions;

namespace PRILEVEX.Localization
{
    public interface IAgentLocalization : ILocalization, ILocalizationBase
    {
        // GENERATED CODE //
			
        string Name { get; }
        string Address { get; }
        string UnlimitedLicenses { get; }
        /// <summary>
        /// used comes before total; both are object, so reversed arguments still compile.
        /// </summary>
        string UsedLicenses(object used, object total);
        string RegisteredAgents { get; }
        string KnownAgents { get; }
        string ImageReplaceInEmailPageTitle { get; }
        string ImageReplaceDescription { get; }
        string ImageReplaceDescriptionSecondary { get; }
        string ImageUrlLabel { get; }
        string CommandRefused { get; }
        string NotResponding { get; }
        string UnableToContact { get; }
        string UnknownError { get; }
        string CommunicationStateUnavailable { get; }
        string CommunicationStateAvailable { get; }
        string AgentStateActive { get; }
        string AgentStateInactive { get; }
        string AgentStateKnown { get; }
        string AgentStateDisconnected { get; }
        string AgentStateConnected { get; }
        string AgentStateDisconnecting { get; }
        string AgentStateUninstalled { get; }
    }
}
