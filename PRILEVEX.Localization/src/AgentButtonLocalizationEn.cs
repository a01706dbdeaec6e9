/*
 * English counterpart of the German agent-button texts: each property returns a fixed English
 * literal, and FromKey returns the same literal for a matching key name, so both places must be
 * edited together. Null or empty keys yield null, keys with braces or brackets go to
 * FromKeyedString, and keys with spaces come back as given.
 */
using System;
using System.Linq;

namespace PRILEVEX.Localization
{
    public class AgentButtonLocalizationEn : LocalizationEn, IAgentButtonLocalization
    {
        public string Connect { get { return "Connect"; } }
        public string Disconnect { get { return "Disconnect"; } }
        public string Reconnect { get { return "Reconnect"; } } 
        public string Register { get { return "Register"; } }
        public string Contact { get { return "Contact"; } }
        public string Unregister { get { return "Unregister"; } }

        public override string FromKey( object key )
        {
            if ( key == null || key.GetType( ) == typeof( string ) && string.IsNullOrEmpty( ( string )key ) )
            {
                return null;
            }

            var typeName = key.GetType( ).IsEnum ? key.GetType( ).Name + key.ToString( ) : key.ToString( );

            if ( key.ToString( ).Contains( "{" ) || key.ToString( ).Contains( "[" ) )
            {
                return FromKeyedString( key.ToString( ) );
            }

            // Trim affects only this test: "Try again " has an inner space and is returned with
            // its trailing space kept, while "Connect " trims to one word and reaches the switch,
            // where its untrimmed text matches no case.
            if ( key.ToString( ).Trim( ).Contains( ' ' ) )
            {
                return key.ToString( );
            }

            switch ( typeName )
            {
                case "Connect":
                    return "Connect";
                case "Disconnect":
                    return "Disconnect";
                case "Reconnect":
                    return "Reconnect";
                case "Register":
                    return "Register";
                case "Contact":
                    return "Contact";
                case "Unregister":
                    return "Unregister";
            }
            return base.FromKey( key );
        }
    }
}
