/*
 * Routes Download queries and construction through static Download members, each receiving the
 * data access provider held by the DataAccessAware base. Two filtered lookups cover a single file
 * and a file paired with an email id; both return lists rather than single rows.
 */
using System.Collections.Generic;
using ObdeRen.DataAccess;
using PRILEVEX.DataLayer.Schema;
using PRILEVEX.DataLayer.Schema.Types;

namespace PRILEVEX.DataLayer.Providers
{
    public class DownloadProvider : DataAccessAware
    {
        public DownloadProvider(DataAccessProvider dataProvider)
            : base(dataProvider)
        {
        }
        #region Virtual Methods

        public virtual Download GetById(long id)
        {
            return Download.GetById(id, underlyingDataAccessProvider);
        }

        public virtual List<Download> GetAll()
        {
            return Download.GetAll(underlyingDataAccessProvider);
        }

        public virtual void Delete(int id)
        {
            Download.Delete(id, underlyingDataAccessProvider);
        }

        public virtual Download Create()
        {
            return new Download(underlyingDataAccessProvider);
        }

        public virtual Download Create(
            long fileId,
            int usedSecureDownloads,
            long emailId,
            PRILEVEX.DataLayer.Schema.Types.AvailabilityState fileAvailabilityState)
        {
            // usedSecureDownloads is taken as given, with no range check here; a literal 0 is the
            // first constructor argument and no insert call follows.
            return new Download(
                0,
                fileId,
                usedSecureDownloads,
                emailId,
                fileAvailabilityState,
                underlyingDataAccessProvider);
        }
        #endregion

        #region GetByX methods
        /// <summary>
        /// Parameter order here is email id then file id, and that order is kept in the forwarded
        /// call.
        /// </summary>
        public virtual List<Download> GetByEmailIdAndFileId(long emailId, long fileId)
        {
            return Download.GetByEmailIdAndFileId(emailId, fileId, underlyingDataAccessProvider);
        }

        public virtual List<Download> GetByFileId(long fileId)
        {
            return Download.GetByFileId(fileId, underlyingDataAccessProvider);
        }

        #endregion
    }
}
