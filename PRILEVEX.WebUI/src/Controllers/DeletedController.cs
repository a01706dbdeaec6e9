/*
 * Backs the deleted-items page: grids of deleted transfers and their files, plus restore and
 * permanent removal. Restore and PhysicallyRemove take space-separated transfer and file ids and
 * hand each id to a per-item helper. The helpers collect per-file problems in the messages field,
 * which TempData carries to the redirected request. Restoring derives availability from each
 * file's processing state and copies it to the file's downloads. It also updates the transfer, but
 * only when the transfer is marked DeletedByUser. Removal deletes stored files and their rows only
 * in the ReceiverMoved state, then deletes the transfer and its recipients once no files remain.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Web;
using System.Web.Mvc;
using PRILEVEX.DataLayer.Schema;
using PRILEVEX.Logging;
using PRILEVEX.UiDataViews;
using ObdeRen.LoggingAndExceptions;
using Telerik.Web.Mvc;
using PRILEVEX.DataLayer.Schema.Types;
using ObdeRen.Util;
using File = PRILEVEX.DataLayer.Schema.File;

namespace PRILEVEX.WebUI.Controllers
{
    [CustomAuthorize]
    public class DeletedController : ControllerWithUser
    {
        /// <summary>
        /// Holds HTML fragments with HTML-encoded file names. Purge notices carry the literal
        /// placeholder {FileIsPurged} rather than a finished text.
        /// </summary>
        private List<string> messages = new List<string>();
        
        public ActionResult Index()
        {
            return View();
        }

        [HttpPost]
        public ActionResult Restore(string selectedFTs, string selectedFs)
        {
            // Ids are split on spaces with empty entries dropped, so " 12  40 " yields 12 and 40.
            // Transfers are handled before files. A token that is not a number makes Int64.Parse
            // throw, which is caught and rethrown as the action error, and ids already processed
            // stay changed.
            try
            {
                (selectedFTs ?? "").Split(" ".ToCharArray(), StringSplitOptions.RemoveEmptyEntries).Select(str => Int64.Parse(str)).ToList().ForEach(ExecuteFtRestore);
                (selectedFs ?? "").Split(" ".ToCharArray(), StringSplitOptions.RemoveEmptyEntries).Select(str => Int64.Parse(str)).ToList().ForEach(ExecuteFileRestore);
            }
            catch (Exception ex)
            {
                throw MftContext.ForWebUi.UnexpectedErrorInAction("Delete", "Inbox", ex).ToException();
            }
            TempData["errorMessages"] = messages;
            return RedirectToMftIndexRoute();
        }

        [HttpPost]
        public ActionResult PhysicallyRemove(string selectedFTs, string selectedFs)
        {
            // Uses the same id parsing and order as Restore.
            try
            {
                (selectedFTs ?? "").Split(" ".ToCharArray(), StringSplitOptions.RemoveEmptyEntries).Select(str => Int64.Parse(str)).ToList().ForEach(ExecuteFtPhysicallyRemove);
                (selectedFs ?? "").Split(" ".ToCharArray(), StringSplitOptions.RemoveEmptyEntries).Select(str => Int64.Parse(str)).ToList().ForEach(ExecuteFilePhysicallyRemove);
            }
            catch (Exception ex)
            {
                throw MftContext.ForWebUi.UnexpectedErrorInAction("PhysicallyRemove", "Inbox", ex).ToException();
            }
            TempData["errorMessages"] = messages;
            return RedirectToMftIndexRoute();
        }

        [GridAction]
        public ActionResult FilesTransferAjax(string page, string size, string orderBy, string groupBy, string filter, string term)
        {
            var ftViews = GetDeletedTransfers(term);
            return View(new GridModel(ftViews));
        }

        [GridAction]
        public ActionResult TransferDetailsAjax(int filesTransferId)
        {
            // Lists the deleted files of one transfer for the detail grid.
            var fileViews = Provider.FileViewProvider.GetDeletedFor(filesTransferId);
            return View(new GridModel(fileViews));
        }

        private void ExecuteFtRestore(long ftId)
        {
            var ft = Provider.FilesTransferProvider.GetById(ftId);

            // Becomes true once any restored file maps to SomeFilesAreMissing. Purged files are
            // skipped and do not count toward it.
            bool hasUnavailableFiles = false;
            ft.GetAllFiles().ForEach(file => {
                if (file.IsPhysicallyDeleted.ToBool())
                {
                    messages.Add("<b>" + HttpUtility.HtmlEncode(file.FileName) + "</b> ({FileIsPurged})");
                    return;
                }
                var newAvailability = GetNewAvailability(file);
                hasUnavailableFiles |= newAvailability == AvailabilityState.TransferFinishedSomeFilesAreMissing;

                // Downloads get the same state as the file so the two stay consistent.
                file.GetAllDownloads().ForEach(download => {
                    download.FileAvailabilityState = newAvailability;
                    download.Update();
                });
                file.AvailabilityState = newAvailability;
                file.Update();
            });

            // Example: one ReceiverMoved file and one file in another state give
            // SomeFilesAreMissing. A transfer not marked DeletedByUser keeps its state.
            if (ft.AvailabilityState == AvailabilityState.DeletedByUser)
            {
                ft.AvailabilityState = hasUnavailableFiles ? AvailabilityState.TransferFinishedSomeFilesAreMissing : AvailabilityState.TransferFinishedAllFilesAreThere;
                ft.Update();
            }
        }

        public ActionResult Search(string term)
        {
            // Search re-renders Index with the term and a search flag instead of using a view of
            // its own.
            ViewData["term"] = term;
            ViewData["isSearch"] = true;
            return View("Index");
        }

        private void ExecuteFileRestore(long fileId)
        {
            var file = Provider.FileProvider.GetById(fileId);
            if (file.IsPhysicallyDeleted.ToBool())
            {
                messages.Add("<b>" + HttpUtility.HtmlEncode(file.FileName) + "</b> ({FileIsPurged})");
                return;
            }
            var newAvailability = GetNewAvailability(file);

            file.GetAllDownloads().ForEach(download => {
                download.FileAvailabilityState = newAvailability;
                download.Update();
            });
            file.AvailabilityState = newAvailability;
            file.Update();

            var ft = file.FilesTransfer;
            if (ft.AvailabilityState == AvailabilityState.DeletedByUser)
            {
                // The transfer counts as missing files only if some file is neither all-there nor
                // still DeletedByUser. Example: a restored ReceiverMoved file beside a
                // still-deleted file gives TransferFinishedAllFilesAreThere.
                ft.AvailabilityState = ft.GetAllFiles().Any(oneFile => oneFile.AvailabilityState != AvailabilityState.TransferFinishedAllFilesAreThere && !(oneFile.AvailabilityState == AvailabilityState.DeletedByUser)) ? AvailabilityState.TransferFinishedSomeFilesAreMissing : AvailabilityState.TransferFinishedAllFilesAreThere;
                ft.Update();
            }
        }

        private void ExecuteFtPhysicallyRemove(long ftId)
        {
            var ft = Provider.FilesTransferProvider.GetById(ftId);
            ft.GetAllFiles().ForEach(file => {
                // Only ReceiverMoved files are removed. Any other file stays and is reported with
                // its generic state, plus its last attempt date when that state is a processing
                // error.
                if (file.ProcessingState == ProcessingState.ReceiverMoved)
                {
                    DeleteFilePhysically(file);
                }
                else
                {
                    messages.Add("<b>" + HttpUtility.HtmlEncode(file.FileName) + "</b> (" + file.ProcessingState.ToMoreGenericState() + (file.ProcessingState.IsProcessingError() ? " on " + file.LastAttemptTime.ToShortDateString() : "") + ")");
                    Context.Trace("Unable to delete file because it is not available (file processing state is " + file.ProcessingState + ")");
                }
            });
            // Checked after the loop, so a transfer that still holds skipped files is kept.
            if (!ft.HasFiles())
            {
                DeleteFtPhysically(ft);
            }
        }

        private void ExecuteFilePhysicallyRemove(long fileId)
        {
            var file = Provider.FileProvider.GetById(fileId);
            // The transfer is captured before the file row can be deleted, so its remaining files
            // can be checked afterwards.
            var ft = file.FilesTransfer;
            if (file.ProcessingState == ProcessingState.ReceiverMoved)
            {
                DeleteFilePhysically(file);
            }
            else
            {
                messages.Add("<b>" + HttpUtility.HtmlEncode(file.FileName) + "</b> (" + file.ProcessingState.ToMoreGenericState() + (file.ProcessingState.IsProcessingError() ? " on " + file.LastAttemptTime.ToShortDateString() : "") + ")");
            }
            if (!ft.HasFiles())
            {
                DeleteFtPhysically(ft);
            }
        }

        private void DeleteFtPhysically(FilesTransfer ft)
        {
            // Recipient rows are deleted before the transfer row.
            ft.GetAllRecipients().ForEach(recipient => recipient.Delete());
            ft.Delete();
        }

        private void DeleteFilePhysically(File file)
        {
            // The on-disk location is the destination storage base path combined with the file's
            // relative path.
            var path = Path.Combine(file.DestinationStorage.BasePath, file.RelativePath);
            try
            {
                System.IO.File.Delete(path);
            } 
            catch(Exception ex)
            {
                // A failed disk delete is only logged; the download and file rows are still
                // removed below.
                MftContext.ForWebUi.PhysicalFileRemovalFailed(file.FileName, path, ex).Log(Severity.Error);
            }
            file.GetAllDownloads().ForEach(download => download.Delete());
            file.Delete();
        }

        private AvailabilityState GetNewAvailability(File file)
        {
            AvailabilityState newAvailability;
            // Only ReceiverMoved counts as present. Every other processing state maps to
            // SomeFilesAreMissing.
            switch (file.ProcessingState)
            {
                case ProcessingState.ReceiverMoved:
                {
                    newAvailability = AvailabilityState.TransferFinishedAllFilesAreThere;
                    break;
                }
                default:
                {
                    newAvailability = AvailabilityState.TransferFinishedSomeFilesAreMissing;
                    break;
                }
            }
            return newAvailability;
        }


    }
}
