/*
 * Provides German labels for general action buttons, through fixed properties and through FromKey,
 * which resolves a key object to the same label. The properties and the switch hold the same
 * literals in parallel, so a label added or changed in one place must be mirrored in the other, or
 * the property and the key lookup will disagree. Keys that no case matches go to
 * LocalizationDe.FromKey.
 */
using System;
using System.Linq;

namespace PRILEVEX.Localization
{
    public class ButtonLocalizationDe : LocalizationDe, IButtonLocalization
    {
        public string Send { get { return "Senden"; } }
        public string Cancel { get { return "Abbrechen"; } }
        public string Finish { get { return "Beenden"; } }
        public string Next { get { return "Weiter"; } }
        /// <summary>
        /// Delete and Purge both return Löschen, so the displayed text alone does not tell the two
        /// actions apart.
        /// </summary>
        public string Delete { get { return "Löschen"; } }
        public string Enable { get { return "Aktivieren"; } }
        public string Disable { get { return "Deaktivieren"; } }
        /// <summary>
        /// This label contains spaces, so if it were passed back into FromKey as a key, the space
        /// check would return it unchanged instead of matching it.
        /// </summary>
        public string ResendActivation { get { return "Aktivierungs E-Mail erneut senden"; } }
        public string Create { get { return "Erstellen"; } }
        public string Invite { get { return "Einladen"; } }
        public string ResendInvitation { get { return "Einladung erneut versenden"; } }
        public string License { get { return "Lizenz"; } }
        public string Unlicense { get { return "Lizenz aufheben"; } }
        public string Add { get { return "Hinzufügen"; } }
        public string Remove { get { return "Entfernen"; } }
        public string Login { get { return "Login"; } }
        public string Expiration { get { return "Ablauf"; } }
        public string Edit { get { return "Bearbeiten"; } }
        public string NextStep { get { return "Nächster Schritt"; } }
        public string PreviousStep { get { return "Vorheriger Schritt"; } }
        public string Save { get { return "Speichern"; } }
        public string Update { get { return "Aktualisieren"; } }
        public string Preview { get { return "Vorschau"; } }
        public string ResetToDefault { get { return "Auf Standard zurücksetzen"; } }
        public string ClosePreview { get { return "Vorschau schließen"; } }
        public string Submit { get { return "übertragen"; } }
        public string EnterPortal { get { return "Zugang zum Portal"; } }
        public string Restore { get { return "Wiederherstellen"; } }
        public string Purge { get { return "Löschen"; } }
        public string Apply { get { return "Zustimmen"; } }
        public string Discard { get { return "Verwerfen"; } }

        public override string FromKey( object key )
        {
            // A null key or an empty string yields null. A whitespace-only string such as " " is
            // not empty, so it passes this test, trims to nothing in the space check, and reaches
            // the switch, where it matches no case and goes to the base.
            if ( key == null || key.GetType( ) == typeof( string ) && string.IsNullOrEmpty( ( string )key ) )
            {
                return null;
            }

            // Enum keys get their type name prepended: a member Save of an enum named Button
            // becomes ButtonSave, which no case below matches. String keys and other objects use
            // their ToString text unchanged.
            var typeName = key.GetType( ).IsEnum ? key.GetType( ).Name + key.ToString( ) : key.ToString( );

            // Braces and brackets are checked before the space test, so a key like "Hello {0}"
            // goes to FromKeyedString even though it contains a space.
            if ( key.ToString( ).Contains( "{" ) || key.ToString( ).Contains( "[" ) )
            {
                return FromKeyedString( key.ToString( ) );
            }

            if ( key.ToString( ).Trim( ).Contains( ' ' ) )
            {
                return key.ToString( );
            }

            // Matching is exact and case-sensitive, so "save" or "SAVE" falls through to the base
            // class.
            switch ( typeName )
            {
                case "Send":
                    return "Senden";
                case "Cancel":
                    return "Abbrechen";
                case "Finish":
                    return "Beenden";
                case "Next":
                    return "Weiter";
                case "Delete":
                    return "Löschen";
                case "Enable":
                    return "Aktivieren";
                case "Disable":
                    return "Deaktivieren";
                case "ResendActivation":
                    return "Aktivierungs E-Mail erneut senden";
                case "Create":
                    return "Erstellen";
                case "Invite":
                    return "Einladen";
                case "ResendInvitation":
                    return "Einladung erneut versenden";
                case "License":
                    return "Lizenz";
                case "Unlicense":
                    return "Lizenz aufheben";
                case "Add":
                    return "Hinzufügen";
                case "Remove":
                    return "Entfernen";
                case "Login":
                    return "Login";
                case "Expiration":
                    return "Ablauf";
                case "Edit":
                    return "Bearbeiten";
                case "NextStep":
                    return "Nächster Schritt";
                case "PreviousStep":
                    return "Vorheriger Schritt";
                case "Save":
                    return "Speichern";
                case "Update":
                    return "Aktualisieren";
                case "Preview":
                    return "Vorschau";
                case "ResetToDefault":
                    return "Auf Standard zurücksetzen";
                case "ClosePreview":
                    return "Vorschau schließen";
                case "Submit":
                    return "übertragen";
                case "EnterPortal":
                    return "Zugang zum Portal";
                case "Restore":
                    return "Wiederherstellen";
                case "Purge":
                    return "Löschen";
                case "Apply":
                    return "Zustimmen";
                case "Discard":
                    return "Verwerfen";
            }
            // Any key not matched here, including enum-derived names, is resolved by
            // LocalizationDe.
            return base.FromKey( key );
        }
    }
}
