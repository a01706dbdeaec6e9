/*
 * Gives CUser rows a provider-bound facade: each method hands the inherited data access provider
 * to the matching static CUser member or constructor and returns its result unchanged.
 */
using System.Collections.Generic;
using ObdeRen.DataAccess;
using PRILEVEX.DataLayer.Schema;
using PRILEVEX.DataLayer.Schema.Types;

namespace PRILEVEX.DataLayer.Providers
{
    public class CUserProvider : DataAccessAware
    {
        public CUserProvider(DataAccessProvider dataProvider)
            : base(dataProvider)
        {
        }
        #region Virtual Methods

        public virtual CUser GetById(int id)
        {
            return CUser.GetById(id, underlyingDataAccessProvider);
        }

        public virtual List<CUser> GetAll()
        {
            return CUser.GetAll(underlyingDataAccessProvider);
        }

        public virtual void Delete(int id)
        {
            CUser.Delete(id, underlyingDataAccessProvider);
        }

        public virtual CUser Create()
        {
            return new CUser(underlyingDataAccessProvider);
        }

        public virtual CUser Create(
            string userName,
            string passwordHash)
        {
            // 0 fills the first constructor argument, ahead of the two caller values; the CUser is
            // built in memory, with no insert call here.
            return new CUser(
                0,
                userName,
                passwordHash,
                underlyingDataAccessProvider);
        }
        #endregion

        #region GetByX methods
        /// <summary>
        /// The caller passes an already computed hash; this method does no hashing of its own and
        /// only forwards both strings.
        /// </summary>
        public virtual List<CUser> GetByUserNameAndPasswordHash(string userName, string passwordHash)
        {
            return CUser.GetByUserNameAndPasswordHash(userName, passwordHash, underlyingDataAccessProvider);
        }

        #endregion
    }
}
