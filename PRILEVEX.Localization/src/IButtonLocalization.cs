/*
 * Declares captions for general buttons across the UI. They range from form actions such as Send,
 * Save and Cancel to wizard steps, previews, and restoring or purging items. All members are
 * read-only string properties.
 */
using System.Linq.Expressions;

namespace PRILEVEX.Localization
{
    public interface IButtonLocalization : ILocalization, ILocalizationBase
    {
        // GENERATED CODE //
			
        string Send { get; }
        string Cancel { get; }
        string Finish { get; }
        string Next { get; }
        string Delete { get; }
        string Enable { get; }
        string Disable { get; }
        string ResendActivation { get; }
        string Create { get; }
        string Invite { get; }
        string ResendInvitation { get; }
        string License { get; }
        string Unlicense { get; }
        /// <summary>
        /// Add is also declared by IExpirationLocalization; a class implementing both interfaces
        /// through one public Add property gives both the same text.
        /// </summary>
        string Add { get; }
        string Remove { get; }
        string Login { get; }
        string Expiration { get; }
        string Edit { get; }
        string NextStep { get; }
        string PreviousStep { get; }
        string Save { get; }
        string Update { get; }
        string Preview { get; }
        string ResetToDefault { get; }
        string ClosePreview { get; }
        string Submit { get; }
        string EnterPortal { get; }
        string Restore { get; }
        string Purge { get; }
        string Apply { get; }
        string Discard { get; }
    }
}
