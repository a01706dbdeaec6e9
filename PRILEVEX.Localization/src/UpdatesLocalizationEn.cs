/*
 * English texts for the update screen, mirroring the German class: version availability notices,
 * an up-to-date message and labels for the application name, version and agents.
 * NewAvailableVersion_s chooses singular or plural by count. FromKey returns the same texts by
 * name and defers unknown names to LocalizationEn.FromKey.
 */
using System;
using System.Linq;

namespace PRILEVEX.Localization
{
    public class UpdatesLocalizationEn : LocalizationEn, IUpdatesLocalization
    {
        public string NewAvailableVersion { get { return "New version available"; } }
        public string NewAvailableVersions { get { return "New versions available"; } }
        /// <summary>
        /// The count is compared as text, not as a number: 1 yields "New version available", while
        /// 3, 0, "01" or null (which becomes "") yield "New versions available".
        /// </summary>
        public string NewAvailableVersion_s(object howMany) { return (Convert.ToString(howMany) == "1") ? NewAvailableVersion : NewAvailableVersions; }
        public string AppName { get { return "Policy Patrol Managed File Transfer"; } }
        public string AppUpToDate { get { return "Your application is up to date."; } }
        public string ApplicationVersion { get { return "Application Version"; } }
        public string Agents { get { return "Agents"; } }
        /// <summary>
        /// The property and its FromKey label both return the lower-case word "version", so either
        /// path gives the same text.
        /// </summary>
        public string Version { get { return "version"; } }

        public override string FromKey(object key)
        {
            if (key == null || (key.GetType() == typeof(string) && String.IsNullOrEmpty((string)key)))
            {
                return null;
            }

            var keyString = (key.GetType().IsEnum ? key.GetType().Name + key.ToString() : key.ToString());

            // A key containing a brace or bracket goes to FromKeyedString before the space test is
            // applied.
            if (key.ToString().Contains("{") || key.ToString().Contains("["))
                //is a formatted key!
                return FromKeyedString(key.ToString());

            if (key.ToString().Trim().Contains(' '))
                //it's a plain string
                return key.ToString();

            // Each label returns the same text as its property, so the two must be changed
            // together to keep the property and key lookups consistent.
            switch (keyString)
            {
                case "NewAvailableVersion":
					return "New version available";
                case "NewAvailableVersions":
					return "New versions available";
                case "AppName":
					return "Policy Patrol Managed File Transfer";
                case "AppUpToDate":
					return "Your application is up to date.";
                case "ApplicationVersion":
					return "Application Version";
                case "Agents":
					return "Agents";
                case "Version":
					return "version";
                default:
					return base.FromKey(key);
            }
        }
    }
}
