/*
 * Supplies English texts for the setup flow (account details, SMTP configuration, the welcome and
 * completion pages, and the group names listed on completion), once as properties and again as
 * FromKey cases. Several strings are fragments meant to be shown together: a sentence split across
 * two properties, and lead-in lines ending in a colon before a list. FromKey rejects null and
 * empty keys, routes braced or bracketed keys to FromKeyedString, echoes keys with inner spaces,
 * and otherwise matches property names or falls back to LocalizationEn.
 */
using System;
using System.Linq;

namespace PRILEVEX.Localization
{
    /// <summary>
    /// Mirrors SetupLocalizationDe member for member. Each string is duplicated in the FromKey
    /// switch, and the copies must agree.
    /// </summary>
    public class SetupLocalizationEn : LocalizationEn, ISetupLocalization
    {

        public string AccountDetailsTitle
        {
            get
            {
                return "Enter your account details";
            }
        }

        public string AccountDetails
        {
            get
            {
                return "In order to complete installation please fill in all your user details:";
            }
        }

        /// <summary>
        /// Parenthesised, lower-case hint for display beside an input. This class only supplies the
        /// wording.
        /// </summary>
        public string LeaveBlankToKeepOldAnswer
        {
            get
            {
                return "(leave blank to keep old answer)";
            }
        }

        public string ApplicationSetupTitle
        {
            get
            {
                return "Application Setup";
            }
        }

        public string SetupCompleteTitle
        {
            get
            {
                return "Application is now set up";
            }
        }

        /// <summary>
        /// Stops after "now". ConfigureActiveDirectoryLink completes the sentence, so the two are
        /// shown one after the other.
        /// </summary>
        public string IfUsingActiveDirectory
        {
            get
            {
                return "If you are using Active Directory you should now";
            }
        }

        /// <summary>
        /// Starts in lower case because it continues IfUsingActiveDirectory and is the part shown
        /// as the link.
        /// </summary>
        public string ConfigureActiveDirectoryLink
        {
            get
            {
                return "configure Active Directory settings";
            }
        }

        public string SetupInProgressTitle
        {
            get
            {
                return "Welcome to MFT";
            }
        }

        /// <summary>
        /// Ends with a colon, introducing the list of required steps shown after it.
        /// </summary>
        public string SetupInProgressRequirements
        {
            get
            {
                return "In order to complete the setup you must do the following:";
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
                return "Setup your administrator account";
            }
        }

        public string ConfigureSmtpSettings
        {
            get
            {
                return "In order to complete installation please configure the SMTP settings below:";
            }
        }

        public string ConfigureSmtpTitle
        {
            get
            {
                return "Configure your SMTP settings";
            }
        }

        public string SetupCompleteLine1
        {
            get
            {
                return "Policy Patrol MFT Setup is now complete.";
            }
        }

        /// <summary>
        /// Colon-terminated lead-in for the group names in SetupCompleteMembers1 to
        /// SetupCompleteMembers3.
        /// </summary>
        public string SetupCompleteLine2
        {
            get
            {
                return "Next, you must configure Policy Patrol MFT Users by adding members to the following Active Directory groups:";
            }
        }

        /// <summary>
        /// First of three separate group-name texts, kept apart so each can be listed on its own
        /// line.
        /// </summary>
        public string SetupCompleteMembers1
        {
            get
            {
                return "Policy Patrol MFT Users";
            }
        }

        public string SetupCompleteMembers2
        {
            get
            {
                return "Policy Patrol MFT Administrators";
            }
        }

        public string SetupCompleteMembers3
        {
            get
            {
                return "Policy Patrol MFT Compliance Officers";
            }
        }

        /// <summary>
        /// Names a menu path inside the sentence. The path text is literal here and is not built
        /// from other keys.
        /// </summary>
        public string SetupCompleteLine3
        {
            get
            {
                return "Alternatively, you can add Policy Patrol MFT Users by going to Users > Invite New User in the Policy Patrol MFT portal.";
            }
        }

