/*
 * Supplies English text for the licensing screens: fixed labels and messages as properties,
 * count-plus-noun phrases for user, agent and widget licenses, and a FromKey lookup that returns
 * the same text for a key name. Singular or plural depends only on whether the count converts to
 * exactly the string "1". FromKey screens out null and empty keys, routes keys with braces or
 * brackets to FromKeyedString, and returns keys with an inner space as they are. It then matches
 * exact property names and leaves every other key to LocalizationEn.
 */
using System;
using System.Linq;

namespace PRILEVEX.Localization
{
    /// <summary>
    /// English counterpart of LicenseLocalizationDe with the same member set and the same FromKey
    /// cases. Each property's string is repeated in the switch, and the two must stay equal.
    /// </summary>
    public class LicenseLocalizationEn : LocalizationEn, ILicenseLocalization
    {

        public string AvailableLicensesTitle
        {
            get
            {
                return "You are licensed for:";
            }
        }

        /// <summary>
        /// Count, space, noun: 1 gives "1 User" and 2 gives "2 Users". Only a count that converts
        /// to exactly "1" is singular, so 0 is plural. A null count converts to an empty string and
        /// leaves a leading space.
        /// </summary>
        public string UserLicenseAmount(object quantity)
        {
            return quantity + " " + (Convert.ToString(quantity) == "1" ? UserLicense : UserLicenses);
        }

        /// <summary>
        /// Agent form of the same rule. The count is compared as text, so a string "1.0" selects
        /// the plural.
        /// </summary>
        public string ExchangeAgentLicenseAmount(object quantity)
        {
            return quantity + " " + (Convert.ToString(quantity) == "1" ? ExchangeAgentLicense : ExchangeAgentLicenses);
        }

        /// <summary>
        /// Widget form: 1 yields "1 Widget" and 7 yields "7 Widgets".
        /// </summary>
        public string WidgetLicenseAmount(object quantity)
        {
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
                return "Exchage Agents";
            }
        }

        /// <summary>
        /// Noun only, no number. The test is written as "not 1 means plural", which picks the same
        /// noun as the matching Amount method for every input.
        /// </summary>
        public string ExchangeAgentLicense_s(object howMany)
        {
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
                return "User";
            }
        }

        /// <summary>
        /// Unlike the German class, the plural differs from the singular here, so the choice in
        /// UserLicenseAmount and UserLicense_s is visible in English.
        /// </summary>
        public string UserLicenses
        {
            get
            {
                return "Users";
            }
        }

        /// <summary>
        /// Same decision as UserLicenseAmount, without the count: 1 gives "User" and anything else
        /// gives "Users".
        /// </summary>
        public string UserLicense_s(object howMany)
        {
            return (Convert.ToString(howMany) != "1") ? UserLicenses : UserLicense;
        }

        /// <summary>
        /// Adds the word and a space in front of the argument's text: passing "Users" gives
        /// "Unlimited Users". A null argument leaves only "Unlimited " with its trailing space.
        /// </summary>
        public string Unlimited(object licenseType)
        {
            return "Unlimited " + licenseType;
        }

        public string AlreadyInstalled
        {
            get
            {
                return "License already installed";
            }
        }

        public string AddNew
        {
            get
            {
                return "Add License";
            }
        }

        public string ConfirmRemoval
        {
            get
            {
                return "Are you sure you want to remove this license?";
            }
        }

        public string Key
        {
            get
            {
                return "Key";
            }
        }

        public string Type
        {
            get
            {
                return "Type";
            }
        }

        /// <summary>
        /// Empty, not null. FromKey gives back the same empty string for "NoError".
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
                return "Invalid License";
            }
        }

        public string WrongApplication
        {
            get
            {
                return "License is incompatible with this application";
            }
        }

        public string WrongApplicationVersion
        {
            get
            {
                return "License is incompatible with this version";
            }
        }

        public string ExpiredLicense
        {
            get
            {
                return "License is expired";
            }
        }

        public string ExpiresOn
        {
            get
            {
                return "expires on";
            }
        }

        public string Valid
        {
            get
            {
                return "Valid";
            }
        }

        public string Expired
        {
            get
            {
                return "Expired";
            }
        }

        /// <summary>
        /// Resolves a key to English text. Returns null for a null or empty key, sends bracketed
        /// keys to FromKeyedString, returns keys with an inner space unchanged, matches exact
        /// property names, and otherwise asks LocalizationEn.
        /// </summary>
        public override string FromKey(object key)
        {
            // Must run before anything touches the key, since GetType and ToString below would
            // fail on null. Only a string can be caught as empty here.
            if (key == null || (key.GetType() == typeof(String) && String.IsNullOrEmpty((String)key)))
            {
                return null;
            }

            // Enum values are looked up as type name plus value name. A value Valid of an enum
            // type named Status becomes "StatusValid" and so reaches the base class instead of the
            // "Valid" case.
            String stringKey = key.GetType().IsEnum ? key.GetType().Name + key.ToString() : key.ToString();

            // Checks the key's own text, not stringKey. Coming before the space test, it sends "[x
            // y]" to FromKeyedString.
            if (key.ToString().Contains("{") || key.ToString().Contains("["))
            {
                return FromKeyedString(key.ToString());
            }
            
            // Treats a key with an inner space as already-written text: "License is fine" is
            // returned exactly as passed, outer spaces included.
            if (key.ToString().Trim().Contains(' '))
            {
                return key.ToString();
            }

            // Ordinal, case-sensitive match on the property names. "addnew" reaches the default.
            switch (stringKey)
            {
                case "AvailableLicensesTitle":
                    return "You are licensed for:";
                case "ExchangeAgentLicense":
                    return "Exchage Agent";
                case "ExchangeAgentLicenses":
                    return "Exchage Agents";
                case "WidgetLicense":
                    return "Widget";
                case "WidgetLicenses":
                    return "Widgets";
                case "UserLicense":
                    return "User";
                case "UserLicenses":
                    return "Users";
                case "AlreadyInstalled":
                    return "License already installed";
                case "AddNew":
                    return "Add License";
                case "ConfirmRemoval":
                    return "Are you sure you want to remove this license?";
                case "Key":
                    return "Key";
                case "Type":
                    return "Type";
                // Empty string rather than null, the same as the NoError property.
                case "NoError":
                    return "";
                case "InvalidLicense":
                    return "Invalid License";
                case "WrongApplication":
                    return "License is incompatible with this application";
                case "WrongApplicationVersion":
                    return "License is incompatible with this version";
                case "ExpiredLicense":
                    return "License is expired";
                case "ExpiresOn":
                    return "expires on";
                case "Valid":
                    return "Valid";
                case "Expired":
                    return "Expired";
                default:
                    // Falls back to LocalizationEn.FromKey for keys this class does not define.
                    return base.FromKey(key);
            }
        }
    }
}
