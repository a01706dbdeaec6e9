/*
 * English text for an SMTP settings page and its test email, exposed as fixed string properties,
 * with an override of FromKey that turns a key into one of those strings. FromKey rejects null or
 * empty string keys, sends keys containing braces or brackets to FromKeyedString, and returns keys
 * with inner spaces unchanged. It then matches the key's name against the property names. Anything
 * unmatched goes to the base LocalizationEn lookup.
 */
using System.Linq;
using ObdeRen.Util;

namespace PRILEVEX.Localization
{
    public class SmtpLocalizationEn: LocalizationEn, ISmtpLocalization
    { 
        public string Username { get { return "Username"; } }
        public string Domain { get { return "Domain"; } }
        public string PageTitle { get { return "SMTP Settings"; } }
        public string Host { get { return "Host"; } }
        public string Port { get { return "Port"; } }
        public string EnableSsl { get { return "Enable SSL"; } }
        public string Password { get { return "Password"; } }
        public string BottomNoteAboutEmailConfirmation { get { return "If the configuration is correct, a confirmation email will be sent to your email address."; } }
        public string TestEmailDetails { get { return "Send a test email to verify SMTP setting and routing are properly configured."; } }
        public string SenderRequired { get { return "Sender Required"; } }
        public string RecipientRequired { get { return "Recipient Required"; } }
        public string From { get { return "Sender"; } }
        public string To { get { return "Recipient"; } }
        /// <summary>
        /// The doubled backslash makes each \n here a literal backslash followed by n, not a line
        /// break, so the text holds two-character separators.
        /// </summary>
        public string SettingsUpdated { get { return "SMTP config updated\\nThe SMTP configuration settings have been updated.\\nYou should receive a confirmation email message."; } }
        public string UnableToConnect { get { return "Unable to connect to Smtp"; } }
        public string TestEmailSentTo { get { return "Email sent\\nAn email message has been sent to"; } }
        public string HostRequired { get { return "Host required"; } }
        public string TestMessageTitle { get { return "PolicyPatrol MFT SMTP Test"; } }
        public string TestMessageBody { get { return "This is a confirmation that SMTP is correctly configured in PRILEVEX"; } }
        public string IgnoreCertificate { get { return "Ignore Certificate Warnings"; } }


        public override string FromKey(object key)
        {
            // Only string keys are tested for emptiness; a non-string key whose ToString is empty
            // carries on to the later checks.
            if (key == null || (key.GetType() == typeof(string) && string.IsNullOrEmpty(key.ToString())))
            {
                return null;
            }

            // For an enum key the type name is prefixed, so a member Host of an enum named SmtpKey
            // becomes SmtpKeyHost. That matches no case label below and falls through to
            // base.FromKey unless the combined name happens to equal one.
            var enumName = key.GetType().IsEnum
                            ? (key.GetType().Name + key.ToString())
                            : key.ToString();
            // Allow for inputting actual message instead of just a key
            if (key.ToString().Contains("{" )|| key.ToString().Contains("["))
                return FromKeyedString(key.ToString());
            // The trim keeps only inner spaces from counting. "Enable SSL" comes back unchanged,
            // while " Host " passes this check, but its untrimmed name matches no case and reaches
            // the base lookup.
            if (key.ToString().Trim().Contains(' '))
                return key.ToString();

            // Matching is exact and case-sensitive, so "host" falls to the default branch.
            switch (enumName)
            {
                case "Username":
                    return Username;
                case "Domain":
                    return Domain;
                case "PageTitle":
                    return PageTitle;
                case "Host":
                    return Host;
                case "Port":
                    return Port;
                case "EnableSsl":
                    return EnableSsl;
                case "Password":
                    return Password;
                case "BottomNoteAboutEmailConfirmation":
                    return BottomNoteAboutEmailConfirmation;
                case "TestEmailDetails":
                    return TestEmailDetails;
                case "SenderRequired":
                    return SenderRequired;
                case "RecipientRequired":
                    return RecipientRequired;
                case "From":
                    return From;
                case "To":
                    return To;
                case "SettingsUpdated":
                    return SettingsUpdated;
                case "UnableToConnect":
                    return UnableToConnect;
                case "TestEmailSentTo":
                    return TestEmailSentTo;
                case "HostRequired":
                    return HostRequired;
                case "TestMessageTitle":
                    return TestMessageTitle;
                case "TestMessageBody":
                    return TestMessageBody;
                case "IgnoreCertificate":
                    return IgnoreCertificate;
            
                default:
                    // The original key object is passed on, not the derived enum name.
                    return base.FromKey(key);                    
            }
        }
    }
}
