/*
 * English texts for the folder view, matching the German folder class key for key: folder names,
 * confirmation prompts, agent types and expiration states. Properties give the texts directly, and
 * FromKey maps key names, including enum type-plus-member names, to the same texts before falling
 * back to LocalizationEn.
 */
using System;
using System.Linq;

namespace PRILEVEX.Localization
{
    public class FolderLocalizationEn : LocalizationEn, IFolderLocalization
    {
        public string ConfirmDeleteMessage { get { return "Are you sure you want to delete selected items"; } }


        public string Inbox { get { return "Inbox"; } }

        public string Outbox { get { return "Outbox"; } }

        public string Drafts { get { return "Drafts"; } }

        public string Deleted { get { return "Deleted"; } }

        public string UnableToDeleteFiles { get { return "Unable to delete the following files:"; } }

        /// <summary>
        /// Unlike the other labels, this text is lower case, and the Download case returns the same
        /// lower-case text.
        /// </summary>
        public string Download { get { return "download"; } }

        public string ConfirmRestore { get { return "Are you sure you want to restore selected items?"; } }

        /// <summary>
        /// The backslash-n here is two literal characters in the returned string, not a newline.
        /// </summary>
        public string ConfirmPhysicallyRemove { get { return "Are you sure you want to physically remove selected items?\\nThere will be no way to get them back"; } }

        public string ConfirmDeleteDraft { get { return "Are you sure you want to delete this draft?"; } }

        public string DateSent { get { return "Date Sent"; } }

        public string AgentTypeWebUi { get { return "Portal"; } }

        public string AgentTypeWidget { get { return "Web"; } }

        public string AgentTypeExchangeAgent { get { return "Email"; } }

        public string ExpirationStatusNotExpired { get { return "Active"; } }

        public string ExpirationStatusExpired { get { return "Expired"; } }

        public string ExpirationStatusExpiresSoon { get { return "Expires soon"; } }

        public string ExpirationStatusPartiallyExpired { get { return "Partially expired"; } }

        /// <summary>
        /// The text ends in a single ellipsis character, not three dots.
        /// </summary>
        public string SearchForFiles { get { return "Search for files…"; } }

        public override string FromKey( object key )
        {
            // Only a null key or a zero-length string is rejected; any other object goes on to be
            // converted with ToString.
            if ( key == null || key.GetType( ) == typeof( string ) && string.IsNullOrEmpty( ( string )key ) )
            {
                return null;
            }

            // With the enum prefix, a member Expired of an enum named ExpirationStatus gives
            // ExpirationStatusExpired and returns Expired. The same member from an enum with a
            // different type name misses every case.
            var typeName = key.GetType( ).IsEnum ? key.GetType( ).Name + key.ToString( ) : key.ToString( );

            // Keys with braces or brackets are handed to the inherited FromKeyedString and are not
            // matched below.
            if ( key.ToString( ).Contains( "{" ) || key.ToString( ).Contains( "[" ) )
            {
                return FromKeyedString( key.ToString( ) );
            }

            // A key like "Date Sent" is returned unchanged here, so passing display text in place
            // of a key name leaves it untranslated.
            if ( key.ToString( ).Trim( ).Contains( ' ' ) )
            {
                return key.ToString( );
            }

            switch ( typeName )
            {
                case "ConfirmDeleteMessage":
                    return "Are you sure you want to delete selected items";
                case "Inbox":
                    return "Inbox";
                case "Outbox":
                    return "Outbox";
                case "Drafts":
                    return "Drafts";
                case "Deleted":
                    return "Deleted";
                case "UnableToDeleteFiles":
                    return "Unable to delete the following files:";
                case "Download":
                    return "download";
                case "ConfirmRestore":
                    return "Are you sure you want to restore selected items?";
                case "ConfirmPhysicallyRemove":
                    return "Are you sure you want to physically remove selected items?\\nThere will be no way to get them back";
                case "ConfirmDeleteDraft":
                    return "Are you sure you want to delete this draft?";
                case "DateSent":
                    return "Date Sent";
                case "AgentTypeWebUi":
                    return "Portal";
                case "AgentTypeWidget":
                    return "Web";
                case "AgentTypeExchangeAgent":
                    return "Email";
                case "ExpirationStatusNotExpired":
                    return "Active";
                case "ExpirationStatusExpired":
                    return "Expired";
                case "ExpirationStatusExpiresSoon":
                    return "Expires soon";
                case "ExpirationStatusPartiallyExpired":
                    return "Partially expired";
                case "SearchForFiles":
                    return "Search for files…";
            }
            // Keys not listed above resolve through LocalizationEn.FromKey.
            return base.FromKey( key );
        }
    }
}
