/*
 * German texts for a short quick start guide: a welcome heading, an intro, and a title plus detail
 * text each for starting a transfer and for inviting users. FromKey resolves the same six names by
 * key and passes anything else to LocalizationDe.FromKey.
 */
using System;
using System.Linq;

namespace PRILEVEX.Localization
{
    public class QuickStartLocalizationDe : LocalizationDe, IQuickStartLocalization
    {
        public string Welcome { get { return "Willkommen"; } }
        public string Intro { get { return "Diese Kurzanleitung macht Sie vertraut mit einigen der MFT-Funktionen. Sie können jederzeit von Ihren MFT-Einstellungen darauf zugreifen."; } }
        public string NewTransfer { get { return "Neue Übertragung"; } }
        public string NewTransferDetails { get { return "Klicken Sie auf Transfer um jederzeit eine neue Datei Übertragung zu starten."; } }
        public string InviteUsers { get { return "Benutzer einladen"; } }
        public string InviteUsersDetails { get { return "Klicken Sie auf neuen Benutzer einladen, um einen neue Benutzer einzuladen"; } }

        public override string FromKey(object key)
        {
            if (key == null || (key.GetType() == typeof(string) && String.IsNullOrEmpty((string)key)))
            {
                return null;
            }

            // For a flags enum value that combines members, ToString yields text like "A, B". The
            // space check below then returns that text unchanged instead of looking it up.
            var keyString = (key.GetType().IsEnum ? key.GetType().Name + key.ToString() : key.ToString());

            if (key.ToString().Contains("{") || key.ToString().Contains("["))
                //is a formatted key!
                return FromKeyedString(key.ToString());

            if (key.ToString().Trim().Contains(' '))
                //it's a plain string
                return key.ToString();

            // Keys must be exact names such as "InviteUsersDetails". A key that is neither a
            // string nor an enum, such as the int 5, becomes "5", matches nothing and reaches the
            // base.
            switch (keyString)
            {
                case "Welcome":
					return "Willkommen";
                case "Intro":
					return "Diese Kurzanleitung macht Sie vertraut mit einigen der MFT-Funktionen. Sie können jederzeit von Ihren MFT-Einstellungen darauf zugreifen.";
                case "NewTransfer":
					return "Neue Übertragung";
                case "NewTransferDetails":
					return "Klicken Sie auf Transfer um jederzeit eine neue Datei Übertragung zu starten.";
                case "InviteUsers":
					return "Benutzer einladen";
                case "InviteUsersDetails":
					return "Klicken Sie auf neuen Benutzer einladen, um einen neue Benutzer einzuladen";
                default:
					return base.FromKey(key);
            }
        }
    }
}
