/*
 * Supplies the German wording for the notification e-mails, each notice as a subject, an HTML body
 * and a plain-text body. The texts hold markers of the form [%]Name[%], and [%]Name[#]text[%]
 * where [#] separates the name from text kept inside the marker. The properties return these
 * strings as stored and do not fill the markers in. FromKey resolves a key to one of these
 * properties by its exact name. Before that it returns null for empty keys, routes text with
 * braces or brackets to FromKeyedString, and gives spaced text back unchanged. Names it does not
 * know go to LocalizationDe.
 */
using System.Linq;

namespace PRILEVEX.Localization
{
    public class DefaultTemplatesLocalizationDe : LocalizationDe, IDefaultTemplatesLocalization
    {
        /// <summary>
        /// Each notice has a Subject, an HtmlBody and a PlainBody property, and FromKey reaches
        /// them only through case labels spelled like these property names, so renaming a property
        /// means changing its label too.
        /// </summary>
        public string SuccessfulUploadSubject
        {
            get { return "[%]TransferSubject[%]  erfolgreich hochgeladen"; }
        }

        public string SuccessfulUploadHtmlBody
        {
            get
            {
                // The HTML body is a single line of markup, while the plain body below carries the
                // same content with real line breaks; in a verbatim string '' is just two
                // apostrophes around the subject, only "" is an escape.
                return @"<p>Hallo [%]InitialSenderName[%],</p><p> Dateien für Nachricht  ''[%]TransferSubject[%]'' wurden erfolgreich hochgeladen am [%]DateAndTime[%]:<br />[%]FileList[%]</p><p>[%]Signature[%]<br /></p><p></p>";
            }
        }

        public string SuccessfulUploadPlainBody
        {
            get
            {
                // Everything between the verbatim quotes, line breaks and blank lines included,
                // becomes the returned text, so the following lines must stay unindented or the
                // indentation would be part of the mail.
                return @"Hallo [%]InitialSenderName[%],

Die Dateien für Nachricht ''[%]TransferSubject[%]'' wurde erfolgreich hochgeladen am [%]DateAndTime[%]:
[%]FileList[%]

[%]Signature[%]";
            }
        }

        public string SuccessfulDownloadSubject
        {
            get { return "Datei [%]FileName[%] heruntergeladen von [%]DownloadedByName[%]"; }
        }

        public string SuccessfulDownloadHtmlBody
        {
            get
            {
                // The named-download notice carries [%]DownloadedByName[%]; the anonymous variant
                // further down has no such marker.
                return
                    @"<p>Hallo [%]InitialSenderName[%],</p><p>Datei <strong>[%]FileName[%]</strong> wurde heruntergeladen von [%]DownloadedByName[%] am [%]DateAndTime[%].</p><p>[%]Signature[%]<br /></p>";
            }
        }

        public string SuccessfulDownloadPlainBody
        {
            get
            {
                return
                    @"Hallo [%]InitialSenderName[%],

Datei [%]FileName[%] wurde heruntergeladen von [%]DownloadedByName[%] am [%]DateAndTime[%].

[%]Signature[%]";
            }
        }

        public string FailedUploadSubject
        {
            get { return @"Fehlerhaftes Upload von  [%]TransferSubject[%]"; }
        }

        public string FailedUploadHtmlBody
        {
            get
            {
                // A single [%]FileName[%] marker appears here, so this notice names one failed
                // file, unlike the upload-success notice with its [%]FileList[%].
                return
                    @"<p>Sehr geehrte(r) [%]InitialSenderName[%],</p><p>Ihre Nachricht [%]TransferSubject[%] wurde nicht korrekt versandt, weil die Datei[%]FileName[%] nicht hochgeladen werden konnte.</p><div><p>Bitte laden Sie die Datei erneut hoch.</p></div><div><p> Bei weiteren Problemen, wenden Sie sich bitte gerne an uns.</p></div><div>[%]Signature[%]<br /></div>";
            }
        }

