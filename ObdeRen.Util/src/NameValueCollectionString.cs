/*
 * Stores string key/value pairs sorted by key and converts them to and from one text of name=value
 * entries, each ended by ';'. ToString writes that text, doubling any ';' inside a value. Decode
 * reads it back through GetPairs, which treats a doubled ';' as a literal one and a single ';' as
 * an entry end. Setters keep each value's ToString text; typed getters parse on read and fall back
 * to null, 0, false or DateTime.MinValue. The generic subclass accepts a struct key, such as an
 * enum, directly.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Text;

namespace ObdeRen.Util {
    public class NameValueCollectionString {
        /// <summary>
        /// SortedList keeps keys in sorted order, which fixes the order ToString writes them in.
        /// </summary>
        private IDictionary<string, string> collection = new SortedList<string, string>();

        public NameValueCollectionString() { }

        /// <summary>
        /// Takes alternating keys and values, e.g. ("a", 1, "b", "x") stores a=1 and b=x. Keys must
        /// be strings or the cast throws, and null values are skipped. Values of any type other
        /// than int or string throw NotImplementedException. With an odd count the Assert fires in
        /// debug builds; otherwise reading the missing last value throws IndexOutOfRangeException.
        /// </summary>
        public NameValueCollectionString(params object[] keyValueParams) {
            Debug.Assert(keyValueParams.Length % 2 == 0, "Invalid number of parameters; even number expected");

            for(int i = 0; i < keyValueParams.Length; i += 2) {
                if(keyValueParams[i + 1] == null) {
                    // ignore
                }
                else if(keyValueParams[i + 1].GetType() == typeof (int)) {
                    Set((string)keyValueParams[i], (int)keyValueParams[i + 1]);
                }
                else if(keyValueParams[i + 1].GetType() == typeof (string)) {
                    Set((string)keyValueParams[i], (string)keyValueParams[i + 1]);
                }
                else {
                    throw new NotImplementedException();
                }
            }
        }

        public NameValueCollectionString(string combinedString) {
            Decode(combinedString);
        }

        public void LoadFromString(string combinedString) {
            Decode(combinedString);
        }

        private void Decode(string combinedString) {
            // Loading replaces all existing pairs; null or empty input leaves the collection
            // empty.
            collection.Clear();

            if(String.IsNullOrEmpty(combinedString)) {
                return;
            }

            var combinedStringHelper = combinedString;
            // GetPairs yields an entry only when it meets a separator, so a trailing ';' is added
            // to flush the last entry.
            if(!combinedStringHelper.EndsWith(";")) combinedStringHelper += ";";

            // NOTE: there is a bug in split with char for empty entries and char escaping with a dupliacaton
            // and as well ; can be part of value
            GetPairs(combinedStringHelper).ForEach(pair => {
                // Splits at most once, on the first '=', so "a=b=c" gives key a and value b=c;
                // entries with no '=' or nothing on one side give one component and are dropped.
                var components = pair.Split("=".ToCharArray(), 2, StringSplitOptions.RemoveEmptyEntries);
                if(components.Length == 2) Set(components[0], components[1]);
            });
        }

        /// <summary>
        /// Yields each entry without its terminator. Trace "k=a;;b;": the ';;' counts 2, so one ';'
        /// is appended and the second skipped. Then 'b' is appended, and the final ';' counts 1 and
        /// yields "k=a;b". Text after the last ';' is never yielded.
        /// </summary>
        public IEnumerable<string> GetPairs(string combinedString) {
            StringBuilder currentName = new StringBuilder();
            for(int currentIndex = 0; currentIndex < combinedString.Length; currentIndex += 1) {
                var sepCount = NrOfSeparators(currentIndex, combinedString);

                if(sepCount == 0) currentName.Append(combinedString[currentIndex]);

                if(sepCount == 1) {
                    yield return currentName.ToString();
                    currentName = new StringBuilder();
                }

                if(sepCount > 1) {
                    currentName.Append(combinedString[currentIndex]);
                    currentIndex += 1;
                }
            }
        }

        /// <summary>
        /// Counts consecutive ';' from currentIndex by recursing one character at a time; for
        /// ";;;x" from index 0 it returns 3, and an index outside the string returns the count so
        /// far.
        /// </summary>
        private static int NrOfSeparators(int currentIndex, string combinedString, int count = 0) {
	        if(currentIndex < 0 || currentIndex >= combinedString.Length) return count;
	        if(combinedString.Substring(currentIndex).StartsWith(";")) return NrOfSeparators(currentIndex += 1, combinedString, count += 1);
	        return count;
	    }

        public void Set(Enum name, object value) {
            Set(name.ToString(), value);
        }

        /// <summary>
        /// Replaces any earlier value for the name; a null value only removes it, so GetString then
        /// returns null.
        /// </summary>
        public void Set(string name, object value) {
            collection.Remove(name);
            if(value != null) {
                collection.Add(name, value.ToString());
            }
        }

        public override string ToString() {
            StringBuilder sb = new StringBuilder();
            IEnumerator<string> enumerator = collection.Keys.GetEnumerator();
            while(enumerator.MoveNext()) {
                sb.Append(enumerator.Current);
                sb.Append('=');
                // Only values are escaped; a ';' in a key is written unchanged.
                sb.Append(collection[enumerator.Current].Replace(";", ";;"));
                sb.Append(';');
            }
            return sb.ToString();
        }

        public string GetString(Enum key) {
            return GetString(key.ToString());
        }

        public string GetString(string key) {
            if(collection.ContainsKey(key)) {
                return collection[key];
            }
            else {
                return null;
            }
        }

        public virtual int GetInt(Enum key) {
            return GetInt(key.ToString());
        }

        public virtual bool GetBool(Enum key) {
            return GetBool(key.ToString());
        }

        /// <summary>
        /// Returns 0 both for a missing key and for a value that does not parse as Int32, so the
        /// result cannot tell them apart.
        /// </summary>
        public int GetInt(string key) {
            if(collection.ContainsKey(key)) {
                string value = collection[key];
                int intValue;
                if(!String.IsNullOrEmpty(value) && Int32.TryParse(value, out intValue)) {
                    return intValue;
                }
            }

            return 0;
        }

        /// <summary>
        /// A missing key reads as "false"; a stored value that is not boolean text makes
        /// Boolean.Parse throw FormatException.
        /// </summary>
        public bool GetBool(string key) {
            return Boolean.Parse(GetString(key) ?? "false");
        }

        public virtual DateTime GetDate(Enum key) {
            return GetDate(key.ToString());
        }

        /// <summary>
        /// Parses by DateTime.TryParse's current-culture rules; missing or unparseable values give
        /// DateTime.MinValue.
        /// </summary>
        public DateTime GetDate(string key) {
            if(collection.ContainsKey(key)) {
                string value = collection[key];
                DateTime dateValue;
                if(!String.IsNullOrEmpty(value) && DateTime.TryParse(value, out dateValue)) {
                    return dateValue;
                }
            }

            return DateTime.MinValue;
        }
    }

    /// <summary>
    /// Overloads taking the struct key convert it with ToString, so an enum member maps to its
    /// name; GetInt has no such overload here.
    /// </summary>
    public class NameValueCollectionString<T>: NameValueCollectionString where T : struct {
        public bool GetBool(T key) {
            return base.GetBool(key.ToString());
        }

        public string GetString(T key) {
            return base.GetString(key.ToString());
        }

        public DateTime GetDate(T key) {
            return base.GetDate(key.ToString());
        }

        public void Set(T key, object value) {
            base.Set(key.ToString(), value);
        }
    }
}
