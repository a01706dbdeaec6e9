/*
 * Supplies German texts for the setup flow (account details, SMTP configuration, the welcome and
 * completion pages, and the group names shown on completion), each as a property and again as a
 * FromKey case. Some strings are halves of a sentence or the lead-in to a list, so they are
 * displayed together. FromKey returns null for null or empty keys, routes braced or bracketed keys
 * to FromKeyedString, returns keys with an inner space unchanged, and otherwise matches property
 * names or defers to LocalizationDe.
 */
using System;
using System.Linq;

namespace PRILEVEX.Localization
{
    /// <summary>
    /// The FromKey switch repeats every property's string, so editing a text means editing both
    /// copies.
    /// </summary>
    public class SetupLocalizationDe : LocalizationDe, ISetupLocalization
    {

        public string AccountDetailsTitle
        {
            get
            {
                return "Geben Sie Ihre Kontodaten ein";
            }
        }

        public string AccountDetails
        {
            get
            {
                return "Um die Installation abzuschließen, geben Sie bitte alle Ihre Benutzerdaten ein:";
            }
        }

        /// <summary>
        /// Parenthesised hint placed beside a field. Its text is all this class provides; keeping
        /// the old value is not handled here.
        /// </summary>
        public string LeaveBlankToKeepOldAnswer
        {
            get
            {
                return "(Leer lassen, um alte Antwort zu halten)";
            }
        }

        public string ApplicationSetupTitle
        {
            get
            {
                return "Applikations Installation";
            }
        }

        public string SetupCompleteTitle
        {
            get
            {
                return "Die Anwendung ist nun eingerichtet";
            }
        }

        /// <summary>
        /// Ends mid-sentence with "jetzt". ConfigureActiveDirectoryLink supplies the rest, so the
        /// two read as one German sentence when shown in that order.
        /// </summary>
        public string IfUsingActiveDirectory
        {
            get
            {
                return "Wenn Sie Active Directory verwenden, sollten Sie jetzt";
            }
        }

        /// <summary>
        /// Begins in lower case because it continues the IfUsingActiveDirectory text.
        /// </summary>
        public string ConfigureActiveDirectoryLink
        {
            get
            {
                return "die Active Directory-Einstellungen konfigurieren";
            }
        }

        public string SetupInProgressTitle
        {
            get
            {
                return "Willkommen bei MFT";
            }
        }

        /// <summary>
        /// Ends with a colon and introduces a list of setup steps that follows it.
        /// </summary>
        public string SetupInProgressRequirements
        {
            get
            {
                return "Um die Installation abzuschließen, müssen Sie Folgendes tun:";
            }
        }

        public string SetupSmtp
        {
            get
            {
                return "Setup SMTP";
            }
        }

        public string SetupAdminAccount
        {
            get
            {
                return "Richten Sie Ihre Administrator-Konto ein";
            }
        }

        public string ConfigureSmtpSettings
        {
            get
            {
                return "Um die Installation abzuschließen konfigurieren Sie bitte die SMTP-Einstellungen:";
            }
        }

        public string ConfigureSmtpTitle
        {
            get
            {
                return "Konfigurieren Sie Ihre SMTP-Einstellungen";
            }
        }

        public string SetupCompleteLine1
        {
            get
            {
                return "Die Policy Patrol MFT Installation ist nun beendet";
            }
        }

        /// <summary>
        /// Ends with a colon and leads into the group names given by SetupCompleteMembers1 to
        /// SetupCompleteMembers3.
        /// </summary>
        public string SetupCompleteLine2
        {
            get
            {
                return "Als nächstes müssen Sie die Policy Patrol MFT Benutzer konfigurieren, indem Sie die Mitglieder der folgenden AD Gruppe hinzufügen:";
            }
        }

        /// <summary>
        /// First of three group-name texts. The three are separate properties, so each can be shown
        /// on its own line under SetupCompleteLine2.
        /// </summary>
        public string SetupCompleteMembers1
        {
            get
            {
                return "Policy Patrol MFT Benutzer";
            }
        }

        public string SetupCompleteMembers2
        {
            get
            {
                return "Policy Patrol MFT Administratoren";
            }
        }

        public string SetupCompleteMembers3
        {
            get
            {
                return "Policy Patrol MFT Compliance Officers";
            }
        }

        public string SetupCompleteLine3
        {
            get
            {
                return "Alternativ können Policy Patrol Benutzer über Benutzer -> Neue Benutzer einladen hinzugefügt werden.";
            }
        }

        public string EnterPortal
        {
            get
            {
                return "Zugang zum Portal";
            }
        }

