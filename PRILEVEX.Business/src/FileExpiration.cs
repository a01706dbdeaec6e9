using System;
using System.Linq;
using PRILEVEX.DataLayer.Schema;
using PRILEVEX.DataLayer.Schema.Types;

namespace PRILEVEX.Business
{
    /// <summary>
    /// Encapsulates logic used to determine whether a MFT File is Expired or not.
    /// Expired files are not to be made available for download, and are to be removed from MFT.
    /// </summary>
    public class FileExpiration
    {
        public FileExpiration(File file)
        {
            File = file;
        }

        public File File { get; set; }

        /// <summary>
        /// Determines whether the given File is expired or not.
        /// Expired means that the File has Expired by one of the criteria: Has passed expiration date, the maximum number of downloads has been reached.
        /// </summary>
        /// <param name="file"></param>
        /// <param name="downloadAuthenticationMode">Whether File has storage authentication or not</param>
        /// <param name="now">Optional. Indicates the DateTime to be considered for expiration calculation purposes.
        /// If not given the computer system's Now will be used, otherwise this parameter is needed for unit test purposes since
        /// database VS, unit test VS and underlying business logic VS methods can all call StorageExpiration.IsExpired at different times.
        /// </param>
        /// <returns></returns>
        public static bool IsExpired(File file, DownloadAuthenticationMode downloadAuthenticationMode, DateTime now = default(DateTime))
        {
            // A caller that passes no time gets default(DateTime), which is replaced by the local
            // clock; an explicit DateTime.MinValue is treated the same way.
            if (now == default(DateTime))
            {
                now = DateTime.Now;
            }

            var fileExpiration = new FileExpiration(file);
            bool finalResult;

            // Every mode other than StandardAuthentication takes the per-user path, so a new enum
            // value would be checked per user.
            if (downloadAuthenticationMode == DownloadAuthenticationMode.StandardAuthentication)
            {
                finalResult = fileExpiration.IsExpiredWithStandardAuth(now);
            }
            else
            {
                // One count of used secure downloads per download record is passed on; the limit
                // is then judged per user, not on a total.
                var usedDownloadsForAllUsers = file.GetAllDownloads().Select(dld => dld.UsedSecureDownloads);
                finalResult = fileExpiration.IsExpiredWithAdvancedAuth(now, usedDownloadsForAllUsers);
            }

            return finalResult;
        }

        /// <summary>
        /// Determines whether the given DateTime exceeds, or is Expired on, the File Expiration Date.
        /// </summary>
        /// <param name="now"></param>
        /// <returns></returns>
        public bool IsExpiredByDate(DateTime now)
        {
            // A file counts as expired from the exact moment of its expiration date, not only
            // after it.
            return File.ExpirationDate <= now;
        }

        /// <summary>
        /// Determines whether the given File is expired or not.
        /// Expired means that the File has Expired by one of the criteria: Has passed expiration date, the maximum number of downloads has been reached.
        /// </summary>
        /// <param name="now"></param>
        /// <returns></returns>
        public bool IsExpiredWithStandardAuth(DateTime now)
        {
            // The date check comes first, so a file past its date is expired whatever its download
            // counts are.
            if (IsExpiredByDate(now))
            {
                return true;
            }
            
            var checkDownloadLimit = new CheckDownloadLimit(DownloadAuthenticationMode.StandardAuthentication, File);
            return checkDownloadLimit.IsDownloadLimitNoAuthentication();
        }

        /// <summary>
        /// Determines whether the given File is expired or not.
        /// Expired means that the File has Expired by one of the criteria: Has passed expiration date, the maximum number of downloads has been reached.
        /// </summary>
        /// <param name="now"></param>
        /// <param name="usedDownloadsForAllUsers">The in AdvancedAuthentication mode, the number of used downloads per user is important, as the maximum
        /// number of downloads setting is interpreted as the maximum number of downloads per user, rather than the aggregated number of downloads
        /// for all users.</param>
        /// <returns></returns>
        public bool IsExpiredWithAdvancedAuth(DateTime now, System.Collections.Generic.IEnumerable<int> usedDownloadsForAllUsers)
        {
            // The date check comes first here too, so the per-user counts are only read while the
            // file is still within its date.
            if (IsExpiredByDate(now))
            {
                return true;
            }

            var checkDownloadLimit = new CheckDownloadLimit(DownloadAuthenticationMode.AdvancedAuthentication, File);
            return checkDownloadLimit.IsDownloadLimitAdvancedAuthentication(usedDownloadsForAllUsers);
        }
    }
}
