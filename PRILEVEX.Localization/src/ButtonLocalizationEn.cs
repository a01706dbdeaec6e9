/*
 * Provides English labels for general action buttons, as properties and through FromKey, which
 * turns a key object into the matching label. Most labels equal their key name, while multi-word
 * keys such as NextStep map to spaced text. Null or empty keys return null, and keys that no case
 * covers are passed to the LocalizationEn base.
 */
using System;
using System.Linq;

namespace PRILEVEX.Localization
{
    public class ButtonLocalizationEn : LocalizationEn, IButtonLocalization
    {
        public string Send { get { return "Send"; } }
        public string Cancel { get { return "Cancel"; } }
        public string Finish { get { return "Finish"; } }
        public string Next { get { return "Next"; } }
        public string Delete { get { return "Delete"; } }
        public string Enable { get { return "Enable"; } }
        public string Disable { get { return "Disable"; } }
        /// <summary>
        /// Multi-word labels like this one contain a space, so if one were fed back into FromKey as
        /// a key, it would come back unchanged instead of being looked up.
        /// </summary>
        public string ResendActivation { get { return "Resend Activation"; } }
        public string Create { get { return "Create"; } }
        public string Invite { get { return "Invite"; } }
        public string ResendInvitation { get { return "Resend Invitation"; } }
        public string License { get { return "License"; } }
        public string Unlicense { get { return "Unlicense"; } }
        public string Add { get { return "Add"; } }
        public string Remove { get { return "Remove"; } }
        public string Login { get { return "Login"; } }
        public string Expiration { get { return "Expiration"; } }
        public string Edit { get { return "Edit"; } }
        public string NextStep { get { return "Next step"; } }
        public string PreviousStep { get { return "Previous step"; } }
        public string Save { get { return "Save"; } }
        public string Update { get { return "Update"; } }
        public string Preview { get { return "Preview"; } }
        public string ResetToDefault { get { return "Reset to default"; } }
        public string ClosePreview { get { return "Close Preview"; } }
        public string Submit { get { return "Submit"; } }
        public string EnterPortal { get { return "Enter portal"; } }
        public string Restore { get { return "Restore"; } }
        public string Purge { get { return "Purge"; } }
        public string Apply { get { return "Apply"; } }
        public string Discard { get { return "Discard"; } }

        public override string FromKey( object key )
        {
            // Because && binds tighter than ||, the test reads as: the key is null, or the key is
            // a string that is empty. A non-string key is never rejected here.
            if ( key == null || key.GetType( ) == typeof( string ) && string.IsNullOrEmpty( ( string )key ) )
            {
                return null;
            }

            // For an enum value that is not a defined member, ToString gives the number, so value
            // 7 of an enum named Button becomes Button7. A [Flags] combination renders as "Send,
            // Cancel", which the space test below returns verbatim.
            var typeName = key.GetType( ).IsEnum ? key.GetType( ).Name + key.ToString( ) : key.ToString( );

            // ToString is called afresh for each test, and for an enum key these checks see only
            // the member name, without the type-name prefix.
            if ( key.ToString( ).Contains( "{" ) || key.ToString( ).Contains( "[" ) )
            {
                return FromKeyedString( key.ToString( ) );
            }

            // Text with an inner space is treated as already readable and is returned exactly as
            // passed, without trimming.
            if ( key.ToString( ).Trim( ).Contains( ' ' ) )
            {
                return key.ToString( );
            }

            // Case names must equal the property names exactly for the key lookup to line up with
            // the properties.
            switch ( typeName )
            {
                case "Send":
                    return "Send";
                case "Cancel":
                    return "Cancel";
                case "Finish":
                    return "Finish";
                case "Next":
                    return "Next";
                case "Delete":
                    return "Delete";
                case "Enable":
                    return "Enable";
                case "Disable":
                    return "Disable";
                case "ResendActivation":
                    return "Resend Activation";
                case "Create":
                    return "Create";
                case "Invite":
                    return "Invite";
                case "ResendInvitation":
                    return "Resend Invitation";
                case "License":
                    return "License";
                case "Unlicense":
                    return "Unlicense";
                case "Add":
                    return "Add";
                case "Remove":
                    return "Remove";
                case "Login":
                    return "Login";
                case "Expiration":
                    return "Expiration";
                case "Edit":
                    return "Edit";
                case "NextStep":
                    return "Next step";
                case "PreviousStep":
                    return "Previous step";
                case "Save":
                    return "Save";
                case "Update":
                    return "Update";
                case "Preview":
                    return "Preview";
                case "ResetToDefault":
                    return "Reset to default";
                case "ClosePreview":
                    return "Close Preview";
                case "Submit":
                    return "Submit";
                case "EnterPortal":
                    return "Enter portal";
                case "Restore":
                    return "Restore";
                case "Purge":
                    return "Purge";
                case "Apply":
                    return "Apply";
                case "Discard":
                    return "Discard";
            }
            // Unmatched keys, including prefixed enum names not listed here, are resolved by
            // LocalizationEn.FromKey.
            return base.FromKey( key );
        }
    }
}
