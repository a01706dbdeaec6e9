/*
 * Supplies the German texts for the Active Directory settings and sync status screens, both as
 * fixed properties and through a lookup by string or enum key. FromKey returns null for empty
 * keys, sends keys with braces or brackets to FromKeyedString and returns keys with inner spaces
 * unchanged. It then matches the key against the same names the properties use. Keys it does not
 * know go to LocalizationDe.FromKey, so this class only adds to the inherited lookup.
 */
using System;
using System.Linq;

namespace PRILEVEX.Localization
{
    public class ActiveDirectoryLocalizationDe : LocalizationDe, IActiveDirectoryLocalization
    {
        public string NotCorrectlyConfigured { get { return "Der Server ist nicht richtig konfiguriert"; } }
        public string SyncRunning { get { return "Active Directory-Synchronisierung läuft."; } }
        public string SyncNotRunning { get { return "Active Directory-Synchronisierung wird nicht ausgeführt."; } }
        public string AutomaticallyLicenseAdUsers { get { return "MFT Benutzergruppe aus dem Active Directory automatisch lizenzieren"; } }
        public string EnableSynchronization { get { return "Aktivieren der Synchronisierung"; } }
        public string ServerAddress { get { return "Server-Adresse"; } }

        public string FailedToCreateGroups
        {
            get { return "Kann erforderliche MFT Gruppen im Active Directory nicht erstellen. Bitte verwenden Sie ein Benutzerkonto mit höheren Privilegien."; }
        }

        public string UnableToConnect
        {
            get { return "Keine Verbindung zum Active Directory"; }
        }

        public string SettingsUpdated
        {
            get { return "Active Directory-Einstellungen wurden aktualisiert"; }
        }

        /// <summary>
        /// A null key or a string of length zero gives null. A whitespace-only string such as "  "
        /// is not empty and trims to text with no inner space, so it reaches the switch, matches no
        /// label and goes to the base.
        /// </summary>
        public override string FromKey(object key)
        {
            if (key == null || (key.GetType() == typeof(string) && String.IsNullOrEmpty((string)key)))
            {
                return null;
            }

            // An enum key is prefixed with its type name, so member Running of an enum named Sync
            // becomes "SyncRunning" and would match below. Any other key uses its plain ToString
            // text.
            var keyString = (key.GetType().IsEnum ? key.GetType().Name + key.ToString() : key.ToString());

            if (key.ToString().Contains("{") || key.ToString().Contains("["))
                //is a formatted key!
                return FromKeyedString(key.ToString());

            if (key.ToString().Trim().Contains(' '))
                //it's a plain string
                return key.ToString();

            // Labels compare case-sensitively, so "syncrunning" falls to the default. Each label
            // returns the same text as the property of that name, so a change to one should be
            // mirrored in the other.
            switch (keyString)
            {
                case "NotCorrectlyConfigured":
					return "Der Server ist nicht richtig konfiguriert";
                case "SyncRunning":
					return "Active Directory-Synchronisierung läuft.";
                case "SyncNotRunning":
					return "Active Directory-Synchronisierung wird nicht ausgeführt.";
                case "AutomaticallyLicenseAdUsers":
					return "MFT Benutzergruppe aus dem Active Directory automatisch lizenzieren";
                case "EnableSynchronization":
					return "Aktivieren der Synchronisierung";
                case "ServerAddress":
					return "Server-Adresse";
                case "FailedToCreateGroups":
					return "Kann erforderliche MFT Gruppen im Active Directory nicht erstellen. Bitte verwenden Sie ein Benutzerkonto mit höheren Privilegien.";
                case "UnableToConnect":
					return "Keine Verbindung zum Active Directory";
                case "SettingsUpdated":
					return "Active Directory-Einstellungen wurden aktualisiert";
                default:
					return base.FromKey(key);
            }
        }
    }
}
