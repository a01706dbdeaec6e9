/*
 * Turns any object into a multi-line text dump by reflection, for use inside log entries. The
 * internal entry point wraps the result in double quotes and starts the private recursive overload
 * at depth 0. That overload prints the type and value, then every instance property and field,
 * public and non-public, and descends into member values, and into each element of enumerable
 * members, while the current depth is below the requested depth. Errors during the walk are logged
 * through Context and the partial text is still returned.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Text;

namespace ObdeRen.LoggingAndExceptions
{

    public static class DebugExtensions
    {
        /// <summary>
        /// A recursiveDepth of 0 lists only the object's own members; Context.ObjectDump passes 1
        /// by default, so members are also expanded one level.
        /// </summary>
        internal static string DebugDump(this object @object, int recursiveDepth = 0)
        {
            return "\"" + DebugDump(@object, recursiveDepth, 0) + "\"";
        }

        private static string DebugDump(this object @object, int recursiveDepth, int currentDepth)
        {
            var sb = new StringBuilder();
            var indent = "";
            // Six spaces of indent per nesting level, for example twelve at depth 2.
            for (var i = 0; i < currentDepth; i++) indent += "      ";
            try
            {
                if (@object == null)
                {
                    sb.AppendLine(indent + "<null>");
                    return sb.ToString();
                }
                if (@object is string)
                {
                    // Strings return early without indent or trailing newline, for example
                    // "<string> abc (len=3)", so their characters are not enumerated as a
                    // collection.
                    return "<string> " + @object + " (len=" + ((string) @object).Length + ")";
                }
                var typeString = @object.GetType().FullName;
                // Objects from these namespaces print only their type name and are not walked by
                // reflection; sb is still empty at this point, so nothing follows the name.
                if (typeString.StartsWith("Microsoft.VisualStudio.")
                    ||
                    typeString.StartsWith("System.Reflection.")
                    ||
                    typeString.StartsWith("System.Diagnostics.")
                    )
                {
                    return "<" + typeString + "> " + sb;
                }

                sb.AppendLine("<" + typeString + "> " + @object);

                var type = @object.GetType();
                var properties = type.GetProperties(BindingFlags.FlattenHierarchy | BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic).ToList();
                var fields = type.GetFields(BindingFlags.FlattenHierarchy | BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic).ToList();

                properties.ForEach( item =>
                    {
                        // Unreadable properties and indexers are skipped, since neither can be
                        // read without arguments.
                        if (!item.CanRead || item.GetIndexParameters().Length > 0)
                        {
                            return;
                        }
                        object value = null;
                        try
                        {
                            value = item.GetValue(@object, null);
                        }
                        catch (TargetInvocationException)
                        {
                            // A getter that throws arrives wrapped in TargetInvocationException;
                            // the property gets a marker line and the walk moves on to the next
                            // member.
                            sb.AppendLine(indent + "<TargetInvocationException>");
                            return;
                        }
                        sb.AppendLine(indent + "Property Name: " + item.Name + ", Value: " + item.GetValue(@object, null));
                        // Example with recursiveDepth 1: members of the top object (currentDepth
                        // 0) are expanded once, and the members found there (currentDepth 1) are
                        // listed without expanding further.
                        if (recursiveDepth > currentDepth)
                        {
                            // Strings implement IEnumerable but are dumped as single values rather
                            // than character by character.
                            if (!(value is Array) && !(value is IEnumerable) || value is string)
                            {
                                sb.AppendLine(DebugDump(value, recursiveDepth, currentDepth + 1));
                            }
                            else
                            {
                                Object[] enumerable;
                                if (value is IEnumerable)
                                {
                                    // The enumerable is copied into a list first, so each element
                                    // is then dumped at the next depth.
                                    var enumeratorValValues = new List<Object>();
                                    var enumerator = ((IEnumerable)value).GetEnumerator();
                                    while (enumerator.MoveNext()) enumeratorValValues.Add(enumerator.Current);
                                    enumerable = enumeratorValValues.ToArray();
                                }
                                else
                                {
                                    enumerable = (object[])value;
                                }
                                enumerable.ToList().ForEach(it => sb.AppendLine(DebugDump(it, recursiveDepth, currentDepth + 1)));
                            }
                        }

                    }
                    );



                fields.ForEach(item =>
                        {

                            // Unlike properties, field reads have no inner catch, so a failure
                            // here ends the whole dump through the outer catch.
                            object value = item.GetValue(@object);
                            sb.AppendLine(indent + "Field Name: " + item.Name + ", Value: " + item.GetValue(@object));
                            if (recursiveDepth > currentDepth)
                            {
                                if (!(value is Array) && !(value is IEnumerable) || value is string)
                                {
                                    sb.AppendLine(DebugDump(value, recursiveDepth, currentDepth + 1));
                                }
                                else
                                {
                                    Object[] enumerable;
                                    if (value is IEnumerable)
                                    {
                                        var enumeratorValValues = new List<Object>();
                                        var enumerator = ((IEnumerable)value).GetEnumerator();
                                        while (enumerator.MoveNext()) enumeratorValValues.Add(enumerator.Current);
                                        enumerable = enumeratorValValues.ToArray();
                                    }
                                    else
                                    {
                                        enumerable = (object[])value;
                                    }
                                    enumerable.ToList().ForEach(it => sb.AppendLine(DebugDump(it, recursiveDepth, currentDepth + 1)));
                                }
                            }
                        }
                    );




            }
            catch (Exception exception)
            {
                // The dump keeps what was written so far plus this line; ToException(true) is used
                // only to force the log entry, and the exception it returns is not thrown.
                sb.AppendLine(indent + "Dump exception");
                Context.GenericContext("Object dump exception", exception).ToException(true);
            }

            return sb.ToString();
        }
    }
}
