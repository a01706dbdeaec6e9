using System;
using System.Collections.Generic;
using System.Text.RegularExpressions;
using System.Xml.Serialization;
using System.Xml.Schema;
using System.Globalization;
using System.Threading;

namespace QuariTo.Common
{
    /// <summary>
    /// Used to describe filters to target and exclude list items
    /// </summary>
    [Serializable ()]
	public class FilterExpression : IFilterExpression, IXmlSerializable
    {

		/// <summary>
		/// Holds the strings to test against a filter expression. Each predicate returns true as
		/// soon as any of them matches.
		/// </summary>
		public class FindFilterExpression
		{
			private List<string> _checkList;

			public FindFilterExpression(string content)
			{
				_checkList = new List<string>();
				_checkList.Add(content);
			}

			/// <summary>
			/// With checkDomain set, the domain is tested as well, so an expression may match
			/// either the full address or its domain.
			/// </summary>
			public FindFilterExpression(IEmailAddress emailAddress, bool checkDomain)
			{
				_checkList = new List<string>();
				_checkList.Add(emailAddress.Address);
				if (checkDomain)
					_checkList.Add(emailAddress.EmailDomain);
			}


			public bool MatchFilterExpressionPredicate(IFilterExpression fe)
			{
				foreach (string s in _checkList)
					if (fe.Match(s))
						return true;
				return false;
			}

			/// <summary>
			/// Like MatchFilterExpressionPredicate, this calls Match on each string, not Search.
			/// </summary>
			public bool SearchFilterExpressionPredicate(IFilterExpression fe)
			{
				foreach (string s in _checkList)
					if (fe.Match(s))
						return true;
				return false;
			}
		}



		#region private fields

		private string _value;
        private FilterExpressionTypeEnum _type;
        private bool _caseSens;

		#endregion

		#region constructors
		/// <summary>
		/// The default is an empty, case-insensitive Text expression.
		/// </summary>
		public FilterExpression()
            : this("", FilterExpressionTypeEnum.Text, false)
        {

        }


        public FilterExpression(string value, FilterExpressionTypeEnum type, bool caseSensitive)
        {
            _value = value;
            _type = type;
            _caseSens = caseSensitive;
        }

        public FilterExpression(string value, bool isRegex, bool hasWildcard, bool caseSensitive)
        {
            _value = value;
            if (isRegex)
                _type = FilterExpressionTypeEnum.RegularExpression;
            else if (hasWildcard)
                _type = FilterExpressionTypeEnum.Wildcard;
            else if (!String.IsNullOrEmpty(value) && (value.ToUpper().StartsWith("LDAP://") || value.ToUpper().StartsWith("CN=")))
                _type = FilterExpressionTypeEnum.LdapGroupMember;
            else
                _type = FilterExpressionTypeEnum.Text;

			_caseSens = caseSensitive;
        } 
		#endregion


        #region public properties

        public string Value
        {
            get { return _value; }
            set { _value = value; }
        }

        public int Hash
        {
            // Case-insensitive expressions hash their lowercased value, so values that differ only
            // in case give the same hash.
            get { return StringUtils.GetHashCode32(_caseSens ? _value : _value.ToLower()); }
        }

        public FilterExpressionTypeEnum Type
        {
            get { return _type; }
            set { _type = value; }
        }

        public bool CaseSensitive
        {
            get { return _caseSens; }
            set { _caseSens = value; }
        }

        #endregion


		#region public methods

		/// <summary>
		/// Search content string using value and settings in this filter expression and return true 
		/// if match found
		/// </summary>
		/// <param name="content">string to be tested</param>
		/// <returns>If a match was found return true, otherwise return false</returns>
		public bool Search(string content)
		{
			switch (_type)
			{
				case FilterExpressionTypeEnum.Text:
					// This is a culture-aware substring test using the current UI culture, so a
					// match can occur anywhere in the content.
					if (CultureInfo.CurrentUICulture.CompareInfo.IndexOf(content, _value, (_caseSens ? CompareOptions.None : CompareOptions.IgnoreCase)) != -1) 
						return true;
					break;
				case FilterExpressionTypeEnum.RegularExpression:
					if (Regex.Match(content, _value, (_caseSens ? RegexOptions.None : RegexOptions.IgnoreCase)).Success)
						return true;
					break;
				case FilterExpressionTypeEnum.Wildcard:
					// Here the wildcard is not anchored, so it can match anywhere in the content.
					string re = _value;
					re = re.Replace("?", ".");
					re = re.Replace("*", ".*");
					if (Regex.Match(content, re, (_caseSens ? RegexOptions.None : RegexOptions.IgnoreCase)).Success)
						return true;
					break;
				case FilterExpressionTypeEnum.LdapGroupMember:
					// This throws instead of returning false, so the caller finds out the type
					// cannot be searched.
					throw new Exception("LdapGroupMember not supported in Search function");
			}

			return false;
		}


