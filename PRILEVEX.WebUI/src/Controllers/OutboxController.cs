using System;
using System.Collections.Generic;
using System.Linq;
using System.Web.Mvc;
using System.Web.Routing;
using System.Web.UI.WebControls;
using ObdeRen.LoggingAndExceptions;
using PRILEVEX.DataLayer;
using PRILEVEX.DataLayer.Schema;
using PRILEVEX.DataLayer.Schema.Types;
using PRILEVEX.Logging;
using PRILEVEX.UiDataViews;
using PRILEVEX.UiDataViews.LocalizedDataSnapshot;
using PRILEVEX.WebUI.Helpers;
using PRILEVEX.WebUI.Models;
using Telerik.Web.Mvc;

namespace PRILEVEX.WebUI.Controllers
{
    /// <summary>
    /// Sends the user to the outbox.
    /// </summary>
    [CustomAuthorize]
    public class OutboxController : ControllerWithUser
    {
        /// <summary>
        /// Date format, parsed for this controller
        /// </summary>
        private const string DateFormat = "dd/MM/yyyy HH:mm";

        /// <summary>
        /// Loads the permissions needed by the outbox actions.
        /// </summary>
        /// <param name="filterContext">
        /// The filter context.
        /// </param>
        protected override void OnActionExecuting(ActionExecutingContext filterContext)
        {
            base.OnActionExecuting(filterContext);
            LoadPermission(PermissionArea.Outbox.FullView);
            LoadPermission(PermissionArea.Outbox.FtWindow);
        }

        /// <summary>
        /// Shows the index of the controller.
        /// </summary>
        /// <returns>
        /// The outbox view.
        /// </returns>
        public ActionResult Index()
        {
            LoadPermission(PermissionArea.Outbox.FullView);
            return View();
        }

        /// <summary>
        /// Shows the search results passed in the term param.
        /// </summary>
        /// <param name="term">
        /// The term being searched.
        /// </param>
        /// <returns>
        /// An outbox view with the corresponding results.
        /// </returns>
        public ActionResult Search(string term)
        {
            ViewData["term"] = term;
            ViewData["isSearch"] = true;

            return View("Index");
        }

        /// <summary>
        /// Displays the data transfer record details.
        /// </summary>
        /// <param name="id">
        /// The id.
        /// </param>
        /// <returns>
        /// The detail window.
        /// </returns>
        public ActionResult FtWindow(long id)
        {
            try
            {
                FilesTransfer filesTransfer = Provider.FilesTransferProvider.GetById(id);
                return AjaxResult(
                    "ExpirationWindow",
                    new ExpirationDetails(filesTransfer));
            }
            catch (Exception ex)
            {
                MftContext.ForWebUi.UnexpectedErrorInAction("FtWindow", "Outbox", ex);
            }
            return PageNotFoundView;
        }

        /// <summary>
        /// Shows the file window.
        /// </summary>
        /// <param name="id">The id.</param>        
        /// <returns>
        /// The file window for the selected file.
        /// </returns>
        public ActionResult FileWindow(long id)
        {
            try
            {
                PRILEVEX.DataLayer.Schema.File file = Provider.FileProvider.GetById(id);
                return AjaxResult(
                    "ExpirationWindow",
                    new ExpirationDetails(file));
            }
            catch (Exception ex)
            {
                MftContext.ForWebUi.UnexpectedErrorInAction("FileWindow", "Outbox", ex);
            }
            return PageNotFoundView;
        }

        /// <summary>
        /// Gets the details of the file transfer.
        /// </summary>
        /// <param name="id">
        /// The id of the file transfer.
        /// </param>
        /// <returns>
        /// An expiration details view model, contains the details of
        /// the expiration.
        /// </returns>
        public ActionResult ExpirationDateFt(long id)
        {
            return SafeAction(() => AjaxResult(
                "ExpirationDate",
                new ExpirationDetails(Provider.FilesTransferProvider.GetById(id))));
        }

        /// <summary>
        /// Gets the details of the file.
        /// </summary>
        /// <param name="id">
        /// The id of the file.
        /// </param>
        /// <returns>
        /// An expiration details view model, contains the details of
        /// the expiration.
        /// </returns>
        public ActionResult ExpirationDateFile(long id)
        {
            return SafeAction(() => AjaxResult(
                "ExpirationDate",
                new ExpirationDetails(Provider.FileProvider.GetById(id))));
        }

