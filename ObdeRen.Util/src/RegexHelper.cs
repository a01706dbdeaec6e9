/*
 * Static helpers that compile the given pattern anew on each call with Multiline and IgnoreCase,
 * so ^ and $ match at line breaks and letters match regardless of case. They report whether a
 * match exists, return the first match or its first group, return all match texts, or replace the
 * first or every match.
 */
using System;
using System.Collections.Generic;
using System.Text.RegularExpressions;

namespace ObdeRen.Util {
    public class RegexHelper {
        /// <summary>
        /// A private constructor, because the class offers only static members.
        /// </summary>
        private RegexHelper() {
        }

        public static bool IsMatch(string regEx, string source) {
            Regex regex = new Regex(regEx, RegexOptions.Multiline | RegexOptions.IgnoreCase);
            Match match = regex.Match(source);
            return match.Success;
        }

        public static string MatchFirst(string regEx, string source) {
            Regex regex = new Regex(regEx, RegexOptions.Multiline | RegexOptions.IgnoreCase);
            Match match = regex.Match(source);
            // Groups.Count includes group 0, so two or more means the pattern has a capture group;
            // otherwise the result is null, as with no match.
            if(match.Success && match.Groups.Count >=2) {
                return match.Groups[1].Value;
            }

            return null;
        }

        public static string MatchOne(string regEx, string source) {
            Regex regex = new Regex(regEx, RegexOptions.Multiline | RegexOptions.IgnoreCase);
            Match match = regex.Match(source);
            if(match.Success) {
                return match.Groups[0].Value;
            }

            return null;
        }

        /// <summary>
        /// Returns the whole first match and sets first to its group 1; both stay null when nothing
        /// matches.
        /// </summary>
        public static string MatchOne(string regEx, string source, out string first) {
            first = null;
            Regex regex = new Regex(regEx, RegexOptions.Multiline | RegexOptions.IgnoreCase);
            Match match = regex.Match(source);
            if(match.Success) {
                first = match.Groups[1].Value;
                return match.Groups[0].Value;
            }

            return null;
        }

        public static List<string> MatchAll(string regEx, string source) {
            List<string> result = new List<string>();
            Regex regex = new Regex(regEx, RegexOptions.Multiline | RegexOptions.IgnoreCase);
            // Collects the full text of each successive non-overlapping match; the list is empty
            // when there is none.
            for(Match match = regex.Match(source); match.Success; match = match.NextMatch()) {
                result.Add(match.Groups[0].Value);
            }

            return result;
        }

        public static string ReplaceOnce(string regEx, string source, string newValue) {
            Regex regex = new Regex(regEx, RegexOptions.Multiline | RegexOptions.IgnoreCase);
            // Count 1 replaces only the first match; newValue is a replacement pattern, so
            // references such as $1 are expanded.
            return regex.Replace(source, newValue, 1);
        }

        public static string ReplaceAll(string regEx, string source, string newValue) {
            Regex regex = new Regex(regEx, RegexOptions.Multiline | RegexOptions.IgnoreCase);
            return regex.Replace(source, newValue);
        }
    }
}
