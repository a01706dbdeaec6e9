/*
 * Supplies RuleFolder retrieval, deletion and construction, each one line that calls the matching
 * static RuleFolder member or constructor with the inherited data access provider. No filtered
 * lookups exist, so children of a folder are not queried through this class.
 */
using System.Collections.Generic;
using ObdeRen.DataAccess;
using PRILEVEX.DataLayer.Schema;
using PRILEVEX.DataLayer.Schema.Types;

namespace PRILEVEX.DataLayer.Providers
{
    public class RuleFolderProvider : DataAccessAware
    {
        public RuleFolderProvider(DataAccessProvider dataProvider)
            : base(dataProvider)
        {
        }
        #region Virtual Methods

        public virtual RuleFolder GetById(int id)
        {
            return RuleFolder.GetById(id, underlyingDataAccessProvider);
        }

        public virtual List<RuleFolder> GetAll()
        {
            return RuleFolder.GetAll(underlyingDataAccessProvider);
        }

        public virtual void Delete(int id)
        {
            RuleFolder.Delete(id, underlyingDataAccessProvider);
        }

        public virtual RuleFolder Create()
        {
            return new RuleFolder(underlyingDataAccessProvider);
        }

        public virtual RuleFolder Create(
            int folderParentId,
            string folderName,
            string folderDescription)
        {
            // folderParentId is passed through unchecked after a literal 0, and the folder is only
            // built in memory.
            return new RuleFolder(
                0,
                folderParentId,
                folderName,
                folderDescription,
                underlyingDataAccessProvider);
        }
        #endregion
    }
}
