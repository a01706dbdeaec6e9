using System;
using System.Linq;
using System.Collections.Generic;
using PRILEVEX.DataLayer.Schema;
using PRILEVEX.DataLayer.Schema.Types;

namespace PRILEVEX.Business
{
    public class CheckDownloadLimit
    {
        public CheckDownloadLimit(DownloadAuthenticationMode authenticationMode, File file)
        {
            AuthenticationMode = authenticationMode;
            File = file;
        }

        public DownloadAuthenticationMode AuthenticationMode { get; set;  }
        public File File { get; set;  }

        /// <summary>
        /// Gets if the file will usually remain for indefinite time, or it will be deleted due to having reached the maximum number of downloads.
        /// This value does not determine whether the file is expired or not. Just determine if download limit is being checked against File or not.
        /// </summary>
        /// <returns></returns>
        public bool IsDownloadLimitNoAuthentication()
        {
            // Per-user limits cannot be judged from the file's single direct-download counter, so
            // this mode is refused.
            if (AuthenticationMode == DownloadAuthenticationMode.AdvancedAuthentication)
            {
                throw new InvalidOperationException("Method was called with advanced authentication");
            }

            // The limit is reached once the total equals the maximum; for example, with a maximum
            // of 3, a third download expires the file. A maximum of zero expires it at once.
            return File.UsedDirectDownloads >= File.MaxDownloads;
        }

        /// <summary>
        /// The in AdvancedAuthentication mode, the number of used downloads per user is important, as the maximum
        /// number of downloads setting is interpreted as the maximum number of downloads per user, rather than the aggregated number of downloads
        /// for all users.
        /// </summary>
        /// <param name="usedDownloadsForAllUsers"></param>
        /// <returns></returns>
        /// <exception cref="InvalidOperationException"></exception>
        public bool IsDownloadLimitAdvancedAuthentication(IEnumerable<int> usedDownloadsForAllUsers)
        {
            // In standard mode the per-user counts are ignored and the file's total is used
            // instead.
            if (AuthenticationMode == DownloadAuthenticationMode.StandardAuthentication)
            {
                return IsDownloadLimitNoAuthentication();
            }

            // The limit holds only when every user has reached the maximum; for example, with a
            // maximum of 2, counts {2, 1} are not expired. An empty sequence makes All return
            // true, so a file with no download records counts as having reached its limit.
            return usedDownloadsForAllUsers.All(usedDownloadsByUser => usedDownloadsByUser >= File.MaxDownloads);
        }
    }
}
