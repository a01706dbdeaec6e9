/*
 * Offers FileLog retrieval, deletion and construction, each a single forward to a static FileLog
 * member or constructor with the inherited data access provider appended. It adds no filtered
 * lookups beyond GetById and GetAll.
 */
using System;
using System.Collections.Generic;
using ObdeRen.DataAccess;
using PRILEVEX.DataLayer.Schema;
using PRILEVEX.DataLayer.Schema.Types;

namespace PRILEVEX.DataLayer.Providers
{
    public class FileLogProvider : DataAccessAware
    {
        public FileLogProvider(DataAccessProvider dataProvider)
            : base(dataProvider)
        {
        }
        #region Virtual Methods

        public virtual FileLog GetById(long id)
        {
            return FileLog.GetById(id, underlyingDataAccessProvider);
        }

        public virtual List<FileLog> GetAll()
        {
            return FileLog.GetAll(underlyingDataAccessProvider);
        }

        public virtual void Delete(int id)
        {
            FileLog.Delete(id, underlyingDataAccessProvider);
        }

        public virtual FileLog Create()
        {
            return new FileLog(underlyingDataAccessProvider);
        }

        public virtual FileLog Create(
            long fileId,
            PRILEVEX.DataLayer.Schema.Types.FileLogInfo info,
            System.DateTime date,
            long emailId)
        {
            // The date is whatever the caller passes, not the current time; a literal 0 leads the
            // argument list and the entry is only built, with no insert call here.
            return new FileLog(
                0,
                fileId,
                info,
                date,
                emailId,
                underlyingDataAccessProvider);
        }
        #endregion
    }
}
