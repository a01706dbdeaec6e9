/*
 * Declares the texts for the Active Directory settings, including configuration and connection
 * errors, synchronization status, and setting labels, all as read-only string properties without
 * arguments.
 */
using System.Linq.Expressions;

namespace PRILEVEX.Localization
{
    public interface IActiveDirectoryLocalization : ILocalization, ILocalizationBase
    {
        // GENERATED CODE //
			
        string NotCorrectlyConfigured { get; }
        string SyncRunning { get; }
        string SyncNotRunning { get; }
        string AutomaticallyLicenseAdUsers { get; }
        string EnableSynchronization { get; }
        string ServerAddress { get; }
        string FailedToCreateGroups { get; }
        string UnableToConnect { get; }
        string SettingsUpdated { get; }
    }
}
