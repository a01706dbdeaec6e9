/*
 * Declares the default texts of notification emails: successful and failed uploads, downloads
 * (including anonymous downloads), invitations, password resets, activation and received files.
 * Each of the eight messages comes as a subject, an HTML body and a plain-text body.
 */
using System.Linq.Expressions;

namespace PRILEVEX.Localization
{
    public interface IDefaultTemplatesLocalization : ILocalization, ILocalizationBase
    {
        // GENERATED CODE //
			
        string SuccessfulUploadSubject { get; }
        /// <summary>
        /// All eight templates follow the subject, HTML body, plain body order, so adding a
        /// template means adding all three members.
        /// </summary>
        string SuccessfulUploadHtmlBody { get; }
        string SuccessfulUploadPlainBody { get; }
        string SuccessfulDownloadSubject { get; }
        string SuccessfulDownloadHtmlBody { get; }
        string SuccessfulDownloadPlainBody { get; }
        string FailedUploadSubject { get; }
        string FailedUploadHtmlBody { get; }
        string FailedUploadPlainBody { get; }
        string InvitationSubject { get; }
        string InvitationHtmlBody { get; }
        string InvitationPlainBody { get; }
        string PasswordResetSubject { get; }
        string PasswordResetHtmlBody { get; }
        string PasswordResetPlainBody { get; }
        string SuccessfulDownloadAnonymousSubject { get; }
        string SuccessfulDownloadAnonymousHtmlBody { get; }
        string SuccessfulDownloadAnonymousPlainBody { get; }
        string ActivationSubject { get; }
        string ActivationHtmlBody { get; }
        string ActivationPlainBody { get; }
        string ReceiveFilesSubject { get; }
        string ReceiveFilesHtmlBody { get; }
        string ReceiveFilesPlainBody { get; }
    }
}
