/*
 * English quick start texts, exposed as properties and also looked up by name through FromKey,
 * which defers to LocalizationEn.FromKey for every name it does not list.
 */
using System;
using System.Linq;

namespace PRILEVEX.Localization
{
    public class QuickStartLocalizationEn : LocalizationEn, IQuickStartLocalization
    {
        public string Welcome { get { return "Welcome"; } }
        public string Intro { get { return "This Quick Guide will get you familiar with some of MFT’s features. You can access it anytime from your MFT settings."; } }
        public string NewTransfer { get { return "New Transfer"; } }
        public string NewTransferDetails { get { return "Just tap the New Transfer button at any time to start a new file transfer."; } }
        public string InviteUsers { get { return "Invite Users"; } }
        public string InviteUsersDetails { get { return "Click on the Invite New User link in the Users tab to invite a new users"; } }

        public override string FromKey(object key)
        {
            // Null and "" both give null here without consulting the base class, so callers get no
            // fallback text for them.
            if (key == null || (key.GetType() == typeof(string) && String.IsNullOrEmpty((string)key)))
            {
                return null;
            }

            var keyString = (key.GetType().IsEnum ? key.GetType().Name + key.ToString() : key.ToString());

            // A brace or bracket anywhere in the key sends it to FromKeyedString, so a plain
            // sentence that happens to contain "[" is also treated as a formatted key.
            if (key.ToString().Contains("{") || key.ToString().Contains("["))
                //is a formatted key!
                return FromKeyedString(key.ToString());

            // A key with a space between words is taken as text that is already readable. "Invite
            // Users" comes back as "Invite Users" untranslated, while "InviteUsers" is looked up
            // below.
            if (key.ToString().Trim().Contains(' '))
                //it's a plain string
                return key.ToString();

            switch (keyString)
            {
                case "Welcome":
					return "Welcome";
                case "Intro":
					return "This Quick Guide will get you familiar with some of MFT’s features. You can access it anytime from your MFT settings.";
                case "NewTransfer":
					return "New Transfer";
                case "NewTransferDetails":
					return "Just tap the New Transfer button at any time to start a new file transfer.";
                case "InviteUsers":
					return "Invite Users";
                case "InviteUsersDetails":
					return "Click on the Invite New User link in the Users tab to invite a new users";
                default:
					return base.FromKey(key);
            }
        }
    }
}