        /// <summary>
        /// Gets expiration details, depending if its for files or file groups
        /// </summary>
        /// <param name="ftId">
        /// The file transfer id..
        /// </param>
        /// <param name="fileId">
        /// The file id.
        /// </param>
        /// <returns>
        /// The expiration date or set of expiration dates, depending.
        /// </returns>
        public ActionResult ExpirationDate(long? ftId, long? fileId)
        {
            return ftId == null ? ExpirationDateFile(fileId.Value) : ExpirationDateFt(ftId.Value);
        }

        /// <summary>
        /// Gets the download limit, depending if its for files or file groups
        /// </summary>
        /// <param name="ftId">
        /// The file transfer id..
        /// </param>
        /// <param name="fileId">
        /// The file id.
        /// </param>
        /// <returns>
        /// The download limit or set of limits, depending.
        /// </returns>
        public ActionResult DownloadLimit(long? ftId, long? fileId)
        {
            return ftId == null ? DownloadLimitFile(fileId.Value) : DownloadLimitFt(ftId.Value);
        }

        /// <summary>
        /// Gets the download limit of a file transfer.
        /// </summary>
        /// <param name="id">
        /// The id of the file transfer.
        /// </param>
        /// <returns>
        /// The download limit view of the file transfer.
        /// </returns>
        public ActionResult DownloadLimitFt(long id)
        {
            return SafeAction(() => AjaxResult(
                "DownloadLimit",
                new ExpirationDetails(Provider.FilesTransferProvider.GetById(id))));
        }

        /// <summary>
        /// Gets the download limit of a certain file.
        /// </summary>
        /// <param name="id">
        /// The id of the file.
        /// </param>
        /// <returns>
        /// The download limit view of the file.
        /// </returns>
        public ActionResult DownloadLimitFile(long id)
        {
            return SafeAction(() => AjaxResult(
                "DownloadLimit",
                new ExpirationDetails(Provider.FileProvider.GetById(id))));
        }

        /// <summary>
        /// Changes the download limit of the selected files.
        /// </summary>
        /// <param name="selectedFiles">
        /// The selected files.
        /// </param>
        /// <param name="downloadDropDownList">
        /// The download drop down list.
        /// </param>
        /// <param name="downloadBox">
        /// The download box.
        /// </param>
        /// <param name="ftId">
        /// The ft id.
        /// </param>
        /// <param name="fileId">
        /// The file id.
        /// </param>
        /// <returns>
        /// The download limit view, or the window view on failure.
        /// </returns>
        [HttpPost]
        public ActionResult ChangeDownloadLimit(
            string selectedFiles,
            DownloadOptionsEnum downloadDropDownList,
            string downloadBox,
            long? ftId,
            long? fileId)
        {
            try
            {
                var selectedFileList = selectedFiles
                    .Split(" ".ToCharArray(), StringSplitOptions.RemoveEmptyEntries)
                    .Select(str => long.Parse(str)).ToList();                    

                int downloadNumber = 0;

                if (int.TryParse(downloadBox, out downloadNumber))
                {
                    FilesTransfer selectedForChange = ftId != null
                        ? Provider.FilesTransferProvider.GetById(ftId.Value)
                        : Provider.FileProvider.GetById(fileId.Value).FilesTransfer;

                    int recipientCount = selectedForChange.GetAllRecipients().Count;

                    switch (downloadDropDownList)
                    {
                       case DownloadOptionsEnum.DownloadChangeAdd:
                            ChangeFileDownload(
                                selectedFileList,
                                selectedForChange.DownloadAuthenticationMode,
                                (maxDownloads, usedDownloads) => maxDownloads +
                                                                 (downloadNumber * recipientCount),
                                (maxDownloads, usedDownloadsList) => maxDownloads + downloadNumber);
                            break;
                        default:
                            break;
                    }
                }
                else
                {
                    if (String.IsNullOrWhiteSpace(downloadBox))
                    {
                        ModelState.AddModelError("downloadBox", "Value is required");
                    }

                    ModelState.AddModelError("downloadBox", "Invalid number of downloads");
                }

                return DownloadLimit(ftId, fileId);
            }
            catch (Exception ex)
            {
                MftContext.ForWebUi.UnexpectedErrorInAction("ChangeDownloadLimit", "Outbox", ex).Log();
            }

            return GetWindowResult(ftId, fileId);
        }

