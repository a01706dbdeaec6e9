/*
 * German texts for the update screen: singular and plural notices for available versions, an
 * up-to-date message and labels for the application name, version and agents.
 * NewAvailableVersion_s picks between the singular and plural property by count. FromKey maps the
 * seven property names to the same texts and sends the rest to LocalizationDe.FromKey.
 */
using System;
using System.Linq;

namespace PRILEVEX.Localization
{
    public class UpdatesLocalizationDe : LocalizationDe, IUpdatesLocalization
    {
        public string NewAvailableVersion { get { return "Neue Version verfügbar"; } }
        public string NewAvailableVersions { get { return "Neue Versionen verfügbar"; } }
        /// <summary>
        /// Chooses the singular only when howMany converts to exactly "1": the int 1 or the string
        /// "1" give "Neue Version verfügbar", while 2, 0, the string "01" or null (which
        /// Convert.ToString turns into an empty string) give the plural. The method's own name is
        /// not a FromKey label, so it goes to the base.
        /// </summary>
        public string NewAvailableVersion_s(object howMany) { return (Convert.ToString(howMany) == "1") ? NewAvailableVersion : NewAvailableVersions; }
        public string AppName { get { return "Policy Patrol Managed File Transfer"; } }
        public string AppUpToDate { get { return "Ihre Anwendung ist aktuell."; } }
        public string ApplicationVersion { get { return "Application Version"; } }
        public string Agents { get { return "Agents"; } }
        public string Version { get { return "Version"; } }

        public override string FromKey(object key)
        {
            if (key == null || (key.GetType() == typeof(string) && String.IsNullOrEmpty((string)key)))
            {
                return null;
            }

            // For an enum key the type name is prepended, so an enum named App with member Name
            // would give "AppName".
            var keyString = (key.GetType().IsEnum ? key.GetType().Name + key.ToString() : key.ToString());

            if (key.ToString().Contains("{") || key.ToString().Contains("["))
                //is a formatted key!
                return FromKeyedString(key.ToString());

            if (key.ToString().Trim().Contains(' '))
                //it's a plain string
                return key.ToString();

            // Exact, case-sensitive labels; "version" in lower case does not match "Version" and
            // ends in base.FromKey.
            switch (keyString)
            {
                case "NewAvailableVersion":
					return "Neue Version verfügbar";
                case "NewAvailableVersions":
					return "Neue Versionen verfügbar";
                case "AppName":
					return "Policy Patrol Managed File Transfer";
                case "AppUpToDate":
					return "Ihre Anwendung ist aktuell.";
                case "ApplicationVersion":
					return "Application Version";
                case "Agents":
					return "Agents";
                case "Version":
					return "Version";
                default:
					return base.FromKey(key);
            }
        }
    }
}