        /// <summary>
        /// Find this FilterExpression in raw text by searching with the given TextSearcher and return true 
        /// if match found. This procedure exits on the first match found so countMultiple/foundCount will not be valid for a found
        /// match
        /// </summary>
        /// <param name="ts">TextSearcher used to search the input stream for matching words/phrases</param>
        /// <param name="wholeWord">If true consider whole word only matches for Text type words/phrases</param>
        /// <param name="countMultiple">If true count the number of times this item is found in the text. If false cease searching after the first match is found</param>
        /// <param name="foundCount">Number of instances found</param>
        /// <param name="wordFound">This item is set to the actual word/phrase found. For text searches with case insensitive settings this could be
        /// some overload species of the text whereas the _value member may never actually match</param>
        /// <returns>If a match was found return true, otherwise return false</returns>
        public bool Search(TextSearcher ts, bool wholeWord, bool countMultiple, out int foundCount, out string wordFound)
        {
            return Search(ts, wholeWord, countMultiple, TimeSpan.MaxValue, out foundCount, out wordFound);
        }

        /// <summary>
        /// Find this FilterExpression in raw text by searching with the given TextSearcher and return true 
        /// if match found. This procedure exits on the first match found so countMultiple/foundCount will not be valid for a found
        /// match
        /// </summary>
        /// <param name="ts">TextSearcher used to search the input stream for matching words/phrases</param>
        /// <param name="wholeWord">If true consider whole word only matches for Text type words/phrases</param>
        /// <param name="countMultiple">If true count the number of times this item is found in the text. If false cease searching after the first match is found</param>
        /// <param name="timeout">Timespan for max allowable run time prior to timeout exception thrown. Use TimeSpan.MaxValue for no timeout</param>
        /// <param name="foundCount">Number of instances found</param>
        /// <param name="wordFound">This item is set to the actual word/phrase found. For text searches with case insensitive settings this could be
        /// some overload species of the text whereas the _value member may never actually match</param>
        /// <returns>If a match was found return true, otherwise return false</returns>
        public bool Search(TextSearcher ts, bool wholeWord, bool countMultiple, TimeSpan timeout, out int foundCount, out string wordFound)
        {
            //set up defaults in case match count queries abort without finding match
            foundCount = 0;
            // These defaults are what the caller gets when the search ends without a match.
            wordFound = null;

            // TimeSpan.MaxValue means no limit, so the search runs on the calling thread. Any
            // other value runs it on a separate thread that is waited on.
            if (timeout == TimeSpan.MaxValue)
            {
                switch (_type)
                {
                    case FilterExpressionTypeEnum.Text:
                        if (ts.Find(_value, _caseSens, wholeWord, (countMultiple ? 10 : 0), out foundCount))
                        {
                            wordFound = _value;
                            return true;
                        }
                        break;

                    case FilterExpressionTypeEnum.RegularExpression:
                        // Whole-word matching applies only to Text expressions, so regex searches
                        // always pass false.
                        return ts.FindRegex(_value, _caseSens, false, (countMultiple ? 10 : 0), out foundCount, out wordFound);

                    case FilterExpressionTypeEnum.Wildcard:
                        // The wildcard becomes an unanchored regex. ? matches one character and *
                        // matches any run, so "ab*c?" becomes "ab.*c.".
                        string re = _value;
                        re = re.Replace("?", ".");
                        re = re.Replace("*", ".*");
                        return ts.FindRegex(re, _caseSens, false, (countMultiple ? 10 : 0), out foundCount, out wordFound);

                    case FilterExpressionTypeEnum.LdapGroupMember:
                        throw new Exception("LdapGroupMember not supported in Search function");
                }
            }
            else
            {
                // The event starts unsignalled, so WaitOne blocks until the handler signals
                // completion or the timeout passes.
                AutoResetEvent resetEvent = new AutoResetEvent(false);

                FilterExpressionSearchHandler searchHandler = 
                    new FilterExpressionSearchHandler(resetEvent, this, ts, wholeWord, countMultiple);

                Thread thread = new Thread(new ThreadStart(searchHandler.ExecuteSync));
                // A background thread does not keep the process alive if a search never finishes.
                thread.IsBackground = true;
                thread.Start();

                //wait for search completion or timeout
                if (resetEvent.WaitOne(timeout, false))
                {
                    // The handler's results are read only after the event is signalled, when the
                    // search has completed.
                    foundCount = searchHandler.FoundCount;
                    wordFound = searchHandler.WordFound;
                    return searchHandler.Found;
                }
                // Reached when the wait timed out. A search thread that is still running is
                // aborted and a TimeoutException is thrown. A thread that ended without signalling
                // falls through and the method returns false.
                if (thread.IsAlive)
                {
                    thread.Abort();
                    throw new TimeoutException(string.Format("Timeout searching for word/phrase '{0}'.", _value));
                }
            }


            // Reached when a Text search finds nothing, or when a timed-out search thread had
            // already ended.
            return false;
        }

