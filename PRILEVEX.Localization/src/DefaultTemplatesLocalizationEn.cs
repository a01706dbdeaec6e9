/*
 * English default e-mail templates with one subject, one HTML body and one plain-text body for
 * each mail event, all fixed strings holding tokens delimited by [%] markers. FromKey resolves a
 * key to one of these templates by property name after the same screening the other localization
 * classes use. Null or empty keys give null, keys containing braces or brackets go to
 * FromKeyedString, keys with inner spaces come back unchanged, and unmatched names fall to the
 * LocalizationEn lookup. A template text passed back in as a key never reaches the switch, because
 * it contains a bracket or a space.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace PRILEVEX.Localization
{
    /// <summary>
    /// Templates come in triples of Subject, HtmlBody and PlainBody sharing one prefix. A new event
    /// needs all three properties plus the three matching switch cases in FromKey.
    /// </summary>
    public class DefaultTemplatesLocalizationEn : LocalizationEn, IDefaultTemplatesLocalization
    {
        #region IDefaultTemplatesLocalization Members

        public string SuccessfulUploadSubject
        {
            // The subject is built from the TransferSubject token and a short fixed phrase, so its
            // wording depends on whatever that token holds.
            get { return "[%]TransferSubject[%] uploaded successfully"; }
        }

        public string SuccessfulUploadHtmlBody
        {
            // The doubled apostrophes around the subject token are two literal quote characters.
            // Neither verbatim nor regular C# strings treat '' as an escape, so both this body and
            // the plain one contain them.
            get { return @"<p>Hi [%]InitialSenderName[%],</p><p>Files for message ''[%]TransferSubject[%]'' have been uploaded successfully at [%]DateAndTime[%]:<br />[%]FileList[%]</p><p>[%]Signature[%]<br /></p><p></p>"; }
        }

        public string SuccessfulUploadPlainBody
        {
            // Mirrors the HTML body, with \r\n pairs in place of paragraph and break tags, so a
            // wording change in one usually needs the same change in the other.
            get { return "Hi [%]InitialSenderName[%],\r\n\r\nFiles for message ''[%]TransferSubject[%]'' have been uploaded successfully at [%]DateAndTime[%]:\r\n[%]FileList[%]\r\n\r\n[%]Signature[%]"; }
        }

        public string SuccessfulDownloadSubject
        {
            // Names the downloader through DownloadedByName, which the anonymous download subject
            // leaves out.
            get { return "File [%]FileName[%] downloaded by [%]DownloadedByName[%]"; }
        }

        public string SuccessfulDownloadHtmlBody
        {
            get { return @"<p>Hi [%]InitialSenderName[%],</p><p>File <strong>[%]FileName[%]</strong> was downloaded by [%]DownloadedByName[%] at [%]DateAndTime[%].</p><p>[%]Signature[%]<br /></p>"; }
        }

        public string SuccessfulDownloadPlainBody
        {
            get { return "Hi [%]InitialSenderName[%],\r\n\r\nFile [%]FileName[%] was downloaded by [%]DownloadedByName[%] at [%]DateAndTime[%].\r\n\r\n[%]Signature[%]"; }
        }

        public string FailedUploadSubject
        {
            get { return "Upload failed for [%]TransferSubject[%]"; }
        }

        public string FailedUploadHtmlBody
        {
            // Unlike the upload success body, this one uses FileName rather than FileList, so it
            // refers to a single file.
            get { return @"<p>Dear [%]InitialSenderName[%],</p><p>Your message [%]TransferSubject[%] was not sent correctly because the file [%]FileName[%] failed to upload.</p><div><p>Please try uploading your file again.</p></div><div><p>If you are still having problems, please do not hesitate to contact us.</p></div><div>[%]Signature[%]<br /></div>"; }
        }

        public string FailedUploadPlainBody
        {
            get { return "Dear [%]InitialSenderName[%],\r\n\r\nYour message [%]TransferSubject[%] was not sent correctly because the file [%]FileName[%] failed to upload.\r\n\r\nPlease try uploading your file again.\r\n\r\nIf you are still having problems, please do not hesitate to contact us.\r\n\r\n[%]Signature[%]"; }
        }

        public string InvitationSubject
        {
            get { return "Invitation from [%]FromName[%]"; }
        }

        public string InvitationHtmlBody
        {
            // The [#] form pairs a token name with literal text that runs to the closing [%], as
            // in ToNameGeneric with "Sir/Madam" and CreateAccountLink with "create an account".
            // OptionalMessage nests a complete [%]FromName[%] token inside its [#] text. The outer
            // token therefore closes at the [%] after "message:<br />", not at the first [%] after
            // OptionalMessage.
            get { return @"<p>Dear [%]ToNameGeneric[#]Sir/Madam[%],</p><p>[%]FromName[%] invited you to [%]CreateAccountLink[#]create an account[%] for secure file transfer.</p><p>[%]OptionalMessage[#][%]FromName[%] also sent you this message:<br />[%]</p><div>[%]Signature[%]<br /></div>"; }
        }

        public string InvitationPlainBody
        {
            // Keeps exactly the token structure of the HTML body, including the FromName token
            // nested inside OptionalMessage, so the two bodies carry the same tokens.
            get { return "Dear [%]ToNameGeneric[#]Sir/Madam[%],\r\n\r\n[%]FromName[%] invited you to [%]CreateAccountLink[#]create an account[%] for secure file transfer.\r\n\r\n[%]OptionalMessage[#][%]FromName[%] also sent you this message:\r\n[%]\r\n\r\n[%]Signature[%]"; }
        }

        public string PasswordResetSubject
        {
            // Contains no token and no bracket. Passed to FromKey as a key, it would be returned
            // unchanged because of its inner space.
            get { return "Password reset"; }
        }

        public string PasswordResetHtmlBody
        {
            // ResetPasswordLink uses the [#] form to carry the visible link words "reset your
            // password".
            get { return @"<p>Dear [%]ToName[%],</p><p>A password reset was requested for your account. Your username is [%]UserName[%].</p><p>You can [%]ResetPasswordLink[#]reset your password[%].</p><p>Thanks</p><div>[%]Signature[%]<br /></div>"; }
        }

        public string PasswordResetPlainBody
        {
            get { return "Dear [%]ToName[%],\r\n\r\nA password reset was requested for your account. Your username is [%]UserName[%].\r\n\r\nYou can [%]ResetPasswordLink[#]reset your password[%].\r\n\r\nThanks\r\n\r\n[%]Signature[%]"; }
        }

        public string SuccessfulDownloadAnonymousSubject
        {
            // Differs from SuccessfulDownloadSubject only by dropping the DownloadedByName token.
            get { return "File [%]FileName[%] downloaded"; }
        }

        public string SuccessfulDownloadAnonymousHtmlBody
        {
            get { return @"<p>Hi [%]InitialSenderName[%],</p><p>File <strong>[%]FileName[%]</strong> was downloaded at [%]DateAndTime[%].</p><div>[%]Signature[%]<br /></div>"; }
        }

        public string SuccessfulDownloadAnonymousPlainBody
        {
            get { return "Hi [%]InitialSenderName[%],\r\n\r\nFile [%]FileName[%] was downloaded at [%]DateAndTime[%].\r\n\r\n[%]Signature[%]"; }
        }

        public string ActivationSubject
        {
            get { return "Account activation"; }
        }

        public string ActivationHtmlBody
        {
            // Uses the same ToNameGeneric form as the invitation, with ActivationLink carrying the
            // link words in its [#] part.
            get { return @"<p>Dear [%]ToNameGeneric[#]Sir/Madam[%],</p><p>Your account has been created. You need to activate your account in order to use it.</p><p>Please [%]ActivationLink[#]activate your account[%].</p><div>[%]Signature[%]<br /></div>"; }
        }

        public string ActivationPlainBody
        {
            get { return "Dear [%]ToNameGeneric[#]Sir/Madam[%],\r\n\r\nYour account has been created. You need to activate your account in order to use it.\r\n\r\nPlease [%]ActivationLink[#]activate your account[%].\r\n\r\n[%]Signature[%]"; }
        }

        public string ReceiveFilesSubject
        {
            // The whole subject is the single TransferSubject token, with no fixed wording around
            // it.
            get { return "[%]TransferSubject[%]"; }
        }

        public string ReceiveFilesHtmlBody
        {
            // Both sections are [#] blocks, OptionalMessage and OptionalFileList, and each nests a
            // FromName token inside its text.
            get { return @"<p>Hello,</p><p>[%]OptionalMessage[#][%]FromName[%] sent you a message:<br />[%]</p><p>[%]OptionalFileList[#][%]FromName[%] attached the following files:<br />[%]</p><div>[%]Signature[%]<br /></div>"; }
        }

        public string ReceiveFilesPlainBody
        {
            get { return "Hello,\r\n\r\n[%]OptionalMessage[#][%]FromName[%] sent you a message:\r\n[%]\r\n\r\n[%]OptionalFileList[#][%]FromName[%] attached the following files:\r\n[%]\r\n\r\n[%]Signature[%]"; }
        }

        #endregion

        /// <summary>
        /// Resolves the 24 template names listed in the switch, one case per property, and sends
        /// everything else through the screening steps or to the base class.
        /// </summary>
        public override string FromKey(object key)
        {
            // Only string keys are tested for emptiness, while any other type continues to the
            // ToString-based checks.
            if (key == null || (key.GetType() == typeof(string) && string.IsNullOrEmpty((string)key)))
                return null;

            // An enum type named Activation with member Subject yields "ActivationSubject", which
            // matches a case here. A string key must spell the full property name.
            var enumTypeName = key.GetType().IsEnum ? key.GetType().Name + key.ToString() : key.ToString();

            //WCF returns dictionary values as KeyValuePair array and then there are problems with LITDictionary
            if (key.ToString().Contains("{") || key.ToString().Contains("["))
                return FromKeyedString(key.ToString());

            // Keys with an inner space are returned exactly as passed, including any surrounding
            // whitespace.
            if (key.ToString().Trim().Contains(' '))
                return key.ToString();

            // The comparison is exact and case-sensitive, with no trimming, so "
            // ActivationSubject" matches nothing here.
            switch (enumTypeName)
            {
                case "SuccessfulUploadSubject":
                    return SuccessfulUploadSubject;
                case "SuccessfulUploadHtmlBody":
                    return SuccessfulUploadHtmlBody;
                case "SuccessfulUploadPlainBody":
                    return SuccessfulUploadPlainBody;
                case "SuccessfulDownloadSubject":
                    return SuccessfulDownloadSubject;
                case "SuccessfulDownloadHtmlBody":
                    return SuccessfulDownloadHtmlBody;
                case "SuccessfulDownloadPlainBody":
                    return SuccessfulDownloadPlainBody;
                case "FailedUploadSubject":
                    return FailedUploadSubject;
                case "FailedUploadHtmlBody":
                    return FailedUploadHtmlBody;
                case "FailedUploadPlainBody":
                    return FailedUploadPlainBody;
                case "InvitationSubject":
                    return InvitationSubject;
                case "InvitationHtmlBody":
                    return InvitationHtmlBody;
                case "InvitationPlainBody":
                    return InvitationPlainBody;
                case "PasswordResetSubject":
                    return PasswordResetSubject;
                case "PasswordResetHtmlBody":
                    return PasswordResetHtmlBody;
                case "PasswordResetPlainBody":
                    return PasswordResetPlainBody;
                case "SuccessfulDownloadAnonymousSubject":
                    return SuccessfulDownloadAnonymousSubject;
                case "SuccessfulDownloadAnonymousHtmlBody":
                    return SuccessfulDownloadAnonymousHtmlBody;
                case "SuccessfulDownloadAnonymousPlainBody":
                    return SuccessfulDownloadAnonymousPlainBody;
                case "ActivationSubject":
                    return ActivationSubject;
                case "ActivationHtmlBody":
                    return ActivationHtmlBody;
                case "ActivationPlainBody":
                    return ActivationPlainBody;
                case "ReceiveFilesSubject":
                    return ReceiveFilesSubject;
                case "ReceiveFilesHtmlBody":
                    return ReceiveFilesHtmlBody;
                case "ReceiveFilesPlainBody":
                    return ReceiveFilesPlainBody;
                default:
                    // The original key object, not the joined enum name, is what the base lookup
                    // receives.
                    return base.FromKey(key);
            }
        }
    }
}
