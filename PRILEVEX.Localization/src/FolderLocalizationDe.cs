/*
 * Supplies German texts for the folder view: folder names, delete and restore confirmations, agent
 * types and expiration states. Each property returns a fixed literal, and FromKey returns the same
 * literal for a matching key. Compound case names such as AgentTypeWebUi fit the enum rule in
 * FromKey, where an enum key contributes its type name followed by its member name.
 */
using System;
using System.Linq;

namespace PRILEVEX.Localization
{
    public class FolderLocalizationDe : LocalizationDe, IFolderLocalization
    {
        public string ConfirmDeleteMessage { get { return "Sind Sie sicher, dass Sie das ausgewählte Objekte löschen wollen"; } }


        public string Inbox { get { return "Posteingang"; } }

        public string Outbox { get { return "Postausgang"; } }

        public string Drafts { get { return "Entwürfe"; } }

        public string Deleted { get { return "Gelöschte"; } }

        public string UnableToDeleteFiles { get { return "Folgenden Dateien können nicht gelöscht werden:"; } }

        public string Download { get { return "Download"; } }

        public string ConfirmRestore { get { return "Sind Sie sicher, dass Sie die ausgewählte Elemente wiederherstellen wollen?"; } }

        /// <summary>
        /// In this C# literal, \\n is a backslash followed by n, not a line break, so the text
        /// splits into two lines only if the code that displays it treats that pair specially.
        /// </summary>
        public string ConfirmPhysicallyRemove { get { return "Sind Sie sicher, dass Sie die ausgewählten Elemente endgültig löschen wollen? \\nEs gibt keine Möglichkeit, dieser wieder herzustellen"; } }

        public string ConfirmDeleteDraft { get { return "Sind Sie sicher, dass Sie diesen Entwurf löschen wollen?"; } }

        public string DateSent { get { return "Gesendet-Datum"; } }

        public string AgentTypeWebUi { get { return "Portal"; } }

        public string AgentTypeWidget { get { return "Netz"; } }

        public string AgentTypeExchangeAgent { get { return "E-Mail"; } }

        public string ExpirationStatusNotExpired { get { return "Aktiv"; } }

        public string ExpirationStatusExpired { get { return "Abgelaufen"; } }

        public string ExpirationStatusExpiresSoon { get { return "Läuft bald ab"; } }

        public string ExpirationStatusPartiallyExpired { get { return "Teilweise abgelaufen"; } }

        public string SearchForFiles { get { return "Dateisuche"; } }

        public override string FromKey( object key )
        {
            // Null and empty strings return null before any ToString call, so no null key reaches
            // the later steps.
            if ( key == null || key.GetType( ) == typeof( string ) && string.IsNullOrEmpty( ( string )key ) )
            {
                return null;
            }

            // For example, a member WebUi of an enum named AgentType gives AgentTypeWebUi and hits
            // its case below, while the plain string "WebUi" matches nothing and falls to the
            // base.
            var typeName = key.GetType( ).IsEnum ? key.GetType( ).Name + key.ToString( ) : key.ToString( );

            // Keys holding a brace or bracket are resolved by the inherited FromKeyedString before
            // any other check.
            if ( key.ToString( ).Contains( "{" ) || key.ToString( ).Contains( "[" ) )
            {
                return FromKeyedString( key.ToString( ) );
            }

            // A key such as "Date Sent" already contains a space, so it is returned as given
            // rather than translated.
            if ( key.ToString( ).Trim( ).Contains( ' ' ) )
            {
                return key.ToString( );
            }

            // Every case here returns the same literal as the property of the same name, so any
            // edit must touch both.
            switch ( typeName )
            {
                case "ConfirmDeleteMessage":
                    return "Sind Sie sicher, dass Sie das ausgewählte Objekte löschen wollen";
                case "Inbox":
                    return "Posteingang";
                case "Outbox":
                    return "Postausgang";
                case "Drafts":
                    return "Entwürfe";
                case "Deleted":
                    return "Gelöschte";
                case "UnableToDeleteFiles":
                    return "Folgenden Dateien können nicht gelöscht werden:";
                case "Download":
                    return "Download";
                case "ConfirmRestore":
                    return "Sind Sie sicher, dass Sie die ausgewählte Elemente wiederherstellen wollen?";
                case "ConfirmPhysicallyRemove":
                    return "Sind Sie sicher, dass Sie die ausgewählten Elemente endgültig löschen wollen? \\nEs gibt keine Möglichkeit, dieser wieder herzustellen";
                case "ConfirmDeleteDraft":
                    return "Sind Sie sicher, dass Sie diesen Entwurf löschen wollen?";
                case "DateSent":
                    return "Gesendet-Datum";
                case "AgentTypeWebUi":
                    return "Portal";
                case "AgentTypeWidget":
                    return "Netz";
                case "AgentTypeExchangeAgent":
                    return "E-Mail";
                case "ExpirationStatusNotExpired":
                    return "Aktiv";
                case "ExpirationStatusExpired":
                    return "Abgelaufen";
                case "ExpirationStatusExpiresSoon":
                    return "Läuft bald ab";
                case "ExpirationStatusPartiallyExpired":
                    return "Teilweise abgelaufen";
                case "SearchForFiles":
                    return "Dateisuche";
            }
            // Anything else goes to LocalizationDe.FromKey.
            return base.FromKey( key );
        }
    }
}
