/*
 * Provides German texts for file-availability messages, paired titles and bodies for
 * not-yet-available, expired and purged files, plus a FromKey lookup returning the same strings by
 * property name. FromKey filters null and empty keys, routes braced or bracketed keys to
 * FromKeyedString, returns spaced keys as written, and defers unknown names to LocalizationDe.
 */
using System;
using System.Linq;

namespace PRILEVEX.Localization
{
    /// <summary>
    /// Each property's text is repeated in a FromKey case, so the two have to be kept identical.
    /// </summary>
    public class MessageLocalizationDe : LocalizationDe, IMessageLocalization
    {

        public string FileNotAvailableYetTitle
        {
            get
            {
                return "Datei nicht verfügbar";
            }
        }

        public string FileNotAvailableYet
        {
            get
            {
                return "Die Datei auf die Sie zugreifen möchten, ist noch nicht verfügbar. Bitte versuchen Sie es später erneut.";
            }
        }

        public string FileExpiredTitle
        {
            get
            {
                return "Datei abgelaufen";
            }
        }

        public string FileExpired
        {
            get
            {
                return "Die Datei, die Sie suchen, ist nicht mehr verfügbar.";
            }
        }

        public string FileIsPurgedDownloadInfo
        {
            get
            {
                return "Die Datei ist nicht mehr verfügbar.";
            }
        }

        public string FileIsPurgedDownloadTitle
        {
            get
            {
                return "Nicht verfügbar";
            }
        }

        /// <summary>
        /// Checks run in order and the first match returns. Null or empty gives null, and exact
        /// names give the German text.
        /// </summary>
        public override string FromKey(object key)
        {
            if (key == null || (key.GetType() == typeof(String) && String.IsNullOrEmpty((String)key)))
            {
                return null;
            }

            // An enum key is looked up as type name plus value, so an enum value named FileExpired
            // under a type named Reason would not hit the "FileExpired" case.
            String stringKey = key.GetType().IsEnum ? key.GetType().Name + key.ToString() : key.ToString();

            // A brace or bracket anywhere in the key's text wins over every later test.
            if (key.ToString().Contains("{") || key.ToString().Contains("["))
            {
                return FromKeyedString(key.ToString());
            }

            // Text containing an inner space comes back unchanged, untrimmed.
            if (key.ToString().Trim().Contains(' '))
            {
                return key.ToString();
            }

            // Case-sensitive exact names only.
            switch (stringKey)
            {
                case "FileNotAvailableYetTitle":
                    return "Datei nicht verfügbar";
                case "FileNotAvailableYet":
                    return "Die Datei auf die Sie zugreifen möchten, ist noch nicht verfügbar. Bitte versuchen Sie es später erneut.";
                case "FileExpiredTitle":
                    return "Datei abgelaufen";
                case "FileExpired":
                    return "Die Datei, die Sie suchen, ist nicht mehr verfügbar.";
                case "FileIsPurgedDownloadInfo":
                    return "Die Datei ist nicht mehr verfügbar.";
                case "FileIsPurgedDownloadTitle":
                    return "Nicht verfügbar";
                default:
                    // Anything else is answered by LocalizationDe.FromKey.
                    return base.FromKey(key);
            }
        }
    }
}
