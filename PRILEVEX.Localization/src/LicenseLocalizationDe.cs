/*
 * Supplies German text for the licensing screens: fixed labels and messages as properties,
 * count-plus-noun phrases for user, agent and widget licenses, and a FromKey lookup that returns
 * the same text for a key name. Singular or plural depends only on whether the count converts to
 * exactly the string "1". FromKey first drops null and empty keys, hands keys with braces or
 * brackets to FromKeyedString, and passes keys with an inner space through unchanged. Only then
 * does it match exact property names, and it defers any other key to LocalizationDe.
 */
using System;
using System.Linq;

namespace PRILEVEX.Localization
{
    /// <summary>
    /// Adds the ILicenseLocalization members to the shared German lookups of LocalizationDe. Each
    /// text property here has a matching case in FromKey with the same string, so a changed wording
    /// has to be changed in both places.
    /// </summary>
    public class LicenseLocalizationDe : LocalizationDe, ILicenseLocalization
    {
        public string AvailableLicensesTitle
        {
            get
            {
                return "Sie sind wie folgt lizenziert:";
            }
        }

        /// <summary>
        /// Builds count, space and noun: 1 gives "1 Benutzer" and 5 gives "5 Benutzer", because
        /// both German nouns are spelled alike. Only a value whose Convert.ToString is exactly "1"
        /// takes the singular. A null count converts to an empty string and yields a leading space
        /// before the plural noun.
        /// </summary>
        public string UserLicenseAmount(object quantity)
        {
            return quantity + " " + (Convert.ToString(quantity) == "1" ? UserLicense : UserLicenses);
        }

        public string ExchangeAgentLicenseAmount(object quantity)
        {
            // Same rule as UserLicenseAmount with the agent nouns: 1 picks the singular, while 0
            // or 3 pick the plural. The string "01" also picks the plural, because the count is
            // compared as text.
            return quantity + " " + (Convert.ToString(quantity) == "1" ? ExchangeAgentLicense : ExchangeAgentLicenses);
        }

        public string WidgetLicenseAmount(object quantity)
        {
            // Widget form of the same rule: 1 yields "1 Widget" and 2 yields "2 Widgets".
            return quantity + " " + (Convert.ToString(quantity) == "1" ? WidgetLicense : WidgetLicenses);
        }

        public string ExchangeAgentLicense
        {
            get
            {
                return "Exchage Agent";
            }
        }

        public string ExchangeAgentLicenses
        {
            get
            {
                return "Exchange Agents";
            }
        }

        /// <summary>
        /// Returns only the noun, without the number.
        /// </summary>
        public string ExchangeAgentLicense_s(object howMany)
        {
            // Inverts the Amount test (anything other than "1" is plural), so the noun chosen here
            // always agrees with the one chosen by ExchangeAgentLicenseAmount.
            return (Convert.ToString(howMany) != "1") ? ExchangeAgentLicenses : ExchangeAgentLicense;
        }

        public string WidgetLicense
        {
            get
            {
                return "Widget";
            }
        }

        public string WidgetLicenses
        {
            get
            {
                return "Widgets";
            }
        }

        public string WidgetLicense_s(object howMany)
        {
            return (Convert.ToString(howMany) != "1") ? WidgetLicenses : WidgetLicense;
        }

        public string UserLicense
        {
            get
            {
                return "Benutzer";
            }
        }

        /// <summary>
        /// Spelled the same as UserLicense, so the German singular and plural print identically
        /// whichever branch is chosen.
        /// </summary>
        public string UserLicenses
        {
            get
            {
                return "Benutzer";
            }
        }

        public string UserLicense_s(object howMany)
        {
            return (Convert.ToString(howMany) != "1") ? UserLicenses : UserLicense;
        }

        /// <summary>
        /// Puts the adjective and a space in front of licenseType's text. A null argument
        /// concatenates as empty, which leaves only the prefix and a trailing space.
        /// </summary>
        public string Unlimited(object licenseType)
        {
            return "Unbegrenzte " + licenseType;
        }

        public string AlreadyInstalled
        {
            get
            {
                return "Lizenz bereits installiert";
            }
        }

        public string AddNew
        {
            get
            {
                return "Lizenz hinzufügen";
            }
        }

        public string ConfirmRemoval
        {
            get
            {
                return "Sind Sie sicher, dass Sie diese Lizenz entfernen möchten?";
            }
        }

