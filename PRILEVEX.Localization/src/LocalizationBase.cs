/*
 * Expands keys marked with square brackets or braces in a string, looking each one up through
 * FromKey, which derived classes must override.
 */
using System;

namespace PRILEVEX.Localization
{
    public class LocalizationBase : ILocalizationBase
    {
	

        #region ILocalizationBase Members

        protected string FromKeyedString(string keyedString)
        {
            if (string.IsNullOrEmpty(keyedString))
            {
                return null;
            }
            // Brackets become braces first, so "Hi [Name]" becomes "Hi {Name}" and then "Hi " plus
            // FromKey("Name").
            string s = keyedString.Replace('[', '{').Replace(']', '}');
            int posStart, posEnd;

            while ((posStart = s.IndexOf("{")) >= 0
                && (posEnd = s.IndexOf("}", posStart))>0)
            {               
                string key = s.Substring(posStart + 1, posEnd - posStart - 1);
                string value = FromKey(key);
                // Every copy of the marker is replaced, so a repeated key needs only one lookup.
                s = s.Replace("{" + key + "}", value);
            }
            return s;
        }

        /// <summary>
        /// The base version always throws.
        /// </summary>
        public virtual string FromKey(object key)
        {
            throw new ApplicationException("Should use override");
        }

        #endregion
    }
}
