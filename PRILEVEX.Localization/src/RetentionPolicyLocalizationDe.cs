/*
 * Gives the German texts for the retention-policy settings: an update confirmation, day, month and
 * year unit names, the enable and disable option labels, validation messages and a description.
 * FromKey resolves keys by property name after checks for null, bracketed and spaced keys. It
 * defers unmatched names to LocalizationDe.
 */
using System.Linq;

namespace PRILEVEX.Localization
{
    public class RetentionPolicyLocalizationDe : LocalizationDe, IRetentionPolicyLocalization
    {
        public string SettingsUpdated
        {
            get { return "Aufbewahrungsrichtlinie wurde aktualisiert"; }
        }

        public string TimeUnitDays
        {
            get { return "Tage"; }
        }

        public string TimeUnitMonths
        {
            get { return "Monate"; }
        }

        public string TimeUnitYears
        {
            get { return "Jahre"; }
        }

        /// <summary>
        /// Description is a method, not a property, and has no case in FromKey, so the key
        /// "Description" falls through to the base class.
        /// </summary>
        public string Description(object hourWhenDailyJobRuns)
        {
            return @"Abgelaufene Dateien können automatisch nach einem definiertem Zeitraum gelöscht werden.";
        }

        public string Enabled
        {
            get { return "Lösche abgelaufene Dateien nach"; }
        }

        public string Disabled
        {
            get { return "Dateien unbegrenzt aufbewahren"; }
        }

        public string ValueRequired
        {
            get { return "Wert erforderlich"; }
        }

        public string InvalidValue
        {
            get { return "Ungültiger Wert"; }
        }

        public string OptionsDescription
        {
            get { return "Aufbewahrungsrichtlinie auswählen"; }
        }

        /// <summary>
        ///   Assumes that text to index is unescaped.
        /// </summary>
        public override string FromKey(object key)
        {
            // A null or empty string key gives null.
            if (key == null || (key.GetType() == typeof(string) && string.IsNullOrEmpty((string)key)))
            {
                return null;
            }

            // Enum values are prefixed with their type name, e.g. Foo.Bar becomes FooBar, before
            // the switch.
            string sectionName = key.GetType().IsEnum ? key.GetType().Name + key.ToString() : key.ToString();

            // Text holding { or [ goes to FromKeyedString ahead of the space test.
            if (key.ToString().Contains("{") || key.ToString().Contains("["))
            {
                return FromKeyedString(key.ToString());
            }

            // Text with an inner space is returned as it is; outer spaces are ignored here but
            // kept for the switch.
            if (key.ToString().Trim().Contains(' '))
            {
                return key.ToString();
            }

            // Labels must equal the property names exactly, case included.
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
                    // LocalizationDe receives the unmodified key.
                    return base.FromKey(key);
            }
        }
    }
}