        public string Key
        {
            get
            {
                return "Schlüssel";
            }
        }

        public string Type
        {
            get
            {
                return "Typ";
            }
        }

        /// <summary>
        /// Empty text, not null. FromKey("NoError") returns this same empty string, unlike the null
        /// that FromKey gives for a null or empty key.
        /// </summary>
        public string NoError
        {
            get
            {
                return "";
            }
        }

        public string InvalidLicense
        {
            get
            {
                return "Ungültige Lizenz";
            }
        }

        public string WrongApplication
        {
            get
            {
                return "Lizenz ist nicht mit dieser Anwendung kompatibel";
            }
        }

        public string WrongApplicationVersion
        {
            get
            {
                return "Lizenz ist nicht mit dieser Version kompatibel";
            }
        }

        public string ExpiredLicense
        {
            get
            {
                return "Lizenz ist abgelaufen";
            }
        }

        public string ExpiresOn
        {
            get
            {
                return "läuft aus am";
            }
        }

        public string Valid
        {
            get
            {
                return "Gültig";
            }
        }

        public string Expired
        {
            get
            {
                return "Abgelaufen";
            }
        }

        /// <summary>
        /// Maps a key to German text. The checks run in a fixed order and the first match wins:
        /// null or empty string, then braces or brackets, then an inner space, then the exact-name
        /// switch, and last the base class.
        /// </summary>
        public override string FromKey(object key)
        {
            // The null test comes first because every later step calls GetType or ToString on the
            // key. A non-string key whose ToString is empty is not caught here and goes on to the
            // later steps.
            if (key == null || (key.GetType() == typeof(String) && String.IsNullOrEmpty((String)key)))
            {
                return null;
            }

            // Enum keys get their type name as a prefix. A value Expired of an enum type named
            // State gives "StateExpired", which matches no case below and goes to the base class,
            // while the plain string "Expired" matches directly.
            String stringKey = key.GetType().IsEnum ? key.GetType().Name + key.ToString() : key.ToString();

            // Tests the raw ToString, not stringKey. Because this runs before the space test, "{a
            // b}" is routed to FromKeyedString rather than being returned as text.
            if (key.ToString().Contains("{") || key.ToString().Contains("["))
            {
                return FromKeyedString(key.ToString());
            }
            
            // A key that still contains a space after trimming is taken as finished text and
            // returned untrimmed. " Key " has no inner space, so it reaches the switch with its
            // spaces still attached and matches nothing.
            if (key.ToString().Trim().Contains(' '))
            {
                return key.ToString();
            }

            // Exact, case-sensitive match on the property names above, so a lower-case "key" falls
            // through to the default.
            switch (stringKey)
            {
                case "AvailableLicensesTitle":
                    return "Sie sind wie folgt lizenziert:";
                case "ExchangeAgentLicense":
                    return "Exchage Agent";
                case "ExchangeAgentLicenses":
                    return "Exchange Agents";
                case "WidgetLicense":
                    return "Widget";
                case "WidgetLicenses":
                    return "Widgets";
                case "UserLicense":
                    return "Benutzer";
                case "UserLicenses":
                    return "Benutzer";
                case "AlreadyInstalled":
                    return "Lizenz bereits installiert";
                case "AddNew":
                    return "Lizenz hinzufügen";
                case "ConfirmRemoval":
                    return "Sind Sie sicher, dass Sie diese Lizenz entfernen möchten?";
                case "Key":
                    return "Schlüssel";
                case "Type":
                    return "Typ";
                // Gives an empty string rather than null, matching the NoError property.
                case "NoError":
                    return "";
                case "InvalidLicense":
                    return "Ungültige Lizenz";
                case "WrongApplication":
                    return "Lizenz ist nicht mit dieser Anwendung kompatibel";
                case "WrongApplicationVersion":
                    return "Lizenz ist nicht mit dieser Version kompatibel";
                case "ExpiredLicense":
                    return "Lizenz ist abgelaufen";
                case "ExpiresOn":
                    return "läuft aus am";
                case "Valid":
                    return "Gültig";
                case "Expired":
                    return "Abgelaufen";
                default:
                    // Keys not listed here are resolved by LocalizationDe.FromKey.
                    return base.FromKey(key);
            }
        }
    }
}