        /// <summary>
        /// Change the expiration date of the selected file transfers/files.
        /// </summary>
        /// <param name="selectedFiles">
        /// The selected files.
        /// </param>
        /// <param name="expirationDropDownList">
        /// The expiration drop down list.
        /// </param>
        /// <param name="expireOn">
        /// The expire on.
        /// </param>
        /// <param name="extendByDays">The extend by days.</param>
        /// <param name="expireInDays">The expire in days.</param>
        /// <param name="ftId">The id of the file transfer.</param>
        /// <param name="fileId">The id of the file.</param>
        /// <returns>
        /// The expiration date view.
        /// </returns>
        [HttpPost]
        public ActionResult ChangeExpirationDate(
            string selectedFiles,
            ExpireDateOptionsEnum expirationDropDownList,
            string expireOn,
            string extendByDays,
            string expireInDays,
            long? ftId,
            long? fileId)
        {
            try
            {
                var selectedFileList = selectedFiles
                    .Split(" ".ToCharArray(), StringSplitOptions.RemoveEmptyEntries)
                    .Select(str => long.Parse(str)).ToList();

                switch (expirationDropDownList)
                {
                    case ExpireDateOptionsEnum.ExpireDateExtendBy:
                        TryExtendExpiration(
                            selectedFiles,
                            expirationDropDownList,
                            extendByDays,
                            selectedFileList,
                            expireOn,
                            expireInDays,
                            ftId,
                            fileId);
                        break;
                    case ExpireDateOptionsEnum.ExpireDateOn:
                        TrySetExpiration(
                            selectedFiles,
                            expirationDropDownList,
                            extendByDays,
                            selectedFileList,
                            expireOn,
                            expireInDays,
                            ftId,
                            fileId);
                        break;
                    case ExpireDateOptionsEnum.ExpireDateIn:
                        TrySetRelativeExpiration(
                            selectedFiles,
                            expirationDropDownList,
                            extendByDays,
                            selectedFileList,
                            expireOn,
                            expireInDays,
                            ftId,
                            fileId);
                        break;
                    default:
                        break;
                }
            }
            catch (Exception ex)
            {                
                MftContext.ForWebUi.UnexpectedErrorInAction("ChangeExpirationDate", "Outbox", ex).Log();
            }

            return ExpirationDate(ftId, fileId);
        }

        /// <summary>
        /// Deletes a set of selected file transfers and files.
        /// </summary>
        /// <param name="selectedFTs">
        /// The selected FTs.
        /// </param>
        /// <param name="selectedFs">
        /// The selected fs.
        /// </param>
        /// <returns>
        /// A redirect to the outbox window.
        /// </returns>
        [HttpPost]
        public ActionResult Delete(string selectedFTs, string selectedFs)
        {
            try
            {
                (selectedFTs ?? "")
                    .Split(" ".ToCharArray(), StringSplitOptions.RemoveEmptyEntries)
                    .Select(str => long.Parse(str)).ToList()
                    .ForEach(ExecuteFtDelete);

                (selectedFs ?? "")
                    .Split(" ".ToCharArray(), StringSplitOptions.RemoveEmptyEntries)
                    .Select(str => long.Parse(str)).ToList()
                    .ForEach(ExecuteFileDelete);
            }
            catch (Exception ex)
            {
                throw MftContext.ForWebUi.UnexpectedErrorInAction("Delete", "Outbox", ex).ToException();
            }

            return new RedirectToRouteResult(new RouteValueDictionary { { "company", Company }, { "action", "Index" }, { "controller", "Outbox" } });
        }

        /// <summary>
        /// Gets the content to be displayed on ajax filter/sort/page/groupby actions
        /// </summary>        
        /// <param name="page">
        /// The page to navigate to.
        /// </param>
        /// <param name="size">
        /// The size of the page.
        /// </param>
        /// <param name="orderBy">
        /// The order By.
        /// </param>
        /// <param name="groupBy">
        /// The groupBy.
        /// </param>
        /// <param name="filter">
        /// The filter.
        /// </param>
        /// <param name="term">
        /// The search term
        /// </param>
        /// <returns>
        /// View based on the data grid model
        /// </returns>
        [GridAction]
        public ActionResult FilesTransferAjax(
            string page,
            string size,
            string orderBy,
            string groupBy,
            string filter,
            string term)
        {
            var filesTransferViews = GetOutboxTransfers(term);
            return View(
                new GridModel(LocalizedObjectFactory<LocalizedFilesTransferView>.TakeLocalizedSnapshotFrom(
                    filesTransferViews,
                    Localization)));
        }

