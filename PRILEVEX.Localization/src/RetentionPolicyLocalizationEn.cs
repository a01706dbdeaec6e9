/*
 * Gives the English texts for the retention-policy settings: an update confirmation, unit names
 * for days, months and years, option labels for deleting or keeping files, validation messages and
 * a description. FromKey returns these by property name once null, bracketed and spaced keys are
 * handled. Anything unmatched goes to LocalizationEn.
 */
using System.Linq;

namespace PRILEVEX.Localization
{
    public class RetentionPolicyLocalizationEn : LocalizationEn, IRetentionPolicyLocalization
    {
        public string SettingsUpdated
        {
            get { return "Retention Policy settings have been updated"; }
        }

        public string TimeUnitDays
        {
            get { return "Days"; }
        }

        public string TimeUnitMonths
        {
            get { return "Months"; }
        }

        public string TimeUnitYears
        {
            get { return "Years"; }
        }

        /// <summary>
        /// Being a method with a parameter, Description has no case in FromKey; the key
        /// "Description" reaches LocalizationEn.
        /// </summary>
        public string Description(object hourWhenDailyJobRuns)
        {
            return @"Expired files can be automatically deleted after a specified time frame. ";
        }

        public string Enabled
        {
            get { return "Delete expired files after"; }
        }

        public string Disabled
        {
            get { return "Retain files indefinitely"; }
        }

        public string ValueRequired
        {
            get { return "Value required"; }
        }

        public string InvalidValue
        {
            get { return "Invalid number"; }
        }

        public string OptionsDescription
        {
            get { return "Select your retention policy:"; }
        }

        /// <summary>
        ///   Assumes that text to index is unescaped.
        /// </summary>
        public override string FromKey(object key)
        {
            // null and the empty string return null; other types skip the emptiness test.
            if (key == null || (key.GetType() == typeof(string) && string.IsNullOrEmpty((string)key)))
            {
                return null;
            }

            // An enum key is looked up as type name plus value name, e.g. Foo.Bar as FooBar.
            string sectionName = key.GetType().IsEnum ? key.GetType().Name + key.ToString() : key.ToString();

            // Any { or [ sends the text to FromKeyedString before the remaining checks.
            if (key.ToString().Contains("{") || key.ToString().Contains("["))
            {
                return FromKeyedString(key.ToString());
            }

            // Text with a space between words is passed back unchanged; " Enabled " has none after
            // Trim, reaches the switch untrimmed and matches nothing.
            if (key.ToString().Trim().Contains(' '))
            {
                return key.ToString();
            }

            // Case labels mirror the property names exactly and are case-sensitive.
            switch (sectionName)
            {
                case "SettingsUpdated":
                    return SettingsUpdated;
                case "TimeUnitDays":
                    return TimeUnitDays;
                case "TimeUnitMonths":
                    return TimeUnitMonths;
                case "TimeUnitYears":
                    return TimeUnitYears;
                case "Enabled":
                    return Enabled;
                case "Disabled":
                    return Disabled;
                case "ValueRequired":
                    return ValueRequired;
                case "InvalidValue":
                    return InvalidValue;
                case "OptionsDescription":
                    return OptionsDescription;
                default:
                    // LocalizationEn gets the original key, not sectionName.
                    return base.FromKey(key);
            }
        }
    }
}
