/*
 * Parses the part before the first '-', ',' or ';' case-insensitively as a Language, e.g. "de-DE"
 * to "de", falling back to En.
 */
using System;

namespace PRILEVEX.Localization
{
    public static class LanguageUtil
    {
        public static Language FromCultureString(string culture)
        {
            Language language;
            if (!Enum.TryParse(culture.Split("-,;".ToCharArray(), 2)[0], true, out language))
            {
                return Language.En;
            }
            return language;
        }
    }
}
