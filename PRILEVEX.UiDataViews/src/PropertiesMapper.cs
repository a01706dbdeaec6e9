/*
 * Copies public property values from one object onto another by name, as an extension method on
 * any object.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;



    internal static class PropertiesMapper
    {
        /// <summary>
        /// Walks every public property of the source and skips names listed in excludedProperties.
        /// It writes each remaining value onto the target's property of the same name, if that
        /// exists and has a setter; a same-named property of an incompatible type makes SetValue
        /// throw.
        /// </summary>
        public static void CopyPropertiesFrom(this object to, object from, List<string> excludedProperties = null)
        {
            var toPropertyType =to.GetType();
            var fromPropertyType = from.GetType();
            PropertyInfo[] fromPropertyInfos = fromPropertyType.GetProperties();
            foreach (PropertyInfo fromPropertyInfo in fromPropertyInfos)
            {
                if (excludedProperties == null || !excludedProperties.Contains(fromPropertyInfo.Name))
                {
                    PropertyInfo toPropertyInfo = toPropertyType == fromPropertyType ? fromPropertyInfo : toPropertyType.GetProperty(fromPropertyInfo.Name);
                    if (toPropertyInfo != null)
                    {
                        if (toPropertyInfo.CanWrite)
                        {
                            var openPropertyValue = fromPropertyInfo.GetValue(from, null);
                            toPropertyInfo.SetValue(to, openPropertyValue, null);
                        }
                    }
                }
            }
        }   
    }
