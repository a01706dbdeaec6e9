using System.Linq;
using System.Web;
using System.Web.Mvc;
using ObdeRen.Util;
using PRILEVEX.DataLayer;
using PRILEVEX.DataLayer.Schema;
using PRILEVEX.DataLayer.Schema.Types;
using PRILEVEX.Logging;
using PRILEVEX.WebUI.Helpers;
using PRILEVEX.WebUI.Models;

namespace PRILEVEX.WebUI.Controllers
{
    /// <summary>
    /// Uploading and sending files from the portal, through the same helpers as WidgetController:
    /// the upload is a draft transfer of the current user from the Web UI agent; files are added
    /// and removed one by one while composing, then the draft is sent, saved or discarded.
    /// </summary>
    [CustomAuthorize]
    public class UploadController : ControllerWithUser
    {
        /// <summary>
        /// Without an id a new draft is made and the browser is sent to it, so a reload keeps it.
        /// </summary>
        public ActionResult Index(long? id)
        {
            if (id == null)
            {
                var agentId = Provider.AgentProvider.GetByType(AgentType.WebUi)[0].Id;
                var draft = Provider.FilesTransferProvider.CreateDefault(CurrentEmail.Id, agentId);
                draft.Insert();
                return RedirectToMftRoute("Index", draft.Id);
            }

            var transfer = GetOwnDraft(id.Value);
            if (transfer == null)
                return PageNotFoundView;

            var upload = new WebUiUpload(contextData);
            upload.LoadFrom(transfer);
            SetSender(upload);
            return View(upload);
        }

        [HttpPost]
        public ActionResult UploadFile(HttpPostedFileBase file, long id)
        {
            string guid, errorMessage = MftContext.ForWebUi.FileUploadFail().ToString();
            var transfer = GetOwnDraft(id);
            if (transfer != null && file != null && file.FileName.Length > 0
                && UploadCommon.SavePhysicalFileAndAddItToTransfer(Provider, transfer, file, out guid, out errorMessage))
            {
                var name = RegexHelper.ReplaceOnce(@"^(.*(\\|/|:))", file.FileName, "");
                return new FileUploadJsonResult { Data = new { message = MftContext.ForWebUi.FileUploadSuccess(name).ToString(), fileId = guid, name } };
            }
            return new FileUploadJsonResult { Data = new { error = errorMessage, Status = true } };
        }

        [HttpPost]
        public ActionResult RemoveFile(string deleteId, long id)
        {
            string fileName;
            var transfer = GetOwnDraft(id);
            if (transfer != null && UploadCommon.DeletePhysicalFileAndRemoveFromDb(Provider, transfer, deleteId, out fileName) && fileName != "")
                return new FileUploadJsonResult { Data = new { message = MftContext.ForWebUi.FileRemoveSuccess(fileName).ToString() } };
            return new FileUploadJsonResult { Data = new { error = MftContext.ForWebUi.FileRemoveFail().ToString() } };
        }

        /// <summary>
        /// Send needs a valid form, and recipients who are not internal users need the
        /// Upload.Submit.SendToExternalUser right; Save keeps the draft as it is.
        /// </summary>
        [HttpPost]
        [ValidateInput(false)]
        public ActionResult Submit(WebUiUpload upload, long id, UserAction userAction)
        {
            var transfer = GetOwnDraft(id);
            if (transfer == null)
                return PageNotFoundView;

            transfer.GetAllFiles().ForEach(file => upload.Files[file.Guid] = file.FileName);
            upload.Context = contextData;
            upload.Id = id;
            SetSender(upload);
            ModelState.Remove("From");
            ModelState.Remove("FromName");
            if (userAction == UserAction.Send)
            {
                if (!CurrentUserCan(PermissionArea.Upload.SubmitSendToExternalUser))
                {
                    upload.GetCleanRecipientList().Where(IsExternal).ForEach(address =>
                        ModelState.AddModelError("To", "'" + address + "' {NotInternalUserEmail}"));
                }
                if (!ModelState.IsValid)
                    return View("Index", upload);
            }

            upload.Submit(id, userAction);
            return RedirectToMftRoute(userAction == UserAction.Send ? "Outbox" : userAction == UserAction.Save ? "Drafts" : "Inbox", "Index");
        }

        [HttpPost]
        public ActionResult Discard(long id)
        {
            if (GetOwnDraft(id) == null)
                return PageNotFoundView;

            new WebUiUpload(contextData).DiscardTransfer(id);
            return RedirectToMftRoute("Inbox", "Index");
        }

        /// <summary>
        /// Null unless the transfer is a draft (new or saved) sent from the current user's address.
        /// </summary>
        private FilesTransfer GetOwnDraft(long id)
        {
            var transfer = Provider.FilesTransferProvider.GetById(id);
            return transfer != null && transfer.SenderEmailId == CurrentEmail.Id
                   && (transfer.AvailabilityState == AvailabilityState.ComposingButNotSaved || transfer.AvailabilityState == AvailabilityState.Normal)
                ? transfer
                : null;
        }

        private void SetSender(UploadBase upload)
        {
            upload.From = CurrentEmail.EmailAddress;
            upload.FromName = (CurrentUser.FirstName + " " + CurrentUser.Surname).Trim();
        }

        private bool IsExternal(string address)
        {
            var email = Provider.EmailProvider.GetByEmailAddress(address.ToLower()).FirstOrDefault();
            return email == null || email.User == null || !email.User.Type.IsAtLeast(UserType.InternalUser);
        }
    }
}
