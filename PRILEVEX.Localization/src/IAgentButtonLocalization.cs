/*
 * Declares captions for agent action buttons such as connecting, registering and contacting, each
 * a read-only string property.
 */
using System.Linq.Expressions;

namespace PRILEVEX.Localization
{
    public interface IAgentButtonLocalization : ILocalization, ILocalizationBase
    {
        // GENERATED CODE //
			
        string Connect { get; }
        string Disconnect { get; }
        string Reconnect { get; }
        string Register { get; }
        string Contact { get; }
        string Unregister { get; }
    }
}
