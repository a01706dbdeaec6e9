/*
 * Exposes Schema.Search records through a provider-bound instance, with the namespace alias making
 * Search here mean Schema.Search over any same-named imported type. Each method forwards to the
 * matching static Search member or constructor, adding the inherited data access provider.
 */
using System.Collections.Generic;
using ObdeRen.DataAccess;
using PRILEVEX.DataLayer.Schema;
using PRILEVEX.DataLayer.Schema.Types;

namespace PRILEVEX.DataLayer.Providers
{
    using Search = Schema.Search;

    public class SearchProvider : DataAccessAware
    {
        public SearchProvider(DataAccessProvider dataProvider)
            : base(dataProvider)
        {
        }
        #region Virtual Methods

        public virtual Search GetById(long id)
        {
            return Search.GetById(id, underlyingDataAccessProvider);
        }

        public virtual List<Search> GetAll()
        {
            return Search.GetAll(underlyingDataAccessProvider);
        }

        public virtual void Delete(int id)
        {
            Search.Delete(id, underlyingDataAccessProvider);
        }

        public virtual Search Create()
        {
            return new Search(underlyingDataAccessProvider);
        }

        public virtual Search Create(
            long filesTransferId,
            string subject,
            string body,
            string sender,
            string recipient,
            string filename,
            string state)
        {
            // Subject, body, sender, recipient, filename and state are passed as plain strings
            // after a literal 0; no trimming or validation happens before construction.
            return new Search(
                0,
                filesTransferId,
                subject,
                body,
                sender,
                recipient,
                filename,
                state,
                underlyingDataAccessProvider);
        }
        #endregion

        #region GetByX methods
        /// <summary>
        /// state is a plain string here, not an enum, and is forwarded unchanged.
        /// </summary>
        public virtual List<Search> GetByState(string state)
        {
            return Search.GetByState(state, underlyingDataAccessProvider);
        }

        #endregion
    }
}