        /// <summary>
        /// Gets the content to be displayed on ajax filter/sort/page/groupby actions
        /// </summary>        
        /// <param name="filesTransferId">
        /// The id of the file transfer.
        /// </param>        
        /// <returns>
        /// View based on the data grid model.
        /// </returns>
        [GridAction]
        public ActionResult TransferDetailsAjax(int filesTransferId)
        {
            List<FileView> selectedFiles;

            //if user type is complianceofficer then get all files contained in filestransfer
            //(not only those which users email = current email)
            if (CurrentUser.Type.IsEqualTo(UserType.ComplianceOfficer))
            {
                selectedFiles = Provider.FileViewProvider.GetOutboxForComplianceOfficer(filesTransferId);
            }
            else
            {
                selectedFiles = Provider.FileViewProvider.GetOutboxFor(filesTransferId, CurrentEmail);
            }
            return View(new GridModel(LocalizedObjectFactory<LocalizedFileView>.TakeLocalizedSnapshotFrom(
                selectedFiles,
                Localization)));
        }

        /// <summary>
        /// Changes the file downloads.
        /// </summary>
        /// <param name="selectedFileList">
        /// The selected file list.
        /// </param>
        /// <param name="downloadAuthenticationMode">
        /// The download Authentication Mode.
        /// </param>
        /// <param name="changeDownloadsStandard">
        /// The change downloads standard.
        /// </param>
        /// <param name="changeDownloadsAuth">
        /// The change downloads auth.
        /// </param>
        private void ChangeFileDownload(
            List<long> selectedFileList,
            DownloadAuthenticationMode downloadAuthenticationMode,
            Func<int, int, int> changeDownloadsStandard,
            Func<int, List<int>, int> changeDownloadsAuth)
        {
            try
            {
                selectedFileList.ForEach(delegate(long fileId)
                {                                     
                    PRILEVEX.DataLayer.Schema.File selectedFile = Provider.FileProvider.GetById(fileId);
                    
                    if (selectedFile.IsPhysicallyDeleted == YesNoByte.Yes || !IsInCurrentOutbox(selectedFile.FilesTransfer))
                    {
                        return; //cancel if file is physically deleted or not in the user's outbox
                    }
                    
                    if (downloadAuthenticationMode == DownloadAuthenticationMode.Standard)
                    {
                        selectedFile.MaxDownloads = changeDownloadsStandard(
                            selectedFile.MaxDownloads,
                            selectedFile.UsedDirectDownloads);

                    }
                    else
                    {
                        selectedFile.MaxDownloads = changeDownloadsAuth(
                            selectedFile.MaxDownloads,
                            selectedFile.GetAllDownloads().Select(download => download.UsedSecureDownloads).ToList());                       
                    }

                    selectedFile.Update();
                });
            }
            catch (Exception ex)
            {
                MftContext.ForWebUi.UnexpectedErrorIn("ChangeFileDownload/Outbox", ex).Log();
            }
        }

        /// <summary>
        /// Gets the window result for any of the contexts(file/file transfer)
        /// </summary>
        /// <param name="ftId">
        /// Id of the file transfer.
        /// </param>
        /// <param name="fileId">
        /// Id of the file.
        /// </param>
        /// <returns>
        /// The view based on the type of the object.
        /// </returns>
        private ActionResult GetWindowResult(long? ftId, long? fileId)
        { 
            try
            {
                if (ftId != null)
                {
                    return FtWindow(ftId.Value);
                }

                if (fileId != null)
                {
                    return FileWindow(fileId.Value);
                }
            }
            catch (Exception ex)
            {
                MftContext.ForWebUi.UnexpectedErrorInAction("GetWindowResult", "Outbox", ex).Log();
            }

            return PageNotFoundView;
        }

