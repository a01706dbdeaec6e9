/*
 * Serves a stored file by its guid after a chain of checks, and any of them can end the request
 * with its own view. The checks run in this order: the guid's characters, the file lookup,
 * required authentication, expiry and per-email availability (skipped for maintainers), then
 * physical deletion. Only a file in the Available state is answered with a DownloadResult pointing
 * at its physical path. Other states map to not-yet-available, expired or not-found views through
 * the two private view helpers. When isLogoffAfterDownload is set, the user is logged off before
 * each return, the error path included.
 */
using System;
using System.IO;
using System.Linq;
using System.Web.Mvc;
using PRILEVEX.Business;
using PRILEVEX.DataLayer;
using PRILEVEX.DataLayer.Schema;
using PRILEVEX.DataLayer.Schema.Types;
using PRILEVEX.Logging;
using PRILEVEX.WebUI.Helpers;

namespace PRILEVEX.WebUI.Controllers
{
    public class FileDownloadController : ControllerWithUser
    {
        /// <summary>
        /// You should see where this method gets called in GeneratedRoutes.cs, since routes
        ///    are automatically generated via a T4 Template. 
        /// </summary>
        [ValidateInput(false)]
        public ActionResult Index(string company, string guid, bool isLogoffAfterDownload = false)
        {
            // Request validation is turned off for this action, so PassesSimpleValidation is the
            // only screening of the guid. A null guid with a non-null Provider makes IndexOfAny
            // throw, and the catch below answers with the not-found view.
            try
            {
                MftContext.ForWebUi.GenericContext("File download call " + guid).Log();

                MftContext.ForWebUi.GenericContext("File download call " + guid + " check simple validation").Log();
                // A missing Provider or a guid holding any of the screened characters stops here.
                // For example, "ab/cd" fails because IndexOfAny finds '/' at index 2 rather than
                // returning -1.
                if (Provider == null || !PassesSimpleValidation(guid))
                {
                    Logoff(isLogoffAfterDownload);
                    return PageNotFoundView;
                }

                MftContext.ForWebUi.GenericContext("File download call " + guid + " check file exists").Log();
                // GetByGuid returns a sequence and only its first match is used, so an empty
                // result gives the FileUnknown view.
                var file = Provider.FileProvider.GetByGuid(guid).FirstOrDefault();

                if (file == null)
                {
                    Logoff(isLogoffAfterDownload);
                    return View("FileUnknown");
                }

                FilesTransfer transfer = file.FilesTransfer;
                DownloadAuthenticationMode downloadAuthenticationMode = transfer.DownloadAuthenticationMode;
                
                MftContext.ForWebUi.GenericContext("File download call " + guid + " check authentication").Log();

                // Only modes that demand authentication send an anonymous caller to login, and the
                // logoff still runs first on this path.
                if ((downloadAuthenticationMode.RequiresAuthentication() && CurrentEmail == null))
                {
                    Logoff(isLogoffAfterDownload);
                    return new RedirectToLoginResult(Request, "true");
                }

                MftContext.ForWebUi.GenericContext("File download call " + guid + " check expiration").Log();
                // Maintainers skip both the expiry check and the availability check below, but
                // they still reach the physical-deletion check.
                if (CurrentUser == null || !CurrentUser.Type.IsEqualTo(UserType.Maintainer))
                {
                    var isAvailabilityStateValid = true;
                    var currentUserIsAdmin = false;
                    var isDeletedForEmail = file.AvailabilityState == AvailabilityState.Deleted;

                    var isExpired = FileExpiration.IsExpired(file, downloadAuthenticationMode); //just checking the expiration date set on the file (that may be different from the transfer it's sent in). 

                    // The transfer's sender may download past expiry, while every other caller,
                    // signed in or not, is stopped by the next check.
                    var emailIsSender = CurrentEmail != null && CurrentEmail.Id == transfer.SenderEmailId;

                    if (!emailIsSender && isExpired)
                    {
                        MftContext.ForWebUi.GenericContext("An anonymous user has tried to download an expired file....").Log();

                        var returnView = GetViewForUnavailableFile(file, isExpired);
                        Logoff(isLogoffAfterDownload);
                        return returnView;
                    }

                    //////////////////////// Authentication passed
                    if (CurrentEmail != null)
                    {
                        // CanBeDownloadedBy decides availability for this email and also
                        // overwrites isExpired through its out parameter. The unavailable view
                        // below therefore follows its verdict, not FileExpiration's.
                        isAvailabilityStateValid = file.CanBeDownloadedBy(CurrentEmail, out isExpired);
                        currentUserIsAdmin = CurrentUserCan(PermissionArea.Deleted.CanDownload);
                        // A Deleted file stays deleted for this email only when the email is the
                        // sender or this email's own download record for the file is Deleted. For
                        // example, a recipient whose record is still Available clears the flag.
                        // Only the first record is read, and if none comes back the indexer throws
                        // and the outer catch returns the not-found view.
                        isDeletedForEmail = isDeletedForEmail &&
                                                          (CurrentEmail.Id == transfer.SenderEmailId ||
                                                           Provider.DownloadProvider
                                                               .GetByEmailIdAndFileId(CurrentEmail.Id, file.Id)[0]
                                                               .FileAvailabilityState == AvailabilityState.Deleted);
                    }

                    // For an anonymous caller the defaults stand, so only a file whose own state
                    // is Deleted is refused here. Holders of the Deleted download permission
                    // bypass the deleted flag, but not CanBeDownloadedBy.
                    if (!isAvailabilityStateValid || (!currentUserIsAdmin && isDeletedForEmail))
                    {
                        MftContext.ForWebUi.GenericContext("File download call " + guid + " check availability (" + file.AvailabilityState + ")").Log();

                        var returnView = GetViewForUnavailableFile(file, isExpired); 
                        Logoff(isLogoffAfterDownload);
                        return returnView;
                    }
                }

                // This check applies to every caller, maintainers included. False is passed
                // because the helper shows FilePurged for physically deleted files before it ever
                // looks at expiry.
                if (file.IsPhysicallyDeleted.ToBool())
                {
                    var returnView = GetViewForUnavailableFile(file, false);
                    Logoff(isLogoffAfterDownload);
                    return returnView;
                }

                ActionResult result = GetDownloadResultOrAvailabilityView(file, transfer);
                Logoff(isLogoffAfterDownload);
                // License recomputation runs on a new thread that the request does not wait for,
                // and it is started only on this success path.
                new System.Threading.Thread(Provider.LicenseProvider.RecomputeLicencesBasedOnTheirSerials).Start();
                return result;
            }
            catch (Exception e)
            {
                // Any exception in the checks, lookups or result building is logged and answered
                // with the not-found view.
                MftContext.ForWebUi.UnexpectedErrorInAction("Index", "FileDownload", e).Log();
                Logoff(isLogoffAfterDownload);
                return PageNotFoundView;
            }
        }

