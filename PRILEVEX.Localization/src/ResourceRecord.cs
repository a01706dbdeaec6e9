/*
 * Turns one row of a resource table into one or more records. Each record holds an entry's name,
 * its sections, its parameters, an optional enum prefix and one text per language.
 * RenderReturnValue then turns a record's text for one language into C# or JavaScript source. A
 * key ending in (s) expands into singular, plural and chooser records. A key with parentheses gets
 * parameters, and a dotted key gets its enum name split off.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace PRILEVEX.Localization
{
    internal class ResourceRecord
    {
        public string Name { get; private set; }
        /// <summary>
        /// A single parameter makes a method; a key like Foo() leaves Parameters empty, so it stays
        /// a property.
        /// </summary>
        public bool IsMethod
        {
            get
            {
                return Parameters.Count > 0;
            }
        }
        public bool IsEnum
        {
            get
            {
                return EnumName != null;
            }
        }
        public string EnumName { get; private set; }
        public bool HasReturnOverride
        {
            get
            {
                return ReturnOverride != null;
            }
        }
        public string ReturnOverride { get; private set; }
        /// <summary>
        /// Indexed by language position. Chooser records from CreatePluralRecords leave it null,
        /// which is safe only because RenderReturnValue returns their override before reading it.
        /// </summary>
        public string[] TextInLanguage { get; set; }
        public List<string> Sections = new List<string>();
        public List<string> Parameters = new List<string>();
        
        private ResourceRecord()
        {
        }

        /// <summary>
        /// Cell 0 is a comma-separated section list, cell 1 the key, and cells from index 3 on the
        /// translations; cell 2 is skipped. Translations lose only their outer quotes, not
        /// surrounding spaces.
        /// </summary>
        public static List<ResourceRecord> CreateFromRecord(IList<string> record)
        {
            var sections = record[0].Trim(new[] {'"'}).Split(",".ToCharArray()).Select(item => item.Trim()).ToList();
            var name = record[1].Trim(new[] {'"'}).Trim();
            var translations = record.Skip(3).Select(item => item.Trim(new[] {'"'})).ToArray();
            return CreateFromRecord(sections, name, translations);
        }

        /// <summary>
        /// Plural keys must be checked first, or ExtractParameters would read "(s)" as a parameter
        /// named s.
        /// </summary>
        private static List<ResourceRecord> CreateFromRecord(List<string> sections, string field, string[] translations)
        {
            if (HasPlural(field))
            {
                return CreatePluralRecords(sections, field, translations);
            }
            var parameters = ExtractParameters(ref field);
            // Runs after ExtractParameters, so only the part before "(" is searched for a dot.
            var enumName = ExtractIsEnum(ref field);
            var value = new ResourceRecord
            {
                EnumName = enumName,
                Name = field,
                Parameters = parameters,
                Sections = sections,
                TextInLanguage = translations
            };
            return new List<ResourceRecord> { value };
        }

        /// <summary>
        /// Splits at the first "(" and then drops commas, spaces and ")". Example:
        /// "UsedLicenses(used, total)" gives the field UsedLicenses and the parameters [used,
        /// total].
        /// </summary>
        private static List<string> ExtractParameters(ref string field)
        {
            var parameters = new List<string>();
            if (field.Contains("("))
            {
                var split = field.Split("(".ToCharArray(), 2);
                field = split[0];
                parameters = split[1].Split(", )".ToCharArray(), StringSplitOptions.RemoveEmptyEntries).ToList();
            }
            return parameters;
        }

        /// <summary>
        /// Only the first two dot-separated parts are kept: "AgentType.WebUi" becomes
        /// AgentTypeWebUi, with the EnumName AgentType.
        /// </summary>
        private static string ExtractIsEnum(ref string field)
        {
            string enumName = null;
            if (field.Contains("."))
            {
                var split = field.Split(".".ToCharArray());
                enumName = split[0];
                field = split[0] + split[1];
            }
            return enumName;
        }

        private static bool HasPlural(string field)
        {
            return field.EndsWith("(s)");
        }

        /// <summary>
        /// Each translation has the form singular|plural. Example: "Day(s)" with "day|days" gives
        /// Day="day", Days="days" and Day_s(howMany). Text without "|" goes wholly to the singular,
        /// with an empty plural.
        /// </summary>
        private static List<ResourceRecord> CreatePluralRecords(List<string> sections, string field, string[] translations)
        {
            field = field.Split("(".ToCharArray(), 2)[0];
            var singular = CreateFromRecord(sections, field,
                translations.Select(text => text.Split("|".ToCharArray())[0]).ToArray());
            var plural = CreateFromRecord(sections, field + "s",
                translations.Select(text => (text.Contains("|") ? text : "|").Split("|".ToCharArray())[1]).ToArray());
            // Union compares by reference here, so both records are kept.
            var records = singular.Union(plural).ToList();
            // The chooser has no texts; howMany 0 or 2 gives the plural, and only "1" gives the
            // singular.
            records.Add(new ResourceRecord
            {
                Name = field + "_s",
                Sections = sections,
                Parameters = new List<string> { "howMany" },
                ReturnOverride = "(Convert.ToString(howMany) == \"1\" ? " + field + " : " + field + "s)"
            });
            return records;
        }

        /// <summary>
        /// Builds one language's expression: a verbatim @"..." literal for C#, or for JavaScript an
        /// escaped literal wrapped in a named function. Override records render their override in
        /// C# and an empty string in JavaScript.
        /// </summary>
        internal string RenderReturnValue(int langIndex, bool isJs = false, bool isFromKey = false)
        {
            if (HasReturnOverride)
            {
                if (isJs) return String.Empty;
                return ReturnOverride;
            }

            var returnValue = isJs
                                  ? "\"" + TextInLanguage[langIndex].Replace("\r\n", "\\r\\n") + "\""
                                  : "@\"" + TextInLanguage[langIndex] + "\"";

            // Each pass rewrites the first placeholder, and Replace removes all of its copies. {x}
            // becomes a concatenation of x, or FromKey("x") when isFromKey is set; {Day+n} chooses
            // between Day and Days on n. Example: @"Used {used} of {total}" becomes @"Used " +
            // used + " of " + total.
            while (returnValue.Contains("{"))
            {
                var opening = returnValue.IndexOf("{");
                var closing = returnValue.IndexOf("}");
                var inner = returnValue.Substring(opening + 1, closing - opening - 1);
                var rightSide = string.Empty;
                if (inner.Contains("+"))
                {
                    var split = inner.Split("+".ToCharArray(), 2);
                    rightSide = isJs
                                    ? string.Format("\" + ({1} == \"1\" ? {0}() : {0}s()) + \"", split[0], split[1])
                                    : string.Format("\" + (Convert.ToString({1}) == \"1\" ? {0} : {0}s) + \"", split[0], split[1]);
                }
                else
                {
                    rightSide = isFromKey ? "\" + FromKey(\"" + inner + "\") + \"" : "\" + " + inner + " + \"";
                }

                returnValue = returnValue.Replace("{" + inner + "}", rightSide);
            }
            returnValue = returnValue.Replace("\"\" + ", string.Empty).Replace(" + \"\"", string.Empty);

            // Here "1" becomes the number 1, so the plural test compares the count with 1.
            if (isJs)
            {
                var parameters = IsMethod ? string.Join(", ", Parameters) : string.Empty;
                returnValue = "function " + Name + "(" + parameters + "){return " +
                              returnValue.Replace("\\\"", "\"").Replace("\"1\"", "1") + ";}\r\n";
            }
            return returnValue;
        }
    }
}