        public string FailedUploadPlainBody
        {
            get
            {
                return @"Sehr geehrte(r) [%]InitialSenderName[%],

Ihre Nachricht [%]TransferSubject[%] wurde nicht korrekt versandt, da die Datei[%]FileName[%] nicht hochgeladen werden konnte.

Bitte versuchen Sie die Datei erneut hochzuladen.

Bei weiteren Problemen, wenden Sie sich bitte gerne an uns.

[%]Signature[%]";
            }
        }

        public string InvitationSubject
        {
            get { return "Einladung von [%]FromName[%]"; }
        }

        public string InvitationHtmlBody
        {
            get
            {
                // Markers with [#] pair a name with text: [%]ToNameGeneric[#]Herr/Frau[%] holds a
                // generic salutation, [%]CreateAccountLink[#]ein Konto [%] holds link text, and
                // [%]OptionalMessage[#]...[%] encloses a whole sentence that contains its own
                // [%]FromName[%]. The [%] after <br /> closes that optional block, so the inner
                // marker has to stay balanced.
                return
                    @"<p>Sehr geehrte(r) [%]ToNameGeneric[#]Herr/Frau[%],</p><p>[%]FromName[%] hat Sie eingeladen[%]CreateAccountLink[#]ein Konto [%] für den sicheren Dateitransfer zu erstellen.</p><p>[%]OptionalMessage[#][%]FromName[%] übermittelte Ihnen auch noch diese Nachricht:<br />[%]</p><div>[%]Signature[%]<br /></div>";
            }
        }

