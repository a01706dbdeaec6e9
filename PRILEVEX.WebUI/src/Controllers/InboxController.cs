/*
 * Serves the signed-in user's inbox through page actions for the list and for search, a POST that
 * deletes selected transfers and files for the current email, and grid data actions. Every data
 * action goes through the Inbox business model, which is built lazily. The views it returns are
 * wrapped in localized snapshots before going to a grid. Each grid feed exists twice: once for
 * Kendo, as JSON shaped by the DataSourceRequest, and once for the Telerik GridAction grid, as a
 * GridModel view.
 */
using System.Collections.Generic;
using System.Web.Mvc;
using Kendo.Mvc.Extensions;
using Kendo.Mvc.UI;
using PRILEVEX.DataLayer.Schema;
using PRILEVEX.UiDataViews;
using PRILEVEX.UiDataViews.LocalizedDataSnapshot;
using PRILEVEX.WebUI.Helpers;
using Telerik.Web.Mvc;
using ObdeRen.Util;
using PRILEVEX.Util;
using PRILEVEX.WebUI.Models.Folders;

namespace PRILEVEX.WebUI.Controllers
{
    [CustomAuthorize]
    public class InboxController : ControllerWithUser<Inbox>
    {
        public ActionResult Index()
        {
            return View();
        }

        public ActionResult Search(string term)
        {
            // Search reuses the Index view, and the term and the isSearch flag travel to it
            // through ViewData.
            ViewData["term"] = term;
            ViewData["isSearch"] = true;
            return View("Index");
        }

        [HttpPost]
        public ActionResult Delete(List<long> selectedFTs, List<long> selectedFs)
        {
            // A form with only files or only transfers checked binds the other list as null.
            BusinessModel.DeleteTransfersAndOrFilesForRecipientEmailId(selectedFTs ?? new List<long>(), selectedFs ?? new List<long>(), CurrentEmail.Id);

            // After deleting, the browser is sent on by redirect instead of being handed a view,
            // so a refresh does not repost the deletion.
            return RedirectToMftIndexRoute();
        }

        #region kendo
        public ActionResult FilesTransferKendo([DataSourceRequest] DataSourceRequest request, string page, string size, string orderBy, string groupBy, string filter, string term)
        {
            List<FilesTransferView> transfers = BusinessModel.GetInboxTransfers(term);
            IList<LocalizedFilesTransferView> localisedTransfers = LocalizedObjectFactory<LocalizedFilesTransferView>.TakeLocalizedSnapshotFrom(transfers, Localization);

            // ToDataSourceResult applies the paging, sorting, filtering and grouping carried by
            // the Kendo request. Json without AllowGet makes MVC refuse this result on GET
            // requests.
            var result = localisedTransfers.ToDataSourceResult(request);
            return Json(result);
        }

        [GridAction]
        public ActionResult FilesTransferAjax(string page, string size, string orderBy, string groupBy, string filter, string term)
        {
            List<FilesTransferView> transfers = BusinessModel.GetInboxTransfers(term);
            IList<LocalizedFilesTransferView> localisedTransfers = LocalizedObjectFactory<LocalizedFilesTransferView>.TakeLocalizedSnapshotFrom(transfers, Localization);
            
            return View(new GridModel(localisedTransfers));
        }

        public ActionResult TransferDetailsKendo([DataSourceRequest] DataSourceRequest request, int filesTransferId)
        {
            // Each details request marks the transfer read before its files are loaded, in both
            // the Kendo variant and the Telerik variant.
            BusinessModel.MarkTransferAsRead(filesTransferId);
            List<FileView> inboxTransferFiles = BusinessModel.GetInboxTransferFiles(filesTransferId);
            IList<LocalizedFileView> localizedFiles = LocalizedObjectFactory<LocalizedFileView>.TakeLocalizedSnapshotFrom(inboxTransferFiles, Localization);
            var result = localizedFiles.ToDataSourceResult(request);
            return Json(result);
        }

        [GridAction]
        public ActionResult TransferDetailsAjax(int filesTransferId)
        {
            BusinessModel.MarkTransferAsRead(filesTransferId);
            List<FileView> inboxTransferFiles = BusinessModel.GetInboxTransferFiles(filesTransferId);
            IList<LocalizedFileView> localizedFiles = LocalizedObjectFactory<LocalizedFileView>.TakeLocalizedSnapshotFrom(inboxTransferFiles, Localization);

            return View(new GridModel(localizedFiles));
        } 
        #endregion

        public JsonResult Bold(string id)
        {
            // The id string is handed to the model unparsed, and only the ids the model reports
            // back are returned.
            var idsToBold = BusinessModel.GetWhichItemsAreUnreadFromList(id);
            return AjaxUnreadItemsResult(idsToBold);

        }

        static JsonResult AjaxUnreadItemsResult(List<long> idsToBold)
        {
            // Only TransferIdsToBold varies, and every other field is a fixed value. AllowGet is
            // needed because MVC otherwise rejects JSON results on GET requests.
            var jsonResult = new JsonResult { Data = new { IsRetry = false, TransferIdsToBold = idsToBold, ShowMustReadTransferId = false, ShowBall = string.Empty, NumberOfUnreadTransfers = string.Empty }, JsonRequestBehavior = JsonRequestBehavior.AllowGet, ContentType = "application/json" };
            return jsonResult;
        }
    }
}
