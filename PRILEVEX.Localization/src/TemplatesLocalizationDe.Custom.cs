/*
 * German display names for the nine template types, returned by typed properties or through
 * FromKey. FromKey matches a key against the property names after the usual screening and
 * otherwise defers to LocalizationDe.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace PRILEVEX.Localization
{
    public class TemplatesLocalizationDe : LocalizationDe, ITemplatesLocalization
    {
        #region ITemplatesLocalization Members

        public string TemplateTypeSuccessfulUpload
        {
            get { return "Erfolgreich hochgeladen"; }
        }       

        public string TemplateTypeSuccessfulDownload
        {
            get { return "Erfolgreich herunterladen"; }
        }

        public string TemplateTypeFailedUpload
        {
            get { return "Fehlerhaft hochgeladen"; }
        }

        public string TemplateTypeInvitation
        {
            get { return "Einladung"; }
        }

        public string TemplateTypePasswordReset
        {
            get { return "Password Reset"; }
        }

        public string TemplateTypeSuccessfulDownloadAnonymous
        {
            get { return "Von anonym erfolgreich herunterladen"; }
        }

        public string TemplateTypeActivation
        {
            get { return "Aktivierung"; }
        }

        public string TemplateTypeReceiveFiles
        {
            get { return "Empfangen von Dateien"; }
        }

        public string TemplateTypeSignature
        {
            get { return "Signatur"; }
        }

        #endregion

        /// <summary>
        /// Empty and null keys yield null, bracketed keys go to FromKeyedString and keys with inner
        /// spaces are echoed. Only the nine names below are resolved here.
        /// </summary>
        public override string FromKey(object key)
        {
            if (key == null || (key.GetType() == typeof(string) && string.IsNullOrEmpty((string)key)))
                return null;

            // An enum type named TemplateType with member Signature yields
            // "TemplateTypeSignature", which matches the last case. A string key must already
            // include the full "TemplateType" prefix to match.
            string enumTypeName = key.GetType().IsEnum ? key.GetType().Name + key.ToString() : key.ToString();

            //WCF returns dictionary values as KeyValuePair array and then there are problems with LITDictionary
            if (key.ToString().Contains("{") || key.ToString().Contains("["))
                return FromKeyedString(key.ToString());            

            // Leading or trailing spaces alone do not trigger this echo, but such a key still
            // misses every untrimmed case below.
            if (key.ToString().Trim().Contains(' '))
                return key.ToString();

            switch (enumTypeName)
            {
                case "TemplateTypeSuccessfulUpload":
                    return TemplateTypeSuccessfulUpload;
                case "TemplateTypeSuccessfulDownload":
                    return TemplateTypeSuccessfulDownload;
                case "TemplateTypeFailedUpload":
                    return TemplateTypeFailedUpload;
                case "TemplateTypeInvitation":
                    return TemplateTypeInvitation;
                case "TemplateTypePasswordReset":
                    return TemplateTypePasswordReset;
                case "TemplateTypeSuccessfulDownloadAnonymous":
                    return TemplateTypeSuccessfulDownloadAnonymous;
                case "TemplateTypeActivation":
                    return TemplateTypeActivation;
                case "TemplateTypeReceiveFiles":
                    return TemplateTypeReceiveFiles;
                case "TemplateTypeSignature":
                    return TemplateTypeSignature;
                default:
                    // The base class receives the original key, so an unknown enum member is
                    // resolved there by its own rules.
                    return base.FromKey(key);
            }
        }
    }
}
