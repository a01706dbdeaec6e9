using System;

namespace PRILEVEX.Localization
{
    public static class LocalizationFactory<TLocalization> where TLocalization : ILocalization
    {
        public static TLocalization GetLocalization(Language language)
        {
            Type type = typeof (TLocalization);

            // Builds the class name from the interface name without its first letter plus the
            // language, e.g. IRetentionPolicyLocalization with De gives
            // RetentionPolicyLocalizationDe in the same namespace; it fails if no such type
            // exists.
            // En shares its value with the alias Default, whose name ToString may give instead
            // (Mono does); BritishEnglish uses the En classes.
            var suffix = language == Language.En || language == Language.BritishEnglish ? "En" : language.ToString();
            var instance = (TLocalization) Activator.CreateInstance(Type.GetType(type.Namespace + '.' + type.Name.Substring(1) + suffix));
            return instance;
        }
    }
}