        /// <summary>
        /// Tries to set the relative expiration for the file.
        /// </summary>
        /// <param name="selectedFiles">The selected files.</param>
        /// <param name="expirationDropDownList">The expiration drop down list.</param>
        /// <param name="extendByDays">The extend by days.</param>
        /// <param name="selectedFileList">The selected file list.</param>
        /// <param name="expireOn">The expire on.</param>
        /// <param name="expireInDays">The expire in days.</param>
        /// <param name="ftId">The id of the file transfer.</param>
        /// <param name="fileId">The id of the file.</param>
        private void TrySetRelativeExpiration(
            string selectedFiles,
            ExpireDateOptionsEnum expirationDropDownList,
            string extendByDays,
            List<long> selectedFileList,
            string expireOn,
            string expireInDays,
            long? ftId,
            long? fileId)
        {
            double expireIn;
            if (double.TryParse(expireInDays, out expireIn))
            {
                selectedFileList.ForEach(delegate(long id)
                {
                    PRILEVEX.DataLayer.Schema.File file = Provider.FileProvider.GetById(id);

                    if (file.IsPhysicallyDeleted == YesNoByte.Yes || !IsInCurrentOutbox(file.FilesTransfer))
                    {
                        return; //cancel if file is physically deleted or not in the user's outbox
                    }

                    file.ExpirationDate = DateTime.Now.AddDays(expireIn);
                    file.Update();
                });
            }
            else
            {
                if (String.IsNullOrWhiteSpace(expireInDays))
                {
                    ModelState.AddModelError("expireInDays", "Value is required");
                }

                ModelState.AddModelError("expireInDays", "Invalid number of days");
            }
        }

        /// <summary>
        /// Tries to set the immediate expiration for the file.
        /// </summary>
        /// <param name="selectedFiles">The selected files.</param>
        /// <param name="expirationDropDownList">The expiration drop down list.</param>
        /// <param name="extendByDays">The extend by days.</param>
        /// <param name="selectedFileList">The selected file list.</param>
        /// <param name="expireOn">The expire on.</param>
        /// <param name="expireInDays">The expire in days.</param>
        /// <param name="ftId">The id of the file transfer.</param>
        /// <param name="fileId">The id of the file.</param>
        private void TrySetExpiration(
            string selectedFiles,
            ExpireDateOptionsEnum expirationDropDownList,
            string extendByDays,
            List<long> selectedFileList,
            string expireOn,
            string expireInDays,
            long? ftId,
            long? fileId)
        {
            DateTime expireDate;
            string expireOnWithTime = expireOn + " 23:59";

            if (DateTime.TryParseExact(
                expireOnWithTime,
                DateFormat,
                System.Globalization.CultureInfo.InvariantCulture,
                System.Globalization.DateTimeStyles.None,
                out expireDate))
            {
                selectedFileList.ForEach(delegate(long id)
                {
                    PRILEVEX.DataLayer.Schema.File file = Provider.FileProvider.GetById(id);
                    
                    if (file.IsPhysicallyDeleted == YesNoByte.Yes || !IsInCurrentOutbox(file.FilesTransfer))
                    {
                        return; //cancel if file is physically deleted or not in the user's outbox
                    }
                                        
                    file.ExpirationDate = expireDate;
                    file.Update();
                });
            }
            else
            {
                if (String.IsNullOrWhiteSpace(expireOn))
                {
                    ModelState.AddModelError("expireOn", "Value is required");
                }

                ModelState.AddModelError("expireOn", "Invalid date");
            }
        }

        /// <summary>
        /// Tries to extend the expiration date.
        /// </summary>
        /// <param name="selectedFiles">The selected files.</param>
        /// <param name="expirationDropDownList">The expiration drop down list.</param>
        /// <param name="extendByDays">The extend by days.</param>
        /// <param name="selectedFileList">The selected file list.</param>
        /// <param name="expireOn">The expire on.</param>
        /// <param name="expireInDays">The expire in days.</param>
        /// <param name="ftId">The id of the file transfer.</param>
        /// <param name="fileId">The id of the file.</param>
        private void TryExtendExpiration(
            string selectedFiles,
            ExpireDateOptionsEnum expirationDropDownList,
            string extendByDays,
            List<long> selectedFileList,
            string expireOn,
            string expireInDays,
            long? ftId,
            long? fileId)
        {
            double extendBy;
            if (double.TryParse(extendByDays, out extendBy))
            {
                selectedFileList.ForEach(delegate(long id)
                {
                    PRILEVEX.DataLayer.Schema.File file = Provider.FileProvider.GetById(id);

                    if (file.IsPhysicallyDeleted == YesNoByte.Yes || !IsInCurrentOutbox(file.FilesTransfer))
                    {
                        return; //cancel if file is physically deleted or not in the user's outbox
                    }

                    file.ExpirationDate = file.ExpirationDate.AddDays(extendBy);
                    file.Update();
                });
            }
            else
            {
                if (String.IsNullOrWhiteSpace(extendByDays))
                {
                    ModelState.AddModelError("extendByDays", "Value is required");                    
                }

                ModelState.AddModelError("extendByDays", "Invalid number of days");
            }
        }

