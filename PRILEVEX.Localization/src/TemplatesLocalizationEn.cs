/*
 * English display names for the nine email template types, each exposed as a property whose name
 * starts with TemplateType. FromKey resolves the same nine names by key after the shared empty,
 * formatted and spaced checks, and hands anything else to LocalizationEn.FromKey.
 */
using System;
using System.Linq;

namespace PRILEVEX.Localization
{
    public class TemplatesLocalizationEn : LocalizationEn, ITemplatesLocalization
    {
        public string TemplateTypeSuccessfulUpload { get { return "Successful Upload"; } }
        public string TemplateTypeSuccessfulDownload { get { return "Successful Download"; } }
        public string TemplateTypeFailedUpload { get { return "Failed Upload"; } }
        public string TemplateTypeInvitation { get { return "Invitation"; } }
        public string TemplateTypePasswordReset { get { return "Password Reset"; } }
        public string TemplateTypeSuccessfulDownloadAnonymous { get { return "Successful Download Anonymous"; } }
        public string TemplateTypeActivation { get { return "Activation"; } }
        public string TemplateTypeReceiveFiles { get { return "Receive Files"; } }
        public string TemplateTypeSignature { get { return "Signature"; } }

        public override string FromKey(object key)
        {
            if (key == null || (key.GetType() == typeof(string) && String.IsNullOrEmpty((string)key)))
            {
                return null;
            }

            // The TemplateType prefix lines up with the enum rule: member Invitation of an enum
            // named TemplateType becomes "TemplateTypeInvitation" and returns "Invitation", while
            // the plain string "Invitation" finds no label here.
            var keyString = (key.GetType().IsEnum ? key.GetType().Name + key.ToString() : key.ToString());

            if (key.ToString().Contains("{") || key.ToString().Contains("["))
                //is a formatted key!
                return FromKeyedString(key.ToString());

            // A spaced key like "Password Reset" is returned unchanged rather than matched, even
            // though it equals a label's text.
            if (key.ToString().Trim().Contains(' '))
                //it's a plain string
                return key.ToString();

            // All nine labels are case-sensitive exact names, and each returns the text of its
            // same-named property.
            switch (keyString)
            {
                case "TemplateTypeSuccessfulUpload":
					return "Successful Upload";
                case "TemplateTypeSuccessfulDownload":
					return "Successful Download";
                case "TemplateTypeFailedUpload":
					return "Failed Upload";
                case "TemplateTypeInvitation":
					return "Invitation";
                case "TemplateTypePasswordReset":
					return "Password Reset";
                case "TemplateTypeSuccessfulDownloadAnonymous":
					return "Successful Download Anonymous";
                case "TemplateTypeActivation":
					return "Activation";
                case "TemplateTypeReceiveFiles":
					return "Receive Files";
                case "TemplateTypeSignature":
					return "Signature";
                default:
					return base.FromKey(key);
            }
        }
    }
}
