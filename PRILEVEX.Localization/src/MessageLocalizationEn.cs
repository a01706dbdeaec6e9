/*
 * Provides English texts for file-availability messages, title and body pairs for files not yet
 * available, expired or purged, and a FromKey lookup that returns the same strings by name.
 * FromKey drops null and empty keys, sends braced or bracketed keys to FromKeyedString, returns
 * spaced keys unchanged, and passes unknown names to LocalizationEn.
 */
using System;
using System.Linq;

namespace PRILEVEX.Localization
{
    /// <summary>
    /// Every property string reappears in a FromKey case, and the two copies must match.
    /// </summary>
    public class MessageLocalizationEn : LocalizationEn, IMessageLocalization
    {

        public string FileNotAvailableYetTitle
        {
            get
            {
                return "File not available";
            }
        }

        public string FileNotAvailableYet
        {
            get
            {
                return "The file you are trying to access is not available yet. Please try again later.";
            }
        }

        public string FileExpiredTitle
        {
            get
            {
                return "File Expired";
            }
        }

        public string FileExpired
        {
            get
            {
                return "The file you are looking for is no longer available.";
            }
        }

        public string FileIsPurgedDownloadInfo
        {
            get
            {
                return "The file is no longer available";
            }
        }

        public string FileIsPurgedDownloadTitle
        {
            get
            {
                return "Unavailable";
            }
        }

        /// <summary>
        /// First match wins: null or empty gives null, then bracketed keys, then spaced text, then
        /// exact names, then the base class.
        /// </summary>
        public override string FromKey(object key)
        {
            if (key == null || (key.GetType() == typeof(String) && String.IsNullOrEmpty((String)key)))
            {
                return null;
            }

            // Enum keys carry their type name in front, so they only match a case spelled with
            // that prefix.
            String stringKey = key.GetType().IsEnum ? key.GetType().Name + key.ToString() : key.ToString();

            // Tested on the key's own text, before the space test, so "{a b}" is formatted rather
            // than echoed.
            if (key.ToString().Contains("{") || key.ToString().Contains("["))
            {
                return FromKeyedString(key.ToString());
            }
            
            // A key such as "File is gone" is returned exactly as passed.
            if (key.ToString().Trim().Contains(' '))
            {
                return key.ToString();
            }

            // Ordinal match: "fileexpired" reaches the default.
            switch (stringKey)
            {
                case "FileNotAvailableYetTitle":
                    return "File not available";
                case "FileNotAvailableYet":
                    return "The file you are trying to access is not available yet. Please try again later.";
                case "FileExpiredTitle":
                    return "File Expired";
                case "FileExpired":
                    return "The file you are looking for is no longer available.";
                case "FileIsPurgedDownloadInfo":
                    return "The file is no longer available";
                case "FileIsPurgedDownloadTitle":
                    return "Unavailable";
                default:
                    // Unknown names are resolved by LocalizationEn.FromKey.
                    return base.FromKey(key);
            }
        }
    }
}