        public string InvitationPlainBody
        {
            get
            {
                return @"Sehr geehrte(r) [%]ToNameGeneric[#]Herr/Frau[%],

[%]FromName[%] hat Sie eingeladen [%]CreateAccountLink[#] ein Konto [%] für den sicheren Dateitransfer zu erstellen.

[%]OptionalMessage[#][%]FromName[%] übermittelte Ihnen auch noch diese Nachricht:[%]

[%]Signature[%]";
            }
        }

        public string PasswordResetSubject
        {
            get { return "Passwort zurücksetzen"; }
        }

        public string PasswordResetHtmlBody
        {
            get
            {
                // The reset notice addresses the user by [%]ToName[%] without a generic fallback,
                // shows the account name through [%]UserName[%] and wraps the link text in
                // [%]ResetPasswordLink[#]...[%].
                return
                    @"<p>Sehr geehrte(r) [%]ToName[%],</p><p>Für Ihr Konto wurde eine Passwortrücksetzung beantragt. Ihr Anwendername ist [%]UserName[%].</p><p>Sie können [%]ResetPasswordLink[#]Ihr Passwort nun zurücksetzen[%].</p><p>Danke</p><div>[%]Signature[%]<br /></div>";
            }
        }

        public string PasswordResetPlainBody
        {
            get
            {
                // The greeting and the first sentence share one source line joined by a run of
                // spaces, and the returned text keeps those spaces as they are.
                return
                    @"Sehr geehrte(r) [%]ToName[%],                                                                                                                           Für Ihr Konto wurde eine Passwortrücksetzung beantragt. Ihr Anwendername ist [%]UserName[%].

Sie können [%]ResetPasswordLink[#]Ihr Passwort nun zurücksetzen[%].

Danke

[%]Signature[%]";
            }
        }

        public string SuccessfulDownloadAnonymousSubject
        {
            get { return "Datei [%]FileName[%] heruntergeladen"; }
        }

        public string SuccessfulDownloadAnonymousHtmlBody
        {
            get
            {
                return
                    @"<p>Hallo [%]InitialSenderName[%],</p><p>Die Datei <strong>[%]FileName[%]</strong> wurde heruntergeladen am [%]DateAndTime[%].</p><div>[%]Signature[%]<br /></div>";
            }
        }

        public string SuccessfulDownloadAnonymousPlainBody
        {
            get
            {
                return @"Hallo [%]InitialSenderName[%],

Die Datei [%]FileName[%] wurde heruntergelden am [%]DateAndTime[%].

[%]Signature[%]";
            }
        }

        public string ActivationSubject
        {
            get { return "Konto Aktivierung"; }
        }

        public string ActivationHtmlBody
        {
            get
            {
                return
                    @"<p>Sehr geehrte(r) [%]ToNameGeneric[#]Herr/Frau[%],</p><p>Ihr Konto wurde erstellt. Sie müssen Ihr Konto noch aktivieren um es nutzen zu können.</p><p>Bitte [%]ActivationLink[#]aktivieren Sie Ihr Konto [%].</p><div>[%]Signature[%]<br /></div>";
            }
        }

        public string ActivationPlainBody
        {
            get
            {
                return
                    @"Sehr geehrte(r) [%]ToNameGeneric[#]Herr/Frau[%],

Yihr Account wurde erstellt. Sie müssen Ihr konto noch aktivieren um es nutzen zu können.

Bitte [%]ActivationLink[#]aktivieren Sie Ihr Konto[%].

[%]Signature[%]";
            }
        }

        public string ReceiveFilesSubject
        {
            get { return @""; }
        }

        public string ReceiveFilesHtmlBody
        {
            get

            {
                // Two optional blocks follow, [%]OptionalMessage[#]...[%] and
                // [%]OptionalFileList[#]...[%]; each holds its lead-in sentence with an inner
                // [%]FromName[%] and ends with the [%] after <br />.
                return
                    @"<p>Hallo,</p><p>[%]OptionalMessage[#][%]FromName[%] hat Ihnen eine Nachricht gesandt:<br />[%]</p><p>[%]OptionalFileList[#][%]FromName[%] hat auch folgende Anhänge ergänzt:<br />[%]</p><div>[%]Signature[%]<br /></div>";
            }
        }

        public string ReceiveFilesPlainBody
        {
            get
            {
                // In the plain form the closing [%] of each optional block stands on its own line,
                // so the line break before it lies inside the block.
                return @"Hallo,

[%]OptionalMessage[#][%]FromName[%] hat Ihnen eine Nachricht gesandt:
[%]

[%]OptionalFileList[#][%]FromName[%] hat auch folgende Anhänge ergänzt:
[%]

[%]Signature[%]";
            }
        }

        /// <summary>
        ///   Assumes that text to index is unescaped.
        /// </summary>
        public override string FromKey(object key)
        {
            // A null key or an empty string yields null instead of text; only string keys are
            // tested for emptiness.
            if (key == null || (key.GetType() == typeof(string) && string.IsNullOrEmpty((string)key)))
            {
                return null;
            }

            // Enum keys are looked up as type name plus value name, so value Bar of an enum Foo
            // becomes FooBar; any other key uses its ToString text. Only the switch uses
            // sectionName, the two checks below read the raw ToString.
            string sectionName = key.GetType().IsEnum ? key.GetType().Name + key.ToString() : key.ToString();

            // Text with { or [ goes to FromKeyedString before any other test, so a sentence like
            // "Upload {0} fertig" takes this path rather than the space check.
            if (key.ToString().Contains("{") || key.ToString().Contains("["))
            {
                return FromKeyedString(key.ToString());
            }

            // Text with an inner space is returned unchanged. Trim serves only this test: "
            // ActivationSubject " has no inner space, reaches the switch untrimmed, matches no
            // label and goes to the base class.
            if (key.ToString().Trim().Contains(' '))
            {
                return key.ToString();
            }

            // Matching is exact and case-sensitive, so "activationsubject" falls to the default
            // branch.
            switch (sectionName)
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
                    // Unknown names are resolved by LocalizationDe.FromKey, which receives the
                    // original key rather than sectionName.
                    return base.FromKey(key);
            }
        }
    }
}
