/*
 * Gives the German texts for the default transfer settings: the upload notification label, a
 * message that the defaults were updated and a description of their use for new transfers. FromKey
 * resolves those three names with the usual lookup steps and sends every other key to
 * LocalizationDe.
 */
using System;
using System.Linq;

namespace PRILEVEX.Localization
{
    public class TransferSettingsLocalizationDe : LocalizationDe, ITransferSettingsLocalization
    {
        /// <summary>
        /// This has the same key and text as in RulesLocalizationDe; the two are separate literals
        /// and must be edited one by one.
        /// </summary>
        public string SendUploadNotification   { get { return "Sende Benachrichtigung an Absender:"; } }

        public string SettingsUpdated          { get { return "Standard Sendeoptionen wurden aktualisiert"; } }
        public string TransferSettingsDescription	{ get { return "Diese Einstellungen werden als Standardeinstellungen beim versenden neuer Sendeaufträge durch das Portal verwendet."; } }

        /// <summary>
        /// Only these three names are matched by the switch; null or empty keys give null before
        /// any matching.
        /// </summary>
        public override string FromKey(object key)
        {
            if (key == null || (key.GetType() == typeof(string) && String.IsNullOrEmpty((string)key))) return null;

            var stringkey = key.GetType().IsEnum ? key.GetType().Name + key.ToString() : key.ToString();

            if (key.ToString().Contains("{") || key.ToString().Contains("[")) return FromKeyedString(key.ToString());

            if (key.ToString().Trim().Contains(' ')) return key.ToString();

            switch (stringkey)
            {
                case "SendUploadNotification":
                    return SendUploadNotification;

                case "SettingsUpdated":
                    return SettingsUpdated;
                case "TransferSettingsDescription":
                    return TransferSettingsDescription;

                default:
                    return base.FromKey(key);
            }
        }
    }
}
