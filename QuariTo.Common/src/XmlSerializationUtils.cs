/*
 * Fills an existing object's properties from an XML element whose child elements are named after
 * those properties. PopulateObject moves to the element, walks its children through an
 * XmlChunkReader and passes each matched child to SetObjectValue. SetObjectValue picks a
 * conversion from the property's declared type and reads that child's text. PopulateObject ignores
 * SetObjectValue's return value, so unsupported properties are passed over without notice.
 */
using System;
using System.Reflection;
using System.Xml;
using System.Net;

namespace QuariTo.Common
{
    public static class XmlSerializationUtils
    {
        public static void PopulateObject(XmlReader reader, object obj)
        {
            // Each child element is matched to a property by exact element name; unknown elements
            // are stepped over.
            if ( reader.MoveToContent() == XmlNodeType.Element )
            {
                using ( XmlChunkReader cr = new XmlChunkReader( reader ) )
                {
                    while ( cr.MoveToContent() == XmlNodeType.Element )
                    {
                        // GetProperty with only a name matches public properties and is
                        // case-sensitive, so an element named port does not fill a property named
                        // Port.
                        PropertyInfo pi = obj.GetType().GetProperty( cr.Name );
                        if ( pi != null )
                            SetObjectValue( cr, pi, obj );
                        else
                        {
                            // Reading past an unmatched element is required, or the loop would
                            // stay on the same element forever.
                            cr.Skip();
                        }
                    }
			        				
                    // Reached once MoveToContent no longer lands on a child element; this reads
                    // the closing tag of the element entered above.
                    cr.ReadEndElement();			
                }
            }
        }

        /// <summary>
        /// Returns false for unsupported property types, but the element is still consumed so
        /// reading stays in step.
        /// </summary>
        public static bool SetObjectValue(XmlChunkReader cr, PropertyInfo pi, object obj)
        {		
            if (pi.PropertyType.IsEnum)
            {
                // Enum.Parse accepts a member name or its numeric value, such as Red or 1, is
                // case-sensitive and throws on text that matches neither.
                pi.SetValue( obj, Enum.Parse( pi.PropertyType, cr.ReadElementContentAsString() ), null );
            }
            else if ( typeof( bool ).IsAssignableFrom( pi.PropertyType ) ) 
            { 
                // bool.Parse accepts true or false in any letter case, but throws on 1 or 0.
                pi.SetValue( obj, bool.Parse( cr.ReadElementContentAsString() ), null );
            }
            else if ( typeof( string ).IsAssignableFrom( pi.PropertyType ) ) 
            {
                pi.SetValue( obj, cr.ReadElementContentAsString(), null );
            }
            else if ( typeof( Int16 ).IsAssignableFrom( pi.PropertyType ) ) 
            { 
                // The int is narrowed by a cast under the default unchecked context, so 70000
                // becomes 4464.
                pi.SetValue( obj, (Int16)cr.ReadElementContentAsInt(), null ); 
            }
            else if ( typeof( Int32 ).IsAssignableFrom( pi.PropertyType ) ) 
            {
                pi.SetValue( obj, cr.ReadElementContentAsInt(), null ); 
            }
            else if ( typeof( Int64 ).IsAssignableFrom( pi.PropertyType ) ) 
            { 
                pi.SetValue( obj, cr.ReadElementContentAsLong(), null ); 
            }
            else if ( typeof( float ).IsAssignableFrom( pi.PropertyType ) ) 
            { 
                pi.SetValue( obj, cr.ReadElementContentAsFloat(), null ); 
            }
            else if ( typeof( Double ).IsAssignableFrom( pi.PropertyType ) ) 
            { 
                pi.SetValue( obj, cr.ReadElementContentAsDouble(), null ); 
            }
            else if ( typeof( IPAddress ).IsAssignableFrom( pi.PropertyType ) ) 
            { 
                IPAddress ia;
                // An address or TimeSpan that fails to parse leaves the property unchanged rather
                // than throwing.
                if (IPAddress.TryParse( cr.ReadElementContentAsString(), out ia ))
                    pi.SetValue( obj, ia, null ); 
            }
            else if ( typeof( TimeSpan ).IsAssignableFrom( pi.PropertyType ) ) 
            { 
                TimeSpan ts;
                // TimeSpan text uses the d.hh:mm:ss form, so 01:30:00 gives ninety minutes.
                if (TimeSpan.TryParse( cr.ReadElementContentAsString(), out ts ))
                    pi.SetValue( obj, ts, null ); 
            }
            else if ( typeof( Uri ).IsAssignableFrom( pi.PropertyType ) ) 
            { 
                // new Uri throws on text it cannot parse as an absolute URI.
                pi.SetValue( obj, new Uri( cr.ReadElementContentAsString() ), null );
            }
            else
            {
                cr.ReadElementContentAsString();
                
                return false;
            }

            return true;
        }
    }
}
