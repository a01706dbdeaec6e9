/*
 * Declares the texts describing file expiration and download limits. These cover remaining
 * downloads, how many files can no longer be downloaded, time left until files expire, expired
 * states, and the labels of the expiration editing tabs. Several members are sentence pieces such
 * as Each, Anymore and PerRecipient. The methods take counts or times as object arguments.
 */
using System.Linq.Expressions;

namespace PRILEVEX.Localization
{
    public interface IExpirationLocalization : ILocalization, ILocalizationBase
    {
        // GENERATED CODE //
			
        string FilesInTransferHave { get; }
        string FileInTransferHas { get; }
        string RemainingDownloadsInterval(object minDownloads, object maxDownloads);
        string RemainingDownloads(object downloads);
        string Each { get; }
        string PerRecipient { get; }
        string OneFileCannotBeDownloaded { get; }
        string FilesCannotBeDownloaded(object amount);
        string Anymore { get; }
        string ByOneRecipient { get; }
        string ByRecipients(object amount);
        string NoFileCanBeDownloaded { get; }
        string FileCannotBeDownloaded { get; }
        string Estimated { get; }
        string FilesExpireIn(object fileCount, object remainingTime);
        string FilesExpireInBetween(object fileCount, object minRemainingTime, object maxRemainingTime);
        /// <summary>
        /// Day, Days and Day_s(howMany), like the Hour and Minute triples below, match what
        /// ResourceRecord.CreatePluralRecords builds for a key ending in (s); its chooser picks the
        /// singular only when howMany converts to the string "1".
        /// </summary>
        string Day { get; }
        string Days { get; }
        string Day_s(object howMany);
        string Hour { get; }
        string Hours { get; }
        string Hour_s(object howMany);
        string Minute { get; }
        string Minutes { get; }
        string Minute_s(object howMany);
        string OneFileAlreadyExpired { get; }
        string FilesAlreadyExpired(object amount);
        string AllFilesExpired { get; }
        string FileExpired { get; }
        string Add { get; }
        string DownloadsPerRecipient { get; }
        string AvailableDownloads { get; }
        string AvailableDownloadsPerRecipient { get; }
        string ChangeExpirationDateTo { get; }
        string RemainingTime { get; }
        string Expired { get; }
        /// <summary>
        /// These names match what ResourceRecord.ExtractIsEnum makes of a dotted key: the part
        /// before the dot, here ExpireDateOptionsEnum, is joined to the member name.
        /// </summary>
        string ExpireDateOptionsEnumExpireDateOn { get; }
        string ExpireDateOptionsEnumExpireDateIn { get; }
        string ExpireDateOptionsEnumExpireDateExtendBy { get; }
        string ExpirationTab { get; }
        string DownloadLimitTab { get; }
        string PhysicallyDeleted { get; }
        string FileIsPurged { get; }
    }
}