        // ReSharper disable MemberCanBeMadeStatic.Local
        private void Logoff(bool shouldLogOff)
        {
            // Logs off through LoginController only when the caller asked for it.
            if (shouldLogOff)
                LoginController.LogOffUser(Response, Session);
        }
        // ReSharper restore MemberCanBeMadeStatic.Local

        private ActionResult GetDownloadResultOrAvailabilityView(DataLayer.Schema.File file, FilesTransfer transfer)
        {
            // Only Available produces a download, and Removing and BeingRestored get the
            // not-yet-available view. Every other state, Deleted included, ends as not found, even
            // after the checks above passed.
            switch (file.AvailabilityState)
            {
                case AvailabilityState.Available:
                    try
                    {
                        // Path.Combine throws on a null part, and that failure is logged and
                        // answered as not found instead of reaching the outer handler.
                        string path = Path.Combine(file.DestinationStorage.BasePath, file.RelativePath);
                        var destinationStorage = file.DestinationStorage;

                        return new DownloadResult { FileDownloadName = file.FileName, PhysicalPath = path, FilePathType = DownloadResult.PathType.Physical, File = file, Email = CurrentEmail , DownloadNotice = transfer.DownloadNotice };
                    }
                    catch (Exception exception)
                    {
                        MftContext.ForWebUi.FailedToServeFileStream(exception).Log();
                        return PageNotFoundView;
                    }

                case AvailabilityState.Removing:
                case AvailabilityState.BeingRestored:
                    return View("FileNotAvailableYet");
                default:
                    return PageNotFoundView;
            }

        }

        /// <summary>
        /// Picks the refusal view in a fixed order: physical deletion first, then the in-progress
        /// states, then expiry, else not found. For example, an expired file still Uploading shows
        /// FileNotAvailableYet, not the expiry message.
        /// </summary>
        private ActionResult GetViewForUnavailableFile(DataLayer.Schema.File file, bool isExpired)
        {
            if (file.IsPhysicallyDeleted.ToBool())
                return View("FilePurged");

            switch (file.AvailabilityState)
            {
                case AvailabilityState.Removing:
                case AvailabilityState.BeingRestored:
                case AvailabilityState.Uploading:
                    return View("FileNotAvailableYet");
            }

            if (isExpired)
            {
                // IsLoginView is set only when no user is signed in, while the expiry message
                // itself is the same for everyone.
                if (CurrentUser == null)
                    ViewBag.IsLoginView = true;
                return new MessageResult { Title = "The file is expired", Message = "The requested files are no longer available.", CurrentUser = CurrentUser };
            }

            return PageNotFoundView;
        }

        private bool PassesSimpleValidation(string guid)
        {
            // Only these six characters are screened, so any other string passes, whatever its
            // format.
            return guid.IndexOfAny("<>'\\/\"".ToCharArray()) == -1;
        }

        public enum Permission
        {
            DownloadDeleted,
        }

    }
}
