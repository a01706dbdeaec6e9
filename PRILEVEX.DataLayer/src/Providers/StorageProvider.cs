/*
 * Handles Storage rows: virtual members forward to static Storage members or constructors with the
 * inherited data access provider, and a separate Create overload builds storage from an access
 * mode and credentials instead of a connection string. Storages can be listed per agent id.
 */
using System.Collections.Generic;
using ObdeRen.DataAccess;
using PRILEVEX.DataLayer.Schema;
using PRILEVEX.DataLayer.Schema.Types;

namespace PRILEVEX.DataLayer.Providers
{
    public class StorageProvider : DataAccessAware
    {
        public StorageProvider(DataAccessProvider dataProvider)
            : base(dataProvider)
        {
        }
        #region Virtual Methods

        public virtual Storage GetById(int id)
        {
            return Storage.GetById(id, underlyingDataAccessProvider);
        }

        public virtual List<Storage> GetAll()
        {
            return Storage.GetAll(underlyingDataAccessProvider);
        }

        public virtual void Delete(int id)
        {
            Storage.Delete(id, underlyingDataAccessProvider);
        }

        public virtual Storage Create()
        {
            return new Storage(underlyingDataAccessProvider);
        }

        public virtual Storage Create(
            string name,
            string basePath,
            string description,
            int savePriority,
            int agentId,
            string connectionString)
        {
            // This overload takes a connection string and puts a literal 0 before the other
            // values; the storage is constructed, with no insert call here.
            return new Storage(
                0,
                name,
                basePath,
                description,
                savePriority,
                agentId,
                connectionString,
                underlyingDataAccessProvider);
        }
        #endregion

        #region GetByX methods
        public virtual List<Storage> GetByAgentId(int agentId)
        {
            return Storage.GetByAgentId(agentId, underlyingDataAccessProvider);
        }

        #endregion
        /// <summary>
        /// Unlike the other members this overload is not virtual, so subclasses cannot replace it.
        /// It calls a different Storage constructor with no leading 0, passing access mode, user,
        /// password and domain, and reads the provider through the UnderlyingDataAccessProvider
        /// property.
        /// </summary>
        public Storage Create(
            string name,
            string basePath,
            string description,
            int savePriority,
            int agentId,
            StorageAccessMode accessMode,
            string user,
            string password,
            string domain)
        {
            return new Storage(
                name,
                basePath,
                description,
                savePriority,
                agentId,
                accessMode,
                user,
                password,
                domain,
                this.UnderlyingDataAccessProvider);
        }
    }
}
