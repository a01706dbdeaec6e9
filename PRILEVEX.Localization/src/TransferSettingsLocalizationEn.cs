/*
 * Gives the English texts for the default transfer settings, covering the same three keys as the
 * German class. FromKey follows the same lookup steps, and every other key goes to LocalizationEn.
 */
using System;
using System.Linq;

namespace PRILEVEX.Localization
{
    public class TransferSettingsLocalizationEn : LocalizationEn, ITransferSettingsLocalization
    {
        /// <summary>
        /// This is the same key as in the German class, and both texts end in a colon.
        /// </summary>
        public string SendUploadNotification { get { return "Send notification to sender:"; } }

        public string SettingsUpdated         { get { return "Default Transfer Settings have been updated"; } }
        public string TransferSettingsDescription { get { return "These settings will be used as the default settings when sending new transfers through the portal."; } }


        /// <summary>
        /// A key of "SettingsUpdated" returns the confirmation text, while "Settings updated"
        /// contains a space and comes back unchanged instead.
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