		/// <summary>
		/// Matches text expression using value and settings in this filter expression and return true 
		/// if match found
		/// </summary>
		/// <param name="find">string to be tested. Unlike Search function that searches against entire message, the Match function 
		/// typically looks at a single field, such as TO, FROM, SUBJECT etc.</param>
		/// <returns>If match is found return true, otherwise return false</returns>
		public bool Match(string find)
		{
			switch (_type)
			{
				case FilterExpressionTypeEnum.Text:
					if (CultureInfo.CurrentUICulture.CompareInfo.IndexOf(find, _value, (_caseSens ? CompareOptions.None : CompareOptions.IgnoreCase)) == 0)
						return true;
					break;

				case FilterExpressionTypeEnum.RegularExpression:
					if (Regex.Match(find, _value, (_caseSens ? RegexOptions.None : RegexOptions.IgnoreCase)).Success)
						return true;
					break;

				case FilterExpressionTypeEnum.Wildcard:
					// Dots are escaped before ? and * are replaced, so the dots those replacements
					// add keep their regex meaning. The ^ and $ anchors force a whole-field match.
					// For example, "a*.b?" becomes "^a.*\.b.$".
					string re = String.Format("^{0}$", _value);
					re = re.Replace(".", "\\.");
					re = re.Replace("?", ".");
					re = re.Replace("*", ".*");
					if (Regex.Match(find, re, (_caseSens ? RegexOptions.None : RegexOptions.IgnoreCase)).Success)
						return true;
					break;

                case FilterExpressionTypeEnum.LdapGroupMember:
					throw new Exception("LdapGroupMember not supported in Match function");
			}

			return false;
		}

		/// <summary>
		/// Static version of Match that allows data directly from the CSV FilterExpression to be used
		/// </summary>
		/// <param name="value"></param>
		/// <param name="isRegex"></param>
		/// <param name="hasWildcard"></param>
		/// <param name="caseSensitive"></param>
		/// <param name="find"></param>
		/// <returns></returns>
		public static bool Match(string value, bool isRegex, bool hasWildcard, bool caseSensitive, string find)
		{
			FilterExpression fe = new FilterExpression(value, isRegex, hasWildcard, caseSensitive);
			return fe.Match(find);
		} 
		#endregion


		#region IXmlSerializable implementation
		/// <summary>
		/// XML serialization for the object (does nothing)
		/// </summary>
		/// <returns></returns>
		public System.Xml.Schema.XmlSchema GetSchema()
		{
			// No schema is supplied. IXmlSerializable expects null here.
			return null;
		}

		/// <summary>
		/// XML deserialization for the object
		/// </summary>
		/// <param name="reader"></param>
		public void ReadXml(System.Xml.XmlReader reader)
		{
			XmlSerializationUtils.PopulateObject(reader, this);
		}

		/// <summary>
		/// XML serialization for the object
		/// </summary>
		/// <param name="writer"></param>
		public void WriteXml(System.Xml.XmlWriter writer)
		{
			// This writes Type, CaseSensitive and Value as child elements, in that order. Type is
			// written by enum name and CaseSensitive as "True" or "False".
			using (XmlChunkWriter cw = new XmlChunkWriter(writer))
			{
				cw.WriteElementString("Type", Type.ToString());
				cw.WriteElementString("CaseSensitive", CaseSensitive.ToString());
				cw.WriteElementString("Value", Value);
			}
		}
		#endregion

	}
}
