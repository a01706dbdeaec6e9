/*
 * Builds the text of generated C# source, which is localization interfaces and one class per
 * language, plus JavaScript functions, as strings with CRLF line breaks. FilePrefix opens a
 * namespace that FileSuffix closes, and each InterfacePrefix or ClassPrefix opens a type body that
 * InterfaceSuffix or ClassSuffix closes, so callers must emit them in matching pairs. The members
 * in between come from ResourceRecord: IsMethod picks the method or property shape, and
 * RenderReturnValue supplies each body.
 */
using System.Collections.Generic;
using System.Linq;

namespace PRILEVEX.Localization
{
    internal static class Template
    {
        /// <summary>
        /// Closes the namespace that FilePrefix opened.
        /// </summary>
        public const string FileSuffix = "\r\n}";

        /// <summary>
        /// The emitted System using is needed because rendered return values call Convert.ToString
        /// for plural picks.
        /// </summary>
        public static string FilePrefix(string nameSpace)
        {
            return "\r\nusing System;\r\nusing System.Collections.Generic;\r\nusing System.Linq;\r\n\r\nnamespace " + nameSpace + "\r\n{\r\n";
        }

        internal static string InterfacePrefix(bool hasInheritance, string section)
        {
            // A sectionless interface is the root ILocalization; the section interfaces derive
            // from it.
            return "\t// GENERATED CODE //\r\n\tpublic partial interface I" + (hasInheritance ? section : string.Empty) + "Localization" +
                (hasInheritance ? " : ILocalization" : " : ILocalizationBase") + "\r\n    {\r\n";
        }

        /// <summary>
        /// Parameters are typed object, so record Send with parameters to and from becomes "string
        /// Send(object to, object from);".
        /// </summary>
        internal static string InterfaceField(ResourceRecord record)
        {
            return "\t\t" + (record.IsMethod
                                 ? "string " + record.Name + "(" + string.Join(", ", record.Parameters.Select(par => "object " + par)) + ");\r\n"
                                 : "string " + record.Name + " { get; }\r\n");
        }

        internal static string InterfaceSection(string section)
        {
            // A blank section adds no accessor, which matches the root interface that has no
            // section name.
            if (!string.IsNullOrWhiteSpace(section))
            {
                return "\t\tI" + section + "Localization " + section + " { get; }\r\n";
            }
            return string.Empty;
        }

        internal static string InterfaceSuffix()
        {
            return "\r\n\t}\r\n";
        }

        /// <summary>
        /// For section Mail and lang En with inheritance, this gives "MailLocalizationEn :
        /// LocalizationEn, IMailLocalization".
        /// </summary>
        internal static string ClassPrefix(string section, bool hasInheritance, string lang)
        {
            // Section classes derive from the root class of the same language, so that lookups
            // that fall back to the base still stay in that language.
            return "\t// GENERATED CODE //\r\n\tpublic partial class " + section + "Localization" + lang + " : " +
                (hasInheritance ? "Localization" + lang : "LocalizationBase") + ", I" + section + "Localization\r\n    {\r\n";
        }

        /// <summary>
        /// A method gets a block with the return on its own line, and a property gets a one-line
        /// getter; langIndex picks which translation RenderReturnValue uses.
        /// </summary>
        internal static string ClassField(ResourceRecord record, int langIndex)
        {
            return (record.IsMethod ? "\t\tpublic string " + record.Name + "(" + string.Join(", ", record.Parameters.Select(par => "object " + par)) + ") {\r\n\t\t\t"
                : "\t\tpublic string " + record.Name + " { get { ") + "return " + record.RenderReturnValue(langIndex) + ";" +
                (record.IsMethod ? "\r\n\t\t}" : " } }") + "\r\n";
        }

        internal static string ClassSection(string section, string lang)
        {
            if (!string.IsNullOrWhiteSpace(section))
            {
                // Every read of this property creates a new instance of the section class for the
                // same language.
                return "\t\tpublic I" + section + "Localization " + section + " { get {return new " + section + "Localization" + lang + "(); } }\r\n";
            }
            return string.Empty;
        }

        /// <summary>
        /// Only property records become case labels, after Distinct with ResourceRecordKeyComparer.
        /// An unmatched key goes to base.FromKey in section classes, or to a missing-resource text
        /// in the root class.
        /// </summary>
        public static string ClassSuffix(bool hasInheritance, int langIndex, IEnumerable<ResourceRecord> records)
        {
            // Null or empty keys give null, keys with "{" or "[" go to FromKeyedString, and keys
            // holding a space are returned as they are, treated as ready text rather than as a
            // key.
            return "\t\tpublic override string FromKey(object key) {\r\n" +
                "            if (key == null || (key.GetType() == typeof(string) && string.IsNullOrEmpty((string)key))) {\r\n" +
                "                return null;\r\n" +
                "            }\r\n" +
                "            var fullKey = (key.GetType().IsEnum)\r\n" +
                "                              ? key.GetType().Name + key.ToString()\r\n" +
                "                              : key.ToString();\r\n" +
                "            if (key.ToString().Contains(\"{\") || key.ToString().Contains(\"[\")) {\r\n" +
                "                return FromKeyedString(key.ToString());\r\n" +
                "            }\r\n" +
                "            if (key.ToString().Trim().Contains(' '))\r\n" +
                "            {\r\n" +
                "                return key.ToString();\r\n" +
                "            }\r\n" +
                "            switch (fullKey) {\r\n" +
                records.Where(rec => !rec.IsMethod).Distinct(new ResourceRecordKeyComparer()).Select(rec => "\t\t\t\tcase \"" + rec.Name + "\" : return " + rec.RenderReturnValue(langIndex, false, true) + ";\r\n").Aggregate(string.Empty, (accu, item) => accu + item) +
                "\t\t\t\tdefault : return " + (hasInheritance ? "base.FromKey(key);" : "\"[missing resource: \" + key + \"]\";") +
                "\r\n\t\t\t}\r\n\t\t}\r\n\t}\r\n";
        }

        /// <summary>
        /// Gives one standalone function per record, or an empty string for override records such
        /// as Day_s.
        /// </summary>
        internal static string JsField(ResourceRecord record, int langIndex)
        {
            return record.RenderReturnValue(langIndex, true);
        }
    }
}