        public string EnterPortal
        {
            get
            {
                return "Enter portal";
            }
        }

        public string SetupTitle
        {
            get
            {
                return "Policy Patrol MFT Setup";
            }
        }

        public string ConfigureRequired
        {
            get
            {
                return "To complete the setup, you must configure your account and SMTP settings.";
            }
        }

        /// <summary>
        /// Embeds the button label in single quotes inside the string.
        /// </summary>
        public string ClickNext
        {
            get
            {
                return "Click 'Next' to continue.";
            }
        }

        
        /// <summary>
        /// Turns a setup key into English text. Checks run in a fixed order and return at the first
        /// hit: null or empty, brackets, inner space, exact name, base class.
        /// </summary>
        public override string FromKey(object key)
        {
            // Null has to be rejected before GetType and ToString are called. Only a string key
            // can be recognised as empty.
            if (key == null || (key.GetType() == typeof(String) && String.IsNullOrEmpty((String)key)))
            {
                return null;
            }

            // An enum key is matched as type name plus value name, so it only reaches a case here
            // if a name below carries that prefix.
            String stringKey = key.GetType().IsEnum ? key.GetType().Name + key.ToString() : key.ToString();

            // Bracket and brace detection uses the raw key text and wins over the space test.
            if (key.ToString().Contains("{") || key.ToString().Contains("["))
            {
                return FromKeyedString(key.ToString());
            }

            // A key like "Setup is done" is returned exactly as given.
            if (key.ToString().Trim().Contains(' '))
            {
                return key.ToString();
            }

            // Ordinal, case-sensitive match. "setupsmtp" falls to the default.
            switch (stringKey)
            {
                case "AccountDetailsTitle":
                    return "Enter your account details";
                case "AccountDetails":
                    return "In order to complete installation please fill in all your user details:";
                case "LeaveBlankToKeepOldAnswer":
                    return "(leave blank to keep old answer)";
                case "ApplicationSetupTitle":
                    return "Application Setup";
                case "SetupCompleteTitle":
                    return "Application is now set up";
                // First half of a sentence, like the matching property. The next case supplies the
                // ending.
                case "IfUsingActiveDirectory":
                    return "If you are using Active Directory you should now";
                case "ConfigureActiveDirectoryLink":
                    return "configure Active Directory settings";
                case "SetupInProgressTitle":
                    return "Welcome to MFT";
                case "SetupInProgressRequirements":
                    return "In order to complete the setup you must do the following:";
                case "SetupSmtp":
                    return "Setup SMTP";
                case "SetupAdminAccount":
                    return "Setup your administrator account";
                case "ConfigureSmtpSettings":
                    return "In order to complete installation please configure the SMTP settings below:";
                case "ConfigureSmtpTitle":
                    return "Configure your SMTP settings";
                case "SetupCompleteLine1":
                    return "Policy Patrol MFT Setup is now complete.";
                // Lead-in ending in a colon for the three member cases below.
                case "SetupCompleteLine2":
                    return "Next, you must configure Policy Patrol MFT Users by adding members to the following Active Directory groups:";
                case "SetupCompleteMembers1":
                    return "Policy Patrol MFT Users";
                case "SetupCompleteMembers2":
                    return "Policy Patrol MFT Administrators";
                case "SetupCompleteMembers3":
                    return "Policy Patrol MFT Compliance Officers";
                case "SetupCompleteLine3":
                    return "Alternatively, you can add Policy Patrol MFT Users by going to Users > Invite New User in the Policy Patrol MFT portal.";
                case "EnterPortal":
                    return "Enter portal";
                case "SetupTitle":
                    return "Policy Patrol MFT Setup";
                case "ConfigureRequired":
                    return "To complete the setup, you must configure your account and SMTP settings.";
                case "ClickNext":
                    return "Click 'Next' to continue.";
                default:
                    // Everything else is answered by LocalizationEn.FromKey.
                    return base.FromKey(key);
            }
        }
    }
}
