/*
 * Wraps the static CompanyDetails operations so callers work through an instance holding the
 * inherited data access provider; each method is a one-line forward, and all are virtual so a
 * subclass can swap any of them.
 */
using System.Collections.Generic;
using ObdeRen.DataAccess;
using PRILEVEX.DataLayer.Schema;
using PRILEVEX.DataLayer.Schema.Types;

namespace PRILEVEX.DataLayer.Providers
{
    public class CompanyDetailsProvider : DataAccessAware
    {
        public CompanyDetailsProvider(DataAccessProvider dataProvider)
            : base(dataProvider)
        {
        }
        #region Virtual Methods

        public virtual CompanyDetails GetById(int id)
        {
            return CompanyDetails.GetById(id, underlyingDataAccessProvider);
        }

        public virtual List<CompanyDetails> GetAll()
        {
            return CompanyDetails.GetAll(underlyingDataAccessProvider);
        }

        public virtual void Delete(int id)
        {
            CompanyDetails.Delete(id, underlyingDataAccessProvider);
        }

        public virtual CompanyDetails Create()
        {
            return new CompanyDetails(underlyingDataAccessProvider);
        }

        public virtual CompanyDetails Create(
            long tenantId,
            string details)
        {
            // The tenantId and details pair follow a literal 0 in the constructor call; the object
            // is only constructed, and storing it is left to the caller.
            return new CompanyDetails(
                0,
                tenantId,
                details,
                underlyingDataAccessProvider);
        }
        #endregion
    }
}
