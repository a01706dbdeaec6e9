/*
 * Supplies German texts for the SMTP settings page: field labels, validation messages, status
 * messages, and the subject and body of a test message. Each text is a fixed property, and FromKey
 * returns the same text for the matching key name. It first screens out null, empty, keyed and
 * spaced keys, and passes unmatched keys to LocalizationDe.
 */
using System;
using System.Linq;

namespace PRILEVEX.Localization
{
    public class SmtpLocalizationDe : LocalizationDe, ISmtpLocalization
    {
        public string Username { get { return "Benutzername"; } }
        public string Domain { get { return "Domäne"; } }
        public string PageTitle { get { return "SMTP-Einstellungen"; } }
        public string Host { get { return "SMTP-Server"; } }
        public string Port { get { return "Port"; } }
        public string EnableSsl { get { return "SSL Aktivieren"; } }
        public string Password { get { return "Kennwort"; } }
        public string BottomNoteAboutEmailConfirmation { get { return "Bei korrekter Konfiguration wird eine Bestätigungs E-Mail an Ihre Adresse gesendet."; } }
        public string TestEmailDetails { get { return "Senden Sie eine Test E-Mail um die Einstellungen zu überprüfen"; } }
        public string SenderRequired { get { return "Absender erforderlich"; } }
        public string RecipientRequired { get { return "Empfänger erforderlich"; } }
        public string From { get { return "Absender"; } }
        public string To { get { return "Empfänger"; } }
        /// <summary>
        /// This text holds the two-character sequence backslash-n twice, not line breaks, and the
        /// same literal is repeated in the SettingsUpdated case.
        /// </summary>
        public string SettingsUpdated { get { return "SMTP Konfiguration aktualisiert \\nDie SMTP-Konfigurations Einstellungen wurden aktualisiert. \\nSie sollten eine Bestätigungs-E-Mail erhalten."; } }
        public string UnableToConnect { get { return "Keine Verbindung zum SMTP-Server möglich"; } }
        /// <summary>
        /// TestEmailSentTo likewise carries a literal backslash-n between its two parts.
        /// </summary>
        public string TestEmailSentTo { get { return "E-Mail gesendet \\nE-Mail wurde gesendet an"; } }
        public string HostRequired { get { return "Host wir benötigt"; } }
        public string TestMessageTitle { get { return "PolicyPatrol MFT SMTP Test"; } }

        /// <summary>
        /// This property uses a block getter instead of the one-line form but behaves the same way,
        /// returning a fixed literal.
        /// </summary>
        public string TestMessageBody
        {
            get { return "Dies ist die Bestätigung, das SMTP in PRILEVEX korrekt konfiguriert worden ist"; }
        }

        public string IgnoreCertificate { get { return "Zertifikatswarnungen ignorieren"; } }

        public override string FromKey(object key)
        {
            // An empty string key returns null, and a null key returns null before ToString would
            // be called on it.
            if ( key == null || key.GetType() == typeof(string) && string.IsNullOrEmpty((string) key) )
            {
                return null;
            }

            // For example, a member Port of an enum named Smtp becomes SmtpPort and matches no
            // case, while the string "Port" returns Port.
            var typeName = key.GetType( ).IsEnum ? key.GetType( ).Name + key.ToString( ) : key.ToString( );

            // ToString is called again for each test, so for an enum key these checks see only the
            // member name.
            if ( key.ToString()
                    .Contains("{") || key.ToString()
                    .Contains("[") )
            {
                return FromKeyedString(key.ToString());
            }

            // Keys with spaces are returned as passed, so "SMTP Server" would come back in
            // English, untranslated.
            if ( key.ToString( )
                    .Trim()
                    .Contains(' ') )
            {
                return key.ToString();
            }

            // Each case returns exactly the literal of the property with the same name, so the two
            // lists must change together.
            switch ( typeName )
            {
                case "Username":
                    return "Benutzername";
                case "Domain":
                    return "Domäne";
                case "PageTitle":
                    return "SMTP-Einstellungen";
                case "Host":
                    return "SMTP-Server";
                case "Port":
                    return "Port";
                case "EnableSsl":
                    return "SSL Aktivieren";
                case "Password":
                    return "Kennwort";
                case "BottomNoteAboutEmailConfirmation":
                    return "Bei korrekter Konfiguration wird eine Bestätigungs E-Mail an Ihre Adresse gesendet.";
                case "TestEmailDetails":
                    return "Senden Sie eine Test E-Mail um die Einstellungen zu überprüfen";
                case "SenderRequired":
                    return "Absender erforderlich";
                case "RecipientRequired":
                    return "Empfänger erforderlich";
                case "From":
                    return "Absender";
                case "To":
                    return "Empfänger";
                case "SettingsUpdated":
                    return "SMTP Konfiguration aktualisiert \\nDie SMTP-Konfigurations Einstellungen wurden aktualisiert. \\nSie sollten eine Bestätigungs-E-Mail erhalten.";
                case "UnableToConnect":
                    return "Keine Verbindung zum SMTP-Server möglich";
                case "TestEmailSentTo":
                    return "E-Mail gesendet \\nE-Mail wurde gesendet an";
                case "HostRequired":
                    return "Host wir benötigt";
                case "TestMessageTitle":
                    return "PolicyPatrol MFT SMTP Test";
                case "TestMessageBody":
                    return "Dies ist die Bestätigung, das SMTP in PRILEVEX korrekt konfiguriert worden ist";
                case "IgnoreCertificate":
                    return "Zertifikatswarnungen ignorieren";

            }

            // Keys not matched above go to LocalizationDe.FromKey.
            return base.FromKey(key);
        }
    }
}
