/*
 * English counterpart of the Active Directory texts: each property returns a fixed string, and
 * FromKey maps a key name to the same strings. Unknown names fall back to LocalizationEn.FromKey.
 * Before matching, it handles null or empty keys, then keys with braces or brackets, then keys
 * with inner spaces, in that order.
 */
using System;
using System.Linq;

namespace PRILEVEX.Localization
{
    public class ActiveDirectoryLocalizationEn : LocalizationEn, IActiveDirectoryLocalization
    {
        public string NotCorrectlyConfigured { get { return "The server is not correctly configured"; } }
        public string SyncRunning { get { return "Active Directory synchronization is running."; } }
        public string SyncNotRunning { get { return "Active Directory synchronization is not running."; } }
        public string AutomaticallyLicenseAdUsers { get { return "Automatically license users from Active Directory MFT user groups"; } }
        public string EnableSynchronization { get { return "Enable Synchronization"; } }
        public string ServerAddress { get { return "Server Address"; } }

        public string FailedToCreateGroups
        {
            get { return "Unable to create mandatory MFT groups into Active Directory. Please try using a user with higher privileges."; }
        }

        public string UnableToConnect
        {
            get { return "Unable to connect to Active Directory"; }
        }

        public string SettingsUpdated
        {
            get { return "Active Directory settings have been updated"; }
        }

        public override string FromKey(object key)
        {
            if (key == null || (key.GetType() == typeof(string) && String.IsNullOrEmpty((string)key)))
            {
                return null;
            }

            // keyString feeds only the switch. The two checks below test the raw ToString text, so
            // an enum key is judged there by its member name alone, without the type prefix.
            var keyString = (key.GetType().IsEnum ? key.GetType().Name + key.ToString() : key.ToString());

            // Runs before the space check, so a key such as "Server {0}" is handed to
            // FromKeyedString rather than returned as plain text.
            if (key.ToString().Contains("{") || key.ToString().Contains("["))
                //is a formatted key!
                return FromKeyedString(key.ToString());

            // Trim keeps outer padding from counting. " UnableToConnect " has no inner space,
            // reaches the switch untrimmed, misses the "UnableToConnect" label and ends in
            // base.FromKey.
            if (key.ToString().Trim().Contains(' '))
                //it's a plain string
                return key.ToString();

            switch (keyString)
            {
                case "NotCorrectlyConfigured":
					return "The server is not correctly configured";
                case "SyncRunning":
					return "Active Directory synchronization is running.";
                case "SyncNotRunning":
					return "Active Directory synchronization is not running.";
                case "AutomaticallyLicenseAdUsers":
					return "Automatically license users from Active Directory MFT user groups";
                case "EnableSynchronization":
					return "Enable Synchronization";
                case "ServerAddress":
					return "Server Address";
                case "FailedToCreateGroups":
					return "Unable to create mandatory MFT groups into Active Directory. Please try using a user with higher privileges.";
                case "UnableToConnect":
					return "Unable to connect to Active Directory";
                case "SettingsUpdated":
					return "Active Directory settings have been updated";
                default:
					return base.FromKey(key);
            }
        }
    }
}
