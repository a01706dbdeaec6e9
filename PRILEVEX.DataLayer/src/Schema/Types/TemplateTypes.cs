namespace PRILEVEX.DataLayer.Schema.Types
{
    // In a group of aliases the numbered name must be the one Enum.ToString() returns under Mono
    // (names are stored and localized); that depends on the whole list, so recheck after a change.

    /// <summary>
    /// mftTemplates.type (TINYINT). The second name of a value is the older name of the same
    /// mail (Templates' merge field lists, the web UI); the merge fields each default body uses
    /// match. The installer's empty Email template is the signature.
    /// </summary>
    public enum TemplateType : byte
    {
        ConfirmationAccount = Activation, Activation = 1,
        FailedUpload = 2, AuthenticationGuestUpload = FailedUpload,
        Invitation = 3, AuthenticationUser = Invitation,
        PasswordReset = 4, ConfirmationResetPassword = PasswordReset,
        AuthenticationGuestRegular = ReceiveFiles, ReceiveFiles = 5, NewTransferDelivered = ReceiveFiles,
        SuccessfulDownload = 6, Delivered = SuccessfulDownload,
        SuccessfulDownloadAnonymous = 7,
        SuccessfulUpload = 8, Upload = SuccessfulUpload,
        Email = Signature, Signature = 9,
        Encryption = 10,
        DownloadLinkExpired = 11
    }

    /// <summary>
    /// Default templates are the installed texts; Active (Custom) ones are edited and sent.
    /// </summary>
    public enum TemplateMode : byte
    {
        Default = 0,
        Active = 1, Custom = Active
    }
}
