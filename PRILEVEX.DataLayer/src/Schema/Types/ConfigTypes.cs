namespace PRILEVEX.DataLayer.Schema.Types
{
    // In a group of aliases the numbered name must be the one Enum.ToString() returns under Mono
    // (names are stored and localized); that depends on the whole list, so recheck after a change.

    /// <summary>
    /// Names of mftConfig rows. The name is stored through ToString(), so every alias reads and
    /// writes the same row.
    /// </summary>
    public enum ConfigEntries
    {
        DbVersion,
        CompanyAlias,
        // The tenant's secret shared with the mail agents.
        AuthKey = ServerKey, InAgentSharedSecretKey = ServerKey, ServerKey = 2,
        BaseUrl,
        ReplacedImageUrl = 4, ReplacedImageURL = ReplacedImageUrl,
        UmServiceSocket,
        CodataDomain,
        TenantDefaults,
        Smtp,
        ActiveDirectory,
        TransferSettings,
        InstallSetup,
        RetentionPolicy,
        // Config.GetLicenseConfig<T> looks these up by the type name of T.
        UserLicense,
        AgentLicense,
        WidgetLicense
    }

    /// <summary>
    /// Keys of the codata TenantDefaults config; no caller reads one yet.
    /// </summary>
    public enum TenantDefaultFields
    {
    }

    /// <summary>
    /// mftCompany.availabilityState (TINYINT).
    /// </summary>
    public enum MetaDataState : byte
    {
        Disabled = 0,
        Enabled = 1
    }

    /// <summary>
    /// mftTenantSubscription.mode (INT): a plan on offer.
    /// </summary>
    public enum SubscriptionMode
    {
        PlanOffer = 1, Selling = PlanOffer
    }

    /// <summary>
    /// mftPendingFileDeletion.lastFailedAttemptReason (INT); no caller names a value.
    /// </summary>
    public enum FileDeleteFailedReason
    {
    }

    /// <summary>
    /// mftFileLog.info (INT); no caller names a value.
    /// </summary>
    public enum FileLogInfo
    {
    }
}
