using System;
using System.Collections.Generic;
using System.Configuration;
using System.Linq;
using ObdeRen.LoggingAndExceptions;

namespace ObdeRen.Util
{
	public static class Extensions{
		public static string NiceDomain(this Uri uri){
			return uri.Scheme + "://" + uri.Host + (!((uri.Port == 80 || uri.Scheme.ToLower() != "http") && (uri.Port == 443 || uri.Scheme.ToLower() != "https"))? ":" + uri.Port : "") + ApplicationPath();
		}

		public static string ApplicationPath(){
			return ConfigurationManager.AppSettings.Get("applicationPath");
		}

		public static string[] Split(this string @string, string characters, StringSplitOptions stringSplitOptions = StringSplitOptions.None){
			return @string.Split(characters.ToCharArray(), stringSplitOptions);
		}

		public static string[] Split(this string @string, string characters, int count, StringSplitOptions stringSplitOptions = StringSplitOptions.None){
			return @string.Split(characters.ToCharArray(), count, stringSplitOptions);
		}


		// splits a string at the first occurence of the characters ex: parameter=value returns [parameter, value]
		public static KeyValuePair<string,string> SplitToKeyValuePair(this string @string, string characters){
			// Any single character in characters splits, at most once: "a=b=c" gives ("a", "b=c").
			// Input with no separator throws, because components[1] does not exist.
			var components = @string.Split(characters ?? "=",2);
			var pair = new KeyValuePair<string, string>(components[0], components[1]);
			return pair;
		}

		public static void ForEach<T>(this IEnumerable<T> enumerable, Action<T> action){
			// Copies to a list first, so the action runs over a snapshot.
			enumerable.ToList().ForEach(action);
		}

		public static string VersionGuidCombine(this IEnumerable<string> versionGuids){
			// XOR each character of the version guids to protect against an underlying version change -
			// if any single character has changed the entire service will by the active zone service
			return versionGuids.Count() > 0 ? versionGuids.Aggregate(Combine) : string.Empty.PadLeft(32, '0');
		}

		private static string Combine(string item1, string item2){
			var chars = new char[32];
			for (var i = 0; i < 32; i++){
				chars[i] = (char)(byte)(item1[i]^item2[i]);
			}
			return new string(chars);
		}


		public static List<T> EnumToCondensedList<T>(this T @enum) where T : struct{
			if (!typeof(T).IsEnum){
				throw Context.GenericContext(typeof(T).Name).ToException();
			}

			var condensed = new List<T>();
			var value = Convert.ToInt32(@enum);
			var allConditionsList = @enum.EnumToList();
			// Greedy from the largest value: with Read=1, Write=2, ReadWrite=3 and value 3, only
			// ReadWrite is returned. A member equal to 0 is added only when no other member matched.
			allConditionsList.Reverse(); // check against more conditions first as some conditions may be supersets of other conditions
			foreach (var condition in allConditionsList){
				var conditionValue = Convert.ToInt32(condition);
				if (conditionValue == (conditionValue & value) && (conditionValue != 0 || condensed.Count == 0)){
					condensed.Add(condition);
					value -= conditionValue;
				}
			}
			return condensed;
		}

		public static List<T> EnumToList<T>(this T notice) where T : struct{
			if (!typeof(T).IsEnum){
				throw Context.GenericContext(typeof (T).Name).ToException();
			}
			return Enum.GetValues(typeof(T)).Cast<T>().ToList();
		}
		public static IEnumerable<TSource> DistinctBy<TSource, TKey>
			(this IEnumerable<TSource> source, 
			 Func<TSource, TKey> keySelector, 
			 IEqualityComparer<TKey> comparer)
		{
			var knownKeys = new HashSet<TKey>(comparer);
			// The key set lives with the returned sequence, so enumerate it once; a second pass
			// skips every key already seen. The first element for each key is kept.
			return source.Where(element => knownKeys.Add(keySelector(element)));
		}

		public static string Capitalize(this string word){
			// Only the first character is upper-cased. Null and empty come back unchanged.
			return word == null ? null : word.Length > 1 ? word.Substring(0, 1).ToUpper() + word.Substring(1) : word.Length == 1 ? word.ToUpper() : word;
		}

	}
}