        public string SetupTitle
        {
            get
            {
                return "Policy Patrol MFT Installation";
            }
        }

        public string ConfigureRequired
        {
            get
            {
                return "Sie müssen den Benutzer und die SMTP Einstellungen angeben, um die Installation zu beenden";
            }
        }

        /// <summary>
        /// Quotes the button label inside single quotes within the string itself.
        /// </summary>
        public string ClickNext
        {
            get
            {
                return "Klicken Sie auf 'weiter'";
            }
        }
        
        /// <summary>
        /// Resolves a setup key to German text in a fixed order, returning at the first match:
        /// empty check, bracket check, space check, name switch, base class.
        /// </summary>
        public override string FromKey(object key)
        {
            // Runs first because GetType and ToString below would fail on a null key. A
            // whitespace-only string is not empty, so it passes on and ends in the base class.
            if (key == null || (key.GetType() == typeof(String) && String.IsNullOrEmpty((String)key)))
            {
                return null;
            }

            // Enum keys are looked up as type name plus value name. A value SetupSmtp of an enum
            // type named Step gives "StepSetupSmtp", which matches no case here.
            String stringKey = key.GetType().IsEnum ? key.GetType().Name + key.ToString() : key.ToString();

            // Uses the key's own text rather than stringKey, and comes before the space test, so
            // bracketed text with spaces is still sent to FromKeyedString.
            if (key.ToString().Contains("{") || key.ToString().Contains("["))
            {
                return FromKeyedString(key.ToString());
            }

            // Keys with an inner space are treated as finished text and returned as passed,
            // including any outer spaces.
            if (key.ToString().Trim().Contains(' '))
            {
                return key.ToString();
            }

            // Exact, case-sensitive match on the property names above.
            switch (stringKey)
            {
                case "AccountDetailsTitle":
                    return "Geben Sie Ihre Kontodaten ein";
                case "AccountDetails":
                    return "Um die Installation abzuschließen, geben Sie bitte alle Ihre Benutzerdaten ein:";
                case "LeaveBlankToKeepOldAnswer":
                    return "(Leer lassen, um alte Antwort zu halten)";
                case "ApplicationSetupTitle":
                    return "Applikations Installation";
                case "SetupCompleteTitle":
                    return "Die Anwendung ist nun eingerichtet";
                // Like the property, this is the first half of the sentence finished by the
                // ConfigureActiveDirectoryLink case.
                case "IfUsingActiveDirectory":
                    return "Wenn Sie Active Directory verwenden, sollten Sie jetzt";
                case "ConfigureActiveDirectoryLink":
                    return "die Active Directory-Einstellungen konfigurieren";
                case "SetupInProgressTitle":
                    return "Willkommen bei MFT";
                case "SetupInProgressRequirements":
                    return "Um die Installation abzuschließen, müssen Sie Folgendes tun:";
                case "SetupSmtp":
                    return "Setup SMTP";
                case "SetupAdminAccount":
                    return "Richten Sie Ihre Administrator-Konto ein";
                case "ConfigureSmtpSettings":
                    return "Um die Installation abzuschließen konfigurieren Sie bitte die SMTP-Einstellungen:";
                case "ConfigureSmtpTitle":
                    return "Konfigurieren Sie Ihre SMTP-Einstellungen";
                case "SetupCompleteLine1":
                    return "Die Policy Patrol MFT Installation ist nun beendet";
                // Colon-terminated lead-in for the three member cases that follow.
                case "SetupCompleteLine2":
                    return "Als nächstes müssen Sie die Policy Patrol MFT Benutzer konfigurieren, indem Sie die Mitglieder der folgenden AD Gruppe hinzufügen:";
                case "SetupCompleteMembers1":
                    return "Policy Patrol MFT Benutzer";
                case "SetupCompleteMembers2":
                    return "Policy Patrol MFT Administratoren";
                case "SetupCompleteMembers3":
                    return "Policy Patrol MFT Compliance Officers";
                case "SetupCompleteLine3":
                    return "Alternativ können Policy Patrol Benutzer über Benutzer -> Neue Benutzer einladen hinzugefügt werden.";
                case "EnterPortal":
                    return "Zugang zum Portal";
                case "SetupTitle":
                    return "Policy Patrol MFT Installation";
                case "ConfigureRequired":
                    return "Sie müssen den Benutzer und die SMTP Einstellungen angeben, um die Installation zu beenden";
                case "ClickNext":
                    return "Klicken Sie auf 'weiter'";
                default:
                    // Names not handled here are resolved by LocalizationDe.FromKey.
                    return base.FromKey(key);
            }
        }
    }
}