        /// <summary>
        /// Shows the change expiration success.
        /// </summary>
        /// <param name="selectedFiles">The selected files.</param>
        /// <param name="expirationDropDownList">The expiration drop down list.</param>
        /// <param name="expireOn">The expire on.</param>
        /// <param name="extendByDays">The extend by days.</param>
        /// <param name="expireInDays">The expire in days.</param>
        /// <param name="ftId">
        /// The ft Id of the context
        /// </param>
        /// <param name="fileId">
        /// The file Id of the context
        /// </param>
        /// <returns>
        /// The change expiration result
        /// </returns>
        private ActionResult ShowChangeExpirationSuccess(
            string selectedFiles,
            ExpireDateOptionsEnum expirationDropDownList,
            string expireOn,
            string extendByDays,
            string expireInDays,
            long? ftId,
            long? fileId)
        {
            ViewData["expirationDropDownList"] = expirationDropDownList;
            return GetWindowResult(ftId, fileId);
        }

        /// <summary>
        /// Shows the change expiration error.
        /// </summary>
        /// <param name="selectedFiles">The selected files.</param>
        /// <param name="expirationDropDownList">The expiration drop down list.</param>
        /// <param name="expireOn">The expire on.</param>
        /// <param name="extendByDays">The extend by days.</param>
        /// <param name="expireInDays">The expire in days.</param>
        /// <param name="ftId">
        /// The ft Id of the context
        /// </param>
        /// <param name="fileId">
        /// The file Id of the context
        /// </param>
        /// <returns>
        /// The result of the change expiration action
        /// </returns>
        private ActionResult ShowChangeExpirationError(
            string selectedFiles,
            ExpireDateOptionsEnum expirationDropDownList,
            string expireOn,
            string extendByDays,
            string expireInDays,
            long? ftId,
            long? fileId)
        {
            ViewData["expirationDropDownList"] = expirationDropDownList;
            return GetWindowResult(ftId, fileId);
        }

        /// <summary>
        /// Shows the change download.
        /// </summary>
        /// <param name="downloadDropDownList">The download drop down list.</param>
        /// <param name="ftId">
        /// The related file transfer.
        /// </param>
        /// <param name="fileId">
        /// The related file.
        /// </param>
        /// <exception cref="ApplicationException">
        /// Deprecated
        /// </exception>
        private ActionResult ShowChangeDownload(DownloadOptionsEnum downloadDropDownList, long? ftId, long? fileId)
        {
            throw new ApplicationException("Deprecated");
        }

        /// <summary>
        /// Whether the transfer is in the current user's outbox: sent from the user's email, or any transfer for a
        /// compliance officer, whose outbox lists all.
        /// </summary>
        private bool IsInCurrentOutbox(FilesTransfer filesTransfer)
        {
            return CurrentUser.Type.IsEqualTo(UserType.ComplianceOfficer) || filesTransfer.SenderEmailId == CurrentEmail.Id;
        }

        /// <summary>
        /// Marks a file transfer, its files and their downloads
        /// for deletion.
        /// </summary>
        /// <param name="ftId">
        /// The ft id.
        /// </param>
        private void ExecuteFtDelete(long ftId)
        {
            var ft = Provider.FilesTransferProvider.GetById(ftId);
            if (!IsInCurrentOutbox(ft))
            {
                return; //cancel if the transfer is not in the user's outbox
            }
            ft.GetAllFiles().ForEach(delegate(PRILEVEX.DataLayer.Schema.File file)
            {
                file.GetAllDownloads().ForEach(delegate(Download download)
                {
                    download.FileAvailabilityState = AvailabilityState.MarkedForDeletion;
                    download.Update();
                });

                file.AvailabilityState = AvailabilityState.MarkedForDeletion;
                file.Update();
            });

            ft.AvailabilityState = AvailabilityState.MarkedForDeletion;
            ft.Update();
        }

        /// <summary>
        /// Marks a file and its downloads for deletion.
        /// </summary>
        /// <param name="fileId">
        /// The file id.
        /// </param>
        private void ExecuteFileDelete(long fileId)
        {
            var file = Provider.FileProvider.GetById(fileId);
            if (!IsInCurrentOutbox(file.FilesTransfer))
            {
                return; //cancel if the file is not in the user's outbox
            }
            file.GetAllDownloads().ForEach(delegate(Download download)
            {
                download.FileAvailabilityState = AvailabilityState.MarkedForDeletion;
                download.Update();
            });

            file.AvailabilityState = AvailabilityState.MarkedForDeletion;
            file.Update();
        }
    }
}
