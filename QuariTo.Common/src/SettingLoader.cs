/*
 * Copies values from an XML settings file onto an object's properties, and rewrites single values
 * in that file. Load reads every setting element and looks for a public property on the given type
 * named by the element's name attribute. It converts the text of the element's first child
 * according to serializeAs and assigns it by reflection. Update loads the same file, changes the
 * first matching setting in place and saves the whole document back.
 */
using System;
using System.IO;
using System.Xml;
using System.Xml.Serialization;
using System.Text;
using System.Collections.Specialized;
using System.Reflection;

namespace QuariTo.Common
{
    public static class SettingLoader
    {
        public static void Load(string fileName, System.Type t, Object c)
        {
            XmlDocument xDoc = new XmlDocument();

            using ( XmlTextReader xr = new XmlTextReader( fileName ) )
            {
                // With no resolver, external DTDs and entities referenced by the file are not
                // fetched while loading.
                xr.XmlResolver = null;
                xDoc.Load( xr );
            }

            foreach ( XmlElement xe in xDoc.GetElementsByTagName( "setting" ) )
            {
                // GetProperty matches names case-sensitively; a setting with no matching public
                // property is skipped without error.
                PropertyInfo pi = t.GetProperty( xe.GetAttribute( "name" ) );

                if ( pi != null )
                {
                    switch ( xe.GetAttribute( "serializeAs" ) )
                    {
                        case "String":
                            // Dispatch is on the CLR type name, so properties of other types stay
                            // unchanged. A value that fails to parse throws and stops loading the
                            // remaining settings.
                            switch ( pi.PropertyType.Name )
                            {
                                case "Boolean":
                                    pi.SetValue( c, bool.Parse( xe.FirstChild.InnerText ), null );
                                    break;

                                case "Int16":
                                    pi.SetValue( c, short.Parse( xe.FirstChild.InnerText ), null );
                                    break;

                                case "Int":
                                case "Int32":
                                    pi.SetValue( c, int.Parse( xe.FirstChild.InnerText ), null );
                                    break;

                                case "String":
                                    pi.SetValue( c, xe.FirstChild.InnerText, null );
                                    break;

                                case "TimeSpan":
                                    pi.SetValue( c, TimeSpan.Parse( xe.FirstChild.InnerText ), null ); 
                                    break;
                            }
                            break;

                        case "Xml":
                            // The Xml form holds a serialized StringCollection as the first
                            // child's markup, so this branch only suits StringCollection
                            // properties.
                            XmlSerializer xs = new XmlSerializer( typeof( StringCollection ) );
                            using ( MemoryStream ms = new MemoryStream( UTF8Encoding.UTF8.GetBytes( xe.FirstChild.InnerXml ) ) )
                            {
                                object v = xs.Deserialize( ms );
                                pi.SetValue( c, v, null );
                            }
                            break;
                    }
                }
            }
        }

        public static bool Update(string fileName, string name, string value)
        {
            XmlDocument xDoc = new XmlDocument();

            using ( XmlTextReader xr = new XmlTextReader( fileName ) )
            {
                xr.XmlResolver = null;
                xDoc.Load( xr );
            }

            foreach ( XmlElement xe in xDoc.GetElementsByTagName( "setting" ) )
            {
                // This name comparison ignores case, unlike the property lookup in Load. Only the
                // first match is changed, and the file is saved only when a match is found.
                if ( String.Compare( xe.GetAttribute( "name" ), name, true ) == 0 )
                {
                    xe.FirstChild.InnerText = value;
                    xDoc.Save( fileName );
                    return true;
                }
            }


            return false;
        }
    }
}
