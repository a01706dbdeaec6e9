using System;
using System.Linq;

namespace PRILEVEX.Localization
{
    public class MasterLocalizationEn : LocalizationEn, IMasterLocalization
    {
        public string InviteNewContact { get { return "Invite New Contact"; } }
        public string ViewPendingInvitations { get { return "View Pending Invitations"; } }
        public string ManageContacts { get { return "Manage Contacts"; } }
        public string Settings { get { return "Settings"; } }
        public string Contacts { get { return "Contacts"; } }
        public string AccountInformation { get { return "Account Information"; } }
        public string AccountType { get { return "Account Type"; } }
        public string Storage { get { return "Storage"; } }
        public string Unlimited { get { return "Unlimited"; } }
        public string WebSite { get { return "Web Site"; } }
        public string Resources { get { return "Resources"; } }
        public string InviteNewUser { get { return "Invite New User"; } }
        /// <summary>
        /// The UserType and UiBox prefixes fit the enum rule in FromKey: a member Billing of an
        /// enum named UserType becomes UserTypeBilling.
        /// </summary>
        public string UserTypeSimpleRecipient { get { return "Simple Recipient"; } }
        public string UserTypeInvitation { get { return "Invitation"; } }
        public string UserTypeAcceptedInvitation { get { return "Accepted Invitation"; } }
        public string UserTypeContact { get { return "Contact"; } }
        public string UserTypeBilling { get { return "Billing"; } }
        public string UserTypeUser { get { return "User"; } }
        public string UserTypeAdministrator { get { return "Administrator"; } }
        public string UserTypeComplianceOfficer { get { return "Compliance Officer"; } }
        public string UiBoxInbox { get { return "Inbox"; } }
        public string UiBoxOutbox { get { return "Outbox"; } }
        public string UiBoxDrafts { get { return "Drafts"; } }
        public string UiBoxDeleted { get { return "Deleted"; } }
        public string ExpirationSettings { get { return "Expiration Settings"; } }

        /// <summary>
        /// The version is appended by string concatenation, so a null version leaves the text
        /// ending in "Version ", and any other object contributes its ToString text.
        /// </summary>
        public string Copyright( object version )
        {
            return "Copyright &copy; 2013 Example Vendor Inc. All rights reserved. Version " + version;
        }

        /// <summary>
        /// This is a culture name in the form CultureInfo accepts, and FromKey also returns it for
        /// the key Culture.
        /// </summary>
        public string Culture { get { return "en-GB"; } }

        /// <summary>
        /// For example, term "report" and folder "Inbox" give "Search results for report in Inbox";
        /// a null argument concatenates as empty text.
        /// </summary>
        public string SearchResultsTitle( object term, object folder )
        {
            return "Search results for " + term + " in " + folder;
        }

        public string QuickStartGuide { get { return "Quick Start guide"; } }

        public string Support { get { return "Support"; } }

        /// <summary>
        /// The text ends in a single ellipsis character.
        /// </summary>
        public string Loading { get { return "loading…"; } }

        public string CopyrightShort { get { return "Copyright &copy; 2013 Example Vendor Inc. All rights reserved"; } }

        public override string FromKey( object key )
        {
            if ( key == null || key.GetType( ) == typeof( string ) && string.IsNullOrEmpty( ( string )key ) )
            {
                return null;
            }

            // Enum keys are looked up as type name plus member name; all other keys by their
            // ToString text.
            var typeName = key.GetType( ).IsEnum ? key.GetType( ).Name + key.ToString( ) : key.ToString( );

            // Keys with a brace or bracket go to FromKeyedString first, even if they also contain
            // spaces.
            if ( key.ToString( ).Contains( "{" ) || key.ToString( ).Contains( "[" ) )
            {
                return FromKeyedString( key.ToString( ) );
            }

            // Text that is already readable, such as "Account Type", comes back unchanged rather
            // than being matched to AccountType.
            if ( key.ToString( ).Trim( ).Contains( ' ' ) )
            {
                return key.ToString( );
            }

            switch ( typeName )
            {
                case "InviteNewContact":
                    return "Invite New Contact";
                case "ViewPendingInvitations":
                    return "View Pending Invitations";
                case "ManageContacts":
                    return "Manage Contacts";
                case "Settings":
                    return "Settings";
                case "Contacts":
                    return "Contacts";
                case "AccountInformation":
                    return "Account Information";
                case "AccountType":
                    return "Account Type";
                case "Storage":
                    return "Storage";
                case "Unlimited":
                    return "Unlimited";
                case "WebSite":
                    return "Web Site";
                case "Resources":
                    return "Resources";
                case "InviteNewUser":
                    return "Invite New User";
                case "UserTypeSimpleRecipient":
                    return "Simple Recipient";
                case "UserTypeInvitation":
                    return "Invitation";
                case "UserTypeAcceptedInvitation":
                    return "Accepted Invitation";
                case "UserTypeContact":
                    return "Contact";
                case "UserTypeBilling":
                    return "Billing";
                case "UserTypeUser":
                    return "User";
                case "UserTypeAdministrator":
                    return "Administrator";
                case "UserTypeComplianceOfficer":
                    return "Compliance Officer";
                case "UiBoxInbox":
                    return "Inbox";
                case "UiBoxOutbox":
                    return "Outbox";
                case "UiBoxDrafts":
                    return "Drafts";
                case "UiBoxDeleted":
                    return "Deleted";
                case "ExpirationSettings":
                    return "Expiration Settings";
                // Culture is answered here like any label, so a key named Culture yields the
                // culture name rather than display text.
                case "Culture":
                    return "en-GB";
                case "QuickStartGuide":
                    return "Quick Start guide";
                case "Support":
                    return "Support";
                case "Loading":
                    return "loading…";
                case "CopyrightShort":
                    return "Copyright &copy; 2013 Example Vendor Inc. All rights reserved";
            }
            // Remaining keys go to LocalizationEn.FromKey.
            return base.FromKey( key );
        }
    }

}
