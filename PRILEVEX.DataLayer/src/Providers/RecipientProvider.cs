/*
 * Links recipient email ids to file transfers: the virtual members forward to static Recipient
 * members with the inherited data access provider, and IsAccountRecipientForTransfer builds on the
 * combined lookup. Because that check calls the virtual GetByRecipientEmailIdAndFilesTransferId, a
 * subclass overriding the lookup also changes the answer.
 */
using System.Collections.Generic;
using ObdeRen.DataAccess;
using PRILEVEX.DataLayer.Schema;
using PRILEVEX.DataLayer.Schema.Types;

namespace PRILEVEX.DataLayer.Providers
{
    public class RecipientProvider : DataAccessAware
    {
        public RecipientProvider(DataAccessProvider dataProvider)
            : base(dataProvider)
        {
        }

        #region Virtual Methods
        public virtual Recipient GetById(long id)
        {
            return Recipient.GetById(id, underlyingDataAccessProvider);
        }

        public virtual List<Recipient> GetAll()
        {
            return Recipient.GetAll(underlyingDataAccessProvider);
        }

        public virtual void Delete(int id)
        {
            Recipient.Delete(id, underlyingDataAccessProvider);
        }

        public virtual Recipient Create()
        {
            return new Recipient(underlyingDataAccessProvider);
        }

        public virtual Recipient Create(
            long filesTransferId,
            long recipientEmailId)
        {
            // filesTransferId comes first in the constructor after a literal 0, while the combined
            // lookup below takes recipientEmailId first; keep the order when calling either.
            return new Recipient(
                0,
                filesTransferId,
                recipientEmailId,
                underlyingDataAccessProvider);
        }

        #endregion Virtual Methods

        #region GetByX methods
        public virtual List<Recipient> GetByRecipientEmailIdAndFilesTransferId(
            long recipientEmailId,
            long filesTransferId)
        {
            return Recipient.GetByRecipientEmailIdAndFilesTransferId(
                recipientEmailId,
                filesTransferId,
                underlyingDataAccessProvider);
        }

        public virtual List<Recipient> GetByFilesTransferId(long filesTransferId)
        {
            return Recipient.GetByFilesTransferId(filesTransferId, underlyingDataAccessProvider);
        }

        public virtual List<Recipient> GetByRecipientEmailId(long recipientEmailId)
        {
            return Recipient.GetByRecipientEmailId(recipientEmailId, underlyingDataAccessProvider);
        }

        #endregion GetByX methods

        public bool IsAccountRecipientForTransfer(Email email, FilesTransfer filesTransfer)
        {
            // Only the two Id values are used, and both arguments are dereferenced, so passing
            // null for either throws NullReferenceException.
            return IsAccountRecipientForTransfer(email.Id, filesTransfer.Id);
        }

        public bool IsAccountRecipientForTransfer(long emailId, long filesTransferId)
        {
            var list = GetByRecipientEmailIdAndFilesTransferId(emailId, filesTransferId);
            // True for one or more matching rows, so duplicate links still count as a single yes;
            // an empty list gives false.
            return list.Count > 0;
        }
    }
}
