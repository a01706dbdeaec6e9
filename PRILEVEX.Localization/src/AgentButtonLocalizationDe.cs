/*
 * Supplies German texts for the agent connection and registration buttons, both as typed
 * properties and through FromKey, which maps a key object to the same text. FromKey returns null
 * for null and empty keys, hands keys with braces or brackets to FromKeyedString, and returns keys
 * with inner spaces unchanged. Other keys are matched by name, and anything left over goes to the
 * LocalizationDe base.
 */
using System;
using System.Linq;

namespace PRILEVEX.Localization
{
    public class AgentButtonLocalizationDe : LocalizationDe, IAgentButtonLocalization
    {
        public string Connect { get { return "Verbinden"; } }
        public string Disconnect { get { return "Trennen"; } }
        public string Reconnect { get { return "Neu verbinden"; } } 
        public string Register { get { return "Registrieren"; } }
        public string Contact { get { return "Kontakt"; } }
        public string Unregister { get { return "Austragen"; } }

        public override string FromKey( object key )
        {
            if ( key == null || key.GetType( ) == typeof( string ) && string.IsNullOrEmpty( ( string )key ) )
            {
                return null;
            }

            // For an enum key, the lookup name is the type name followed by the member name, so a
            // member Connect of an enum named Button becomes ButtonConnect and matches no case
            // here.
            var typeName = key.GetType( ).IsEnum ? key.GetType( ).Name + key.ToString( ) : key.ToString( );

            if ( key.ToString( ).Contains( "{" ) || key.ToString( ).Contains( "[" ) )
            {
                return FromKeyedString( key.ToString( ) );
            }

            if ( key.ToString( ).Trim( ).Contains( ' ' ) )
            {
                return key.ToString( );
            }

            switch ( typeName )
            {
                case "Connect":
                    return "Verbinden";
                case "Disconnect":
                    return "Trennen";
                case "Reconnect":
                    return "Neu verbinden";
                case "Register":
                    return "Registrieren";
                case "Contact":
                    return "Kontakt";
                case "Unregister":
                    return "Austragen";
            }
            return base.FromKey( key );
        }
    }
}
