/*
 * Builds a text dump of an object's public properties through reflection, with one "Name:value"
 * line each between a header naming the type and a closing "---" line. Values that implement
 * IDebugInformation dump themselves, so nested objects expand recursively, and other values use
 * ToString.
 */
using System;
using System.Text;
using System.Reflection;
using System.Collections.Generic;

namespace QuariTo.Common
{
    public interface IDebugInformation
    {
        string DumpObjectProperties();
    }

    public static class DebugInformation
    {
        public static string DumpObjectProperties(object o, Type t)
        {
            return DumpObjectProperties(o, t, new List<string>());
        }
        /// <summary>
        /// Properties come from t, not o.GetType(), so passing a base type limits the dump to that
        /// type. A getter that throws gives [UNKNOWN VALUE] for that line only, and the finally
        /// block appends the closing line even after an outer failure.
        /// </summary>
        public static string DumpObjectProperties(object o, Type t, List<string> excludeProperties)
        {
            StringBuilder sb = new StringBuilder();
            try
            {
                sb.AppendFormat("\r\n--- OBJECT '{0}'\r\n", t.Name);

                PropertyInfo pi;
                object v;

                foreach(PropertyInfo p in t.GetProperties())
                {
                    pi = p as PropertyInfo;
                    try
                    {
                        if(!excludeProperties.Contains(pi.Name))
                        {
                            v = pi.GetValue(o, null);
                            sb.AppendFormat("{0}:{1}\r\n", pi.Name, GetObjectValue(v));
                        }
                    }
                    catch
                    { sb.AppendFormat("{0}:[UNKNOWN VALUE]\r\n", pi.Name); }
                }
            }
            catch(Exception ex)
            {
                sb.AppendFormat("Failed to collect debug information:{0}\r\n", ex);
            }
            finally
            { sb.AppendLine("---"); }
            return sb.ToString();
        }
        private static string GetObjectValue(object v)
        {
            string ret = null;
            try
            {
                if(v == null)
                    ret = "[NULL]";
                else if(v is IDebugInformation)
                    ret = (v as IDebugInformation).DumpObjectProperties();
                else
                    ret = v.ToString();
            }
            catch
            { ret = "[UNKNOWN VALUE]"; }
            return ret;
        }
    }
}
