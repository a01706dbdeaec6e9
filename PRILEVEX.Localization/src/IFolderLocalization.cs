/*
 * Declares the texts for the file folders view. They include the folder names, delete, restore and
 * purge confirmations, the sent-date and search labels, and captions for agent types and
 * expiration statuses.
 */
using System.Linq.Expressions;

namespace PRILEVEX.Localization
{
    public interface IFolderLocalization : ILocalization, ILocalizationBase
    {
        // GENERATED CODE //
			
        string ConfirmDeleteMessage { get; }
        string Inbox { get; }
        string Outbox { get; }
        string Drafts { get; }
        string Deleted { get; }
        string UnableToDeleteFiles { get; }
        string Download { get; }
        string ConfirmRestore { get; }
        string ConfirmPhysicallyRemove { get; }
        string ConfirmDeleteDraft { get; }
        string DateSent { get; }
        /// <summary>
        /// The AgentType and ExpirationStatus prefixes match the joined names
        /// ResourceRecord.ExtractIsEnum gives to dotted keys.
        /// </summary>
        string AgentTypeWebUi { get; }
        string AgentTypeWidget { get; }
        string AgentTypeExchangeAgent { get; }
        string ExpirationStatusNotExpired { get; }
        string ExpirationStatusExpired { get; }
        string ExpirationStatusExpiresSoon { get; }
        string ExpirationStatusPartiallyExpired { get; }
        string SearchForFiles { get; }
    }
}
