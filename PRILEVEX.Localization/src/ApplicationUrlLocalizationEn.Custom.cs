/*
 * English texts for the screen that changes the application URL, readable through typed properties
 * or through FromKey by key. FromKey returns null for null or empty keys, hands keys with braces
 * or brackets to FromKeyedString, and returns keys with inner spaces unchanged. It then matches
 * the key name against the eighteen properties and defers to LocalizationEn when nothing matches.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace PRILEVEX.Localization
{
    /// <summary>
    /// All members return constant literals, so these texts vary only with the class chosen, not
    /// with any instance state.
    /// </summary>
    public class ApplicationUrlLocalizationEn : LocalizationEn, IApplicationUrlLocalization
    {
        #region IApplicationUrlLocalization Members

        public string ApplicationUrlTitle
        {
            get
            {
                return "Change the application URL";
            }
        }

        public string UrlChangeWarning
        {
            get
            {
                return "If you change this url the old links for the files sent will not work any more.";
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
            get { return "The protocol is invalid. The URL must start with 'http' or 'https'"; }
        }

        public string TenantUrlHasFixedFormat
        {
            // Ends with "start with" and does not include the prefix, so the prefix has to follow
            // it for the message to be complete.
            get { return "You can't change the name of your tenant. The URL must always start with"; }
        }

        public string DomainRequired
        {
            get { return "Please specify your domain."; }
        }

        public string InvalidUrl
        {
            get { return "The remote server has thrown an internal error. URL is not valid"; }
        }

        public string ServerCertificateNotValidated
        {
            get { return "Warning: The server certificate could not be validated."; }
        }

        public string ProtocolLevelError
        {
            get { return "The response received from the server was complete but indicated a protocol-level error. For example, an HTTP protocol error such as 401 Access Denied would use this status."; }
        }

        public string UrlRequired
        {
            get { return "URL is required"; }
        }

        public string UrlUpdated
        {
            get { return "The application url has been updated successfully."; }
        }

        public string UnhandledStatus
        {
            get { return "Unhandled status"; }
        }

        public string CouldNotTestUrl
        {
            get { return "Could not test URL"; }
        }

        /// <summary>
        /// A mid-sentence fragment that starts in lower case, so it needs other text before it
        /// rather than standing alone.
        /// </summary>
        public string ReturnedForUrl
        {
            get { return "returned for URL"; }
        }

        public string ExceptionIs
        {
            get { return "The exception mesage is"; }
        }

        public string NameResolutionFailure
        {
            get { return "Make sure you update your dns records and add the new url to the IIS Bindings for the MFT Site"; }
        }

        /// <summary>
        /// Paired with CouldNotBeReached, which supplies the closing words of the same sentence.
        /// </summary>
        public string TheUrl
        {
            get { return "The URL"; }
        }

        public string CouldNotBeReached
        {
            get { return "could not be reached"; }
        }

        #endregion

        /// <summary>
        /// The screening steps run in a fixed order: null and empty first, then brackets, then
        /// spaces, and the property names last. Moving the space test above the bracket test would
        /// change the result for keys containing both.
        /// </summary>
        public override string FromKey(object key)
        {
            // A non-string key is never considered empty here, even when its ToString text is
            // empty.
            if (key == null || (key.GetType() == typeof(string) && string.IsNullOrEmpty((string)key)))
                return null;

            // An enum key is matched by type name plus member name, so an enum named The with
            // member Url gives "TheUrl" and returns "The URL". A string key is matched by its own
            // text.
            var enumTypeName = key.GetType().IsEnum ? key.GetType().Name + key.ToString() : key.ToString();

            //WCF returns dictionary values as KeyValuePair array and then there are problems with LITDictionary
            if (key.ToString().Contains("{") || key.ToString().Contains("["))
                return FromKeyedString(key.ToString());

            // Text with an inner space is returned untrimmed, without lookup. Leading or trailing
            // spaces alone do not trigger this, yet such a key still misses every case below.
            if (key.ToString().Trim().Contains(' '))
                return key.ToString();

            // Case-sensitive, exact comparison against the property names.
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
                    // Keys not named here, including enum members whose joined name is unknown, go
                    // to the base class with the original key object.
                    return base.FromKey(key);
            }
        }
    }
}
