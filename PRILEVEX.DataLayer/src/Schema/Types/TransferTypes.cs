namespace PRILEVEX.DataLayer.Schema.Types
{
    // In a group of aliases the numbered name must be the one Enum.ToString() returns under Mono
    // (names are stored and localized); that depends on the whole list, so recheck after a change.

    /// <summary>
    /// Availability of a transfer, a file or a recipient's download row (INT).
    /// </summary>
    public enum AvailabilityState
    {
        Unknown = 0,
        // Created and not sent; widget transfers left so are cleaned up.
        ComposingButNotSaved = 1, NotReady = ComposingButNotSaved,
        // A draft saved by the user.
        Normal = 2,
        // Sent and waiting for the upload manager.
        QueuedForProcessing = 3, Queued = QueuedForProcessing, Incomplete = QueuedForProcessing, LocalServer = QueuedForProcessing,
        Processing = BeingProcessed, Uploading = BeingProcessed, BeingProcessed = 4,
        // Downloadable; a restored transfer whose files are all there.
        Present = Available, Available = 5, TransferFinishedAllFilesAreThere = Available,
        TransferFinishedSomeFilesAreMissing = Partial, Partial = 6,
        DeletedByUser = Deleted, MarkedForDeletion = Deleted, Deleted = 7,
        Removing = 8,
        BeingRestored = 9
    }

    /// <summary>
    /// mftFile.processingState (INT). The upload manager runs checksum, upload from the source
    /// agent, scan and upload to permanent storage in turn; each stage picks up the state the
    /// previous one ends with, so a stage's end and the next stage's start are one value.
    /// </summary>
    public enum ProcessingState
    {
        Queued = Uploading, Uploading = 0,
        Initializing = WaitingForInitialSynchronization, Pending = WaitingForInitialSynchronization, WaitingForInitialSynchronization = 1,
        WaitingForChecksum = 2,
        WaitingForChecksumRetry = 3,
        UploadFromAgentPending = 4, WaitingForSearchText = UploadFromAgentPending,
        UploadFromAgent = 5,
        UploadFromAgentFailed = 6,
        SearchTextExtracted = UploadFromAgentCompleted, UploadFromAgentCompleted = 7,
        WaitingForScan = 8,
        WaitingForScanRetry = 9,
        UploadToPermanentStoragePending = 10, WaitingForUpload = UploadToPermanentStoragePending,
        UploadToPermanentStorage = 11,
        UploadToPermanentStorageFailed = 12,
        UploadToPermanentStorageCompleted = 13, ReceiverMoved = UploadToPermanentStorageCompleted
    }

    /// <summary>
    /// The processing states as shown to users.
    /// </summary>
    public enum GenericProcessingState
    {
        QueuedForTransferToServer,
        CalculatingChecksum,
        ChecksumFailed,
        TransferringToServer,
        TransferToServerFailed,
        WaitingForScan,
        Scanning,
        ScanFailed,
        QueuedForTransferToFileStorage,
        TransferringToFileStorage,
        TransferToFileStorageFailed,
        Available
    }

    public static class ProcessingStateExtensions
    {
        public static bool IsProcessingError(this ProcessingState state)
        {
            return state == ProcessingState.WaitingForChecksumRetry || state == ProcessingState.UploadFromAgentFailed
                || state == ProcessingState.WaitingForScanRetry || state == ProcessingState.UploadToPermanentStorageFailed;
        }

        public static GenericProcessingState ToMoreGenericState(this ProcessingState state)
        {
            switch (state)
            {
                case ProcessingState.WaitingForInitialSynchronization:
                case ProcessingState.WaitingForChecksum: return GenericProcessingState.CalculatingChecksum;
                case ProcessingState.WaitingForChecksumRetry: return GenericProcessingState.ChecksumFailed;
                case ProcessingState.UploadFromAgent: return GenericProcessingState.TransferringToServer;
                case ProcessingState.UploadFromAgentFailed: return GenericProcessingState.TransferToServerFailed;
                case ProcessingState.UploadFromAgentCompleted: return GenericProcessingState.WaitingForScan;
                case ProcessingState.WaitingForScan: return GenericProcessingState.Scanning;
                case ProcessingState.WaitingForScanRetry: return GenericProcessingState.ScanFailed;
                case ProcessingState.UploadToPermanentStoragePending: return GenericProcessingState.QueuedForTransferToFileStorage;
                case ProcessingState.UploadToPermanentStorage: return GenericProcessingState.TransferringToFileStorage;
                case ProcessingState.UploadToPermanentStorageFailed: return GenericProcessingState.TransferToFileStorageFailed;
                case ProcessingState.UploadToPermanentStorageCompleted: return GenericProcessingState.Available;
                default: return GenericProcessingState.QueuedForTransferToServer;
            }
        }
    }

    /// <summary>
    /// Who may download a transfer's files (INT): anyone with the link, counted per file, or
    /// signed-in recipients only, counted per recipient.
    /// </summary>
    public enum DownloadAuthenticationMode
    {
        Standard = StandardAuthentication, None = StandardAuthentication, StandardAuthentication = 0,
        AdvancedAuthentication = 1, Password = AdvancedAuthentication
    }

    public static class DownloadAuthenticationModeExtensions
    {
        public static bool IsAdvancedAuthentication(this DownloadAuthenticationMode mode)
        {
            return mode == DownloadAuthenticationMode.AdvancedAuthentication;
        }

        public static bool IsStandardAuthentication(this DownloadAuthenticationMode mode)
        {
            return !mode.IsAdvancedAuthentication();
        }

        public static bool RequiresAuthentication(this DownloadAuthenticationMode mode)
        {
            return mode.IsAdvancedAuthentication();
        }
    }

    /// <summary>
    /// When the sender is mailed about downloads.
    /// </summary>
    public enum DownloadNotice : byte
    {
        None = 0,
        FirstDownload = 1,
        EveryDownload = 2
    }

    /// <summary>
    /// Computed by the transfer and file view procedures (TINYINT); NULL reads as Unknown.
    /// </summary>
    public enum ExpirationStatus : byte
    {
        NotExpired = 0,
        AlmostExpired = ExpiresSoon, ExpiresSoon = 1,
        Expired = 2,
        Unknown = 3,
        PartiallyExpired = 4
    }

    /// <summary>
    /// mftWidget.availabilityState (INT).
    /// </summary>
    public enum WidgetAvailabilityState
    {
        Unavailable = Disabled, Disabled = 0,
        Enabled = 1, Available = Enabled
    }
}
