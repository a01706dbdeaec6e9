/*
 * Counts occurrences of a term in a fixed text, either by repeated IndexOf scans with an optional
 * whole-word test or by a regular expression. The constructor pads the text with one space on each
 * side and keeps a lower-cased copy, and both search methods run against these padded strings. The
 * whiteSpaces set, changeable through Whitespaces, decides which neighbouring characters count as
 * word boundaries in IsWholeWord.
 */
using System;
using System.Text;
using System.Text.RegularExpressions;

namespace QuariTo.Common
{
	public class TextSearcher
	{
		private string				whiteSpaces;
		private string				search;
		private string				searchLC;

		public TextSearcher( string searchText, string whiteSpaces )
		{
            // The padding gives matches at the ends of the original text a neighbouring character,
            // which counts as a boundary only if whiteSpaces contains a space.
            search = " " + searchText + " ";
			searchLC = search.ToLower();
			this.whiteSpaces = whiteSpaces;
		}

		public string Whitespaces
		{
			get { return whiteSpaces; }
			set { whiteSpaces = value; }
		}

        public bool Find(string find, bool caseSens, bool wholeWord, int maxMatches, out int foundCount)
        {
            int foundStart, iterations = 0, compareFoundStart = 0; 
            foundCount = 0;

			// A case-insensitive search lower-cases the term and scans the lower-cased copy of the
			// text.
			foundStart = caseSens == true ? search.IndexOf( find ) : searchLC.IndexOf( find.ToLower() );
			compareFoundStart = foundStart;

			if (foundStart != -1)
			{
                while (foundStart != -1) 
				{
                    if ( !wholeWord || (wholeWord && IsWholeWord(foundStart, foundStart + find.Length ) ) ) 
                    {
                        foundCount++;

						if (maxMatches != -1)
							if (foundCount >= maxMatches)
							{
								break;
							}
                    }

                    // The next scan starts one character before the end of the current match, so
                    // matches overlapping by one character are counted. Finding "aa" in " aaa "
                    // hits index 1, resumes at 2 and hits again at 2.
                    foundStart = caseSens == true ? search.IndexOf( find, foundStart + find.Length - 1 ) : searchLC.IndexOf( find.ToLower(), foundStart + find.Length - 1 );

					// For a one-character term the resume point equals the current match, so
					// IndexOf returns the same index again. This step moves one position on: a hit
					// at 3 is retried from 4.
					if (foundStart == compareFoundStart) //(search.IndexOf stopped working)
					{
						foundStart++;
						foundStart = caseSens == true ? search.IndexOf( find, foundStart + find.Length - 1 ) : searchLC.IndexOf( find.ToLower(), foundStart + find.Length - 1 );
					}

					compareFoundStart = foundStart;

                    // Caps the loop at 101 passes, so at most 101 matches are counted even when
                    // maxMatches is -1.
                    if (iterations++ >= 100)
                        foundStart = -1;
                } //while
			}

            return foundCount > 0;
        }

		public bool IsWholeWord(int foundStart, int foundEnd)
		{
            bool	preSplit = false, postSplit = false;

			if (foundStart == 0) //start of the line?
				preSplit = true;
			else
				if (whiteSpaces.IndexOf( search.Substring(foundStart - 1,1) ) != -1) 
					preSplit = true;

			// A match ending just before the trailing padding space, or later, counts as reaching
			// the line end without checking whiteSpaces.
			if (foundEnd >= search.Length - 1) //end of the line?
				postSplit = true;
			else
				if (whiteSpaces.IndexOf( search.Substring(foundEnd,1) ) != -1) 
					postSplit = true;

            return preSplit && postSplit;
		}

        public bool FindRegex( string find, bool caseSens, bool createRegexMask, int maxMatches, out int foundCount, out string foundWord)
        {
            // Singleline lets '.' match line breaks; IgnoreCase is added only when caseSens is
            // false.
            RegexOptions	ro = RegexOptions.Singleline | (caseSens ? RegexOptions.None : RegexOptions.IgnoreCase);
            StringBuilder	word = new StringBuilder();
            foundCount = 0;
            foundWord = "";

            // Escaping makes the term a literal pattern, so characters such as '.' or '*' match
            // themselves.
            if (createRegexMask)
                find = Regex.Escape( find );

            Regex			r = new Regex( find, ro );
            MatchCollection	mc;
            Match			m;

            // A limit of -1 or above 1 collects every match; 0, 1 or other negatives take the
            // single-match branch and count at most one.
            if (maxMatches > 1 || maxMatches == -1)
            {
                mc = r.Matches(search);
                foundCount = mc.Count;

				// Only the count is capped; foundWord still joins every match, so matches "ab" and
				// "cd" give "ab,cd" once the trailing comma is trimmed.
				if (maxMatches != -1)
					if (foundCount > maxMatches)
						foundCount = maxMatches; 

                foreach (var match in mc  )
                {
                    m = (Match)match;
                    word.Append( m.Value + "," );
                }

                if (word.Length > 0)
                    word.Remove( word.Length - 1, 1  );
            }
            else
            {
                m = r.Match(search);
                if (m.Success)
                {
                    foundCount = 1;
                    word.Append(m.Value);
                }
            }

            foundWord = word.ToString();

            return foundCount > 0;
        }
	}
}
