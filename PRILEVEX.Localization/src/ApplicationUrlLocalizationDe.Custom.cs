/*
 * German texts for the screen that changes the application URL, available both as typed properties
 * and through FromKey, which turns a string or enum key into one of those texts. FromKey first
 * screens the key: null or empty keys give null, keys containing braces or brackets go to
 * FromKeyedString, and keys with an inner space come back unchanged. Only then is the name matched
 * against the properties, and anything unmatched falls back to the LocalizationDe lookup.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace PRILEVEX.Localization
{
    /// <summary>
    /// Every property returns a fixed literal, so all instances yield identical texts and need no
    /// setup before FromKey is called.
    /// </summary>
    public class ApplicationUrlLocalizationDe : LocalizationDe, IApplicationUrlLocalization
    {
        #region IApplicationUrlLocalization Members

        public string ApplicationUrlTitle
        {
            get
            {
                return "Die URL für die Applikation ändern";
            }
        }

        public string UrlChangeWarning
        {
            get
            {
                return "Wenn Sie die URL ändern, werden Links für bereits gesendete Dateien nicht mehr funktionieren";
            }
        }

        public string Url
        {
            get
            {
                return "URL";
            }
        }

        public string InvalidUrlProtocol
        {
            get { return "Das Protokoll ist ungültig. Die URL muss mit 'http' oder 'https' beginnen"; }
        }

        public string TenantUrlHasFixedFormat
        {
            // The sentence stops after "beginnt immer mit" and leaves out the required prefix, so
            // it reads as complete only when the prefix follows it.
            get { return "Sie können den Namen des Inhabers nicht ändern. Die URL beginnt immer mit"; }
        }

        public string DomainRequired
        {
            get { return "Bitte geben Sie Ihre Domäne an."; }
        }

        public string InvalidUrl
        {
            get { return "Der Remote Server hat einen internen Fehler gemeldet. Die URL ist ungültig"; }
        }

        public string ServerCertificateNotValidated
        {
            get { return "Achtung: Das Zertifikat des Servers konnte nicht verifiziert werden."; }
        }

        public string ProtocolLevelError
        {
            get { return "Server antwortet, meldet aber einen Protokoll Fehler. Ein Protokoll Fehler wie '401 Zugriff verboten' würde diesen Status generieren."; }
        }

        public string UrlRequired
        {
            get { return "URL wird benötigt"; }
        }

        public string UrlUpdated
        {
            get { return "Die URL der Applikation wurde erfolgreich aktualisiert."; }
        }

        public string UnhandledStatus
        {
            get { return "Ungültiger Status"; }
        }

        public string CouldNotTestUrl
        {
            get { return "URL konnte nicht getestet werden"; }
        }

        public string ReturnedForUrl
        {
            get { return "URL Rückgabewert"; }
        }

        public string ExceptionIs
        {
            get { return "Meldung für Ausnahme lautet"; }
        }

        public string NameResolutionFailure
        {
            get { return "Aktialisieren Sie Ihren DNS-Eintrag und fügen Sie die neue URL im IIS unter Bindungen für die MFT-Seite hinzu."; }
        }

        /// <summary>
        /// Holds only the opening words of a sentence, and CouldNotBeReached holds the matching
        /// closing phrase, so rewording one may require rewording the other.
        /// </summary>
        public string TheUrl
        {
            get { return "Die URL"; }
        }

        public string CouldNotBeReached
        {
            get { return "war nicht erreichbar"; }
        }
        #endregion

        /// <summary>
        /// The order of the checks decides the outcome, because the bracket test comes before the
        /// space test. A key such as "[a] b" therefore goes to FromKeyedString instead of being
        /// returned as written.
        /// </summary>
        public override string FromKey(object key)
        {
            // Only string keys are tested for emptiness, while other key types are converted with
            // ToString below.
            if (key == null || (key.GetType() == typeof(string) && string.IsNullOrEmpty((string)key)))
                return null;

            // For an enum key, the name to match joins the enum type name and the member name, so
            // an enum named Url with member Required gives "UrlRequired". Every other key uses its
            // ToString text.
            var enumTypeName = key.GetType().IsEnum ? key.GetType().Name + key.ToString() : key.ToString();

            //WCF returns dictionary values as KeyValuePair array and then there are problems with LITDictionary
            if (key.ToString().Contains("{") || key.ToString().Contains("["))
                return FromKeyedString(key.ToString());

            // A key whose trimmed text still holds a space is returned as given and is never
            // trimmed. A flags enum value printing as "A, B" also ends here. Only inner spaces
            // count: " Url " passes this test but then matches no case, because the switch uses
            // the untrimmed name.
            if (key.ToString().Trim().Contains(' '))
                return key.ToString();

            // Matching is exact and case-sensitive, so "url" or "URL" falls to the default branch.
            switch (enumTypeName)
            {
                case "ApplicationUrlTitle":
                    return ApplicationUrlTitle;
                case "UrlChangeWarning":
                    return UrlChangeWarning;
                case "Url":
                    return Url;
                case "InvalidUrlProtocol":
                    return InvalidUrlProtocol;
                case "TenantUrlHasFixedFormat":
                    return TenantUrlHasFixedFormat;
                case "DomainRequired":
                    return DomainRequired;
                case "InvalidUrl":
                    return InvalidUrl;
                case "ServerCertificateNotValidated":
                    return ServerCertificateNotValidated;
                case "ProtocolLevelError":
                    return ProtocolLevelError;
                case "UrlRequired":
                    return UrlRequired;
                case "UrlUpdated":
                    return UrlUpdated;
                case "UnhandledStatus":
                    return UnhandledStatus;
                case "CouldNotTestUrl":
                    return CouldNotTestUrl;
                case "ReturnedForUrl":
                    return ReturnedForUrl;
                case "ExceptionIs":
                    return ExceptionIs;
                case "NameResolutionFailure":
                    return NameResolutionFailure;
                case "TheUrl":
                    return TheUrl;
                case "CouldNotBeReached":
                    return CouldNotBeReached;
                default:
                    // The original key is passed on, not the joined enum name, so the base class
                    // applies its own rules to it.
                    return base.FromKey(key);
            }
        }
    }
}
