/*
 * Forwards Company lookups, deletion, alias search and construction to static Company members,
 * each time supplying the data access provider inherited from DataAccessAware. No state is kept
 * besides that provider, and each method that returns a value passes on the Company call's result
 * unchanged.
 */
using System;
using System.Collections.Generic;
using ObdeRen.DataAccess;
using PRILEVEX.DataLayer.Schema;
using PRILEVEX.DataLayer.Schema.Types;

namespace PRILEVEX.DataLayer.Providers
{
    public class CompanyProvider : DataAccessAware
    {
        public CompanyProvider(DataAccessProvider dataProvider)
            : base(dataProvider)
        {
        }
        #region Virtual Methods

        public virtual Company GetById(long id)
        {
            return Company.GetById(id, underlyingDataAccessProvider);
        }

        public virtual List<Company> GetAll()
        {
            return Company.GetAll(underlyingDataAccessProvider);
        }

        public virtual void Delete(int id)
        {
            Company.Delete(id, underlyingDataAccessProvider);
        }

        public virtual Company Create()
        {
            return new Company(underlyingDataAccessProvider);
        }

        public virtual Company Create(
            string name,
            string alias,
            DataAccessConnectorType driver,
            string connectionString,
            PRILEVEX.DataLayer.Schema.Types.MetaDataState availabilityState,
            System.DateTime dateCreated,
            System.DateTime lastModify)
        {
            // Besides the seven caller values, the constructor receives a literal 0 first and the
            // provider last; both dates come from the caller rather than being set here, and no
            // insert call is made.
            return new Company(
                0,
                name,
                alias,
                driver,
                connectionString,
                availabilityState,
                dateCreated,
                lastModify,
                underlyingDataAccessProvider);
        }
        #endregion

        #region GetByX methods
        /// <summary>
        /// Returns a list, so the caller handles zero or several matches for one alias.
        /// </summary>
        public virtual List<Company> GetByAlias(string alias)
        {
            return Company.GetByAlias(alias, underlyingDataAccessProvider);
        }

        #endregion
    }
}
