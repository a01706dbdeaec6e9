/*
 * Backs the inbox pages. It lists received transfers and their files, marks transfers as read,
 * marks transfers and files as deleted for one recipient email, and picks unread ids out of a
 * submitted list. The listing calls choose between everyone's inbox and the current email's inbox
 * according to the ViewOtherInboxes permission.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using PRILEVEX.DataLayer;
using PRILEVEX.DataLayer.Schema;
using PRILEVEX.UiDataViews;
using System.Web;

namespace PRILEVEX.WebUI.Models.Folders
{
	public class Inbox : ModelForController
	{
		/// <summary>
		/// Mark the ft as deleted for a certain email id
		/// </summary>
		/// <param name="selectedFTs">The selected FTs</param>
		/// <param name="selectedFs">The selected Fs</param>
		/// <param name="emailId">User's email id to mark the FT or F as deleted</param>
		internal void DeleteTransfersAndOrFilesForRecipientEmailId(List<long> selectedFTs, List<long> selectedFs, long emailId)
		{
			// Transfers are processed before files, with one GetById per id. An empty list does
			// nothing.
			selectedFTs.ForEach(ftId => ExecuteFtDeleteForRecipientEmailId(ftId, emailId));
			selectedFs.ForEach(fileId => ExecuteFileDeleteForRecipientEmailId(fileId, emailId));
		}

		private void ExecuteFtDeleteForRecipientEmailId(long ftId, long emailId)
		{
			Provider.FilesTransferProvider.GetById(ftId).MarkAsDeletedForRecipientEmailId(emailId);
		}

		private void ExecuteFileDeleteForRecipientEmailId(long fileId, long emailId)
		{
			File file = Provider.FileProvider.GetById(fileId);
			file.MarkAsDeletedForRecipientEmailId(emailId);
		}

		internal List<FilesTransferView> GetInboxTransfers(string term = null)
		{
			var inbox = Permissions.CanAccess(PermissionArea.Inbox.ViewOtherInboxes)
				? Provider.FilesTransferViewProvider.GetInboxForEveryone(term)
				: Provider.FilesTransferViewProvider.GetInboxFor(CurrentEmail, term);
			// Newest received first.
			return inbox.OrderByDescending(ft => ft.Received).ToList();
		}

		internal List<FileView> GetInboxTransferFiles(int filesTransferId)
		{
			return Permissions.CanAccess(PermissionArea.Inbox.ViewOtherInboxes)
				? Provider.FileViewProvider.GetInboxForEveryone(filesTransferId)
				: Provider.FileViewProvider.GetInboxFor(filesTransferId, CurrentEmail);
		}

		internal void MarkTransferAsRead(int filesTransferId)
		{
			Provider.FilesTransferProvider.GetById(filesTransferId).MarkAsReadAndSave();
		}

		/// <summary>
		/// id is a URL-encoded, space-separated list of numbers: "3+7+9" decodes to "3 7 9" and
		/// becomes 3, 7, 9. A non-numeric or empty piece, such as one produced by two adjacent
		/// spaces, makes long.Parse throw.
		/// </summary>
		internal List<long> GetWhichItemsAreUnreadFromList(string id)
		{
			var decoded = HttpUtility.UrlDecode(id);
			var splitted = decoded.Split(' ');
			var listOfIds = splitted.Select(long.Parse);
			var unreadFTs = Provider.FilesTransferProvider.GetByIsUnread(1);
			var unreadIds = unreadFTs.Select(f => f.Id).ToArray();
			// Keeps the submitted order, drops duplicates and returns only ids that are among the
			// unread transfers.
			return listOfIds.Intersect(unreadIds).ToList();
		}
	}
} 
