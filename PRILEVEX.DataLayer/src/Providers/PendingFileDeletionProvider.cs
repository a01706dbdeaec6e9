/*
 * Provides PendingFileDeletion retrieval, deletion and construction, each method forwarding to the
 * matching static PendingFileDeletion member or constructor with the inherited data access
 * provider. There are no filtered lookups, so finding entries for a given file or storage through
 * this class means going through GetAll.
 */
using System;
using System.Collections.Generic;
using ObdeRen.DataAccess;
using PRILEVEX.DataLayer.Schema;
using PRILEVEX.DataLayer.Schema.Types;

namespace PRILEVEX.DataLayer.Providers
{
    public class PendingFileDeletionProvider : DataAccessAware
    {
        public PendingFileDeletionProvider(DataAccessProvider dataProvider)
            : base(dataProvider)
        {
        }
        #region Virtual Methods

        public virtual PendingFileDeletion GetById(int id)
        {
            return PendingFileDeletion.GetById(id, underlyingDataAccessProvider);
        }

        public virtual List<PendingFileDeletion> GetAll()
        {
            return PendingFileDeletion.GetAll(underlyingDataAccessProvider);
        }

        public virtual void Delete(int id)
        {
            PendingFileDeletion.Delete(id, underlyingDataAccessProvider);
        }

        public virtual PendingFileDeletion Create()
        {
            return new PendingFileDeletion(underlyingDataAccessProvider);
        }

        public virtual PendingFileDeletion Create(
            string fileGuid,
            int failedDeleteAttempts,
            PRILEVEX.DataLayer.Schema.Types.FileDeleteFailedReason lastFailedAttemptReason,
            int storageId,
            System.DateTime lastAttemptDate)
        {
            // All five tracking values, including the failed attempt count and last attempt date,
            // come from the caller unchanged; a literal 0 goes first and no insert call is made
            // here.
            return new PendingFileDeletion(
                0,
                fileGuid,
                failedDeleteAttempts,
                lastFailedAttemptReason,
                storageId,
                lastAttemptDate,
                underlyingDataAccessProvider);
        }
        #endregion
    }
}
