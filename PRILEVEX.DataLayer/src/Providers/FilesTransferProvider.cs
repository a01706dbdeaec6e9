/*
 * Builds, reads and deletes FilesTransfer rows through the data-access provider given at
 * construction. Each lookup, delete and constructor call passes underlyingDataAccessProvider to
 * FilesTransfer's static methods or constructors, so the provider holds no other state.
 * CreateDefault fills a new unsaved transfer from one read of the transfer settings and gives it a
 * fresh GUID in the "N" format. The two Create overloads apply no defaults.
 */
using System;
using System.Collections.Generic;
using ObdeRen.DataAccess;
using PRILEVEX.DataLayer.Schema;
using PRILEVEX.DataLayer.Schema.Types;

namespace PRILEVEX.DataLayer.Providers
{
	/// <summary>
	/// Reads and creates file-transfer rows.
	/// </summary>
	public class FilesTransferProvider : DataAccessAware
	{
	    #region Custom Code

		/// <summary>
		/// Creates FilesTransfer with default config values
		/// </summary>
		/// <param name="senderEmailId">Id of the sender email</param>
		/// <param name="sourceAgentId">Id of the source agent</param>
		/// <returns>New FilesTransfer</returns>
		public FilesTransfer CreateDefault(Int64 senderEmailId, Int32 sourceAgentId,
		                                   DownloadAuthenticationMode authenticationMode =
		                                   	DownloadAuthenticationMode.StandardAuthentication)
		{
			// Reads the transfer settings once. Every default below comes from this same snapshot.
			var config = Provider.ConfigProvider.GetTransferSettings().Properties;
			// A non-default authenticationMode is used as given; otherwise DownloadAuthenticationMode
			// comes from config.
			return new FilesTransfer(underlyingDataAccessProvider)
			       	{
			       		AvailabilityState = AvailabilityState.ComposingButNotSaved,
			       		Body = string.Empty,
			       		CreationDate = DateTime.Now,
			       		DownloadAuthenticationMode = authenticationMode != DownloadAuthenticationMode.StandardAuthentication
			       		                             	? authenticationMode
			       		                             	: config.AuthenticationMode,
			       		DownloadNotice = config.DownloadNotice,
			       		NumberOfRecipients = 0,
			       		Subject = string.Empty,
			       		UploadSuccess = config.UploadSuccess.ToYesNoByte(),
			       		UploadFailure = config.UploadFailure.ToYesNoByte(),
			       		SenderEmailId = senderEmailId,
			       		SourceAgentId = sourceAgentId,
			       		DraftMaxDownloads = config.MaxDownloadsPerRecipient,
			       		DraftExpirationDays = config.ExpireAfter,
			       		Guid = Guid.NewGuid().ToString("N"),
			       		IsUnread = 1
			       	};
		}

        #endregion

	    #region Auto Generated Code

		/// <summary>
		/// The provider passed here goes to the base class. Every method below hands the resulting
		/// underlyingDataAccessProvider to FilesTransfer, so all transfers read or built by one
		/// instance share it.
		/// </summary>
		public FilesTransferProvider(DataAccessProvider dataProvider) : base(dataProvider)
		{
		}

		public virtual FilesTransfer GetById(Int64 id)
		{
			// The lookup is left wholly to FilesTransfer.GetById. What comes back for an id with
			// no row is decided there.
			return FilesTransfer.GetById(id, underlyingDataAccessProvider);
		}

		public virtual List<FilesTransfer> GetAll()
		{
			// Fetches every transfer in one call, with no filter by sender, agent or state.
			return FilesTransfer.GetAll(underlyingDataAccessProvider);
		}

		public virtual void Delete(int id)
		{
			// Deletion is left wholly to FilesTransfer.Delete. Nothing is returned to the caller.
			FilesTransfer.Delete(id, underlyingDataAccessProvider);
		}

		/// <summary>
		/// Returns a transfer bound to the provider, but without the config defaults, GUID or
		/// creation date that CreateDefault sets. The caller must fill in each field.
		/// </summary>
		public virtual FilesTransfer Create()
		{
			return new FilesTransfer(underlyingDataAccessProvider);
		}

		/// <summary>
		/// Each field is stored exactly as passed, including guid and creationDate. Unlike
		/// CreateDefault, no settings are read and no GUID is made here.
		/// </summary>
		public virtual FilesTransfer Create(String subject, String body, Int32 sourceAgentId, Int64 senderEmailId, Int32 numberOfRecipients, DownloadAuthenticationMode downloadAuthenticationMode, YesNoByte uploadSuccess, YesNoByte uploadFailure, DownloadNotice downloadNotice, DateTime creationDate, AvailabilityState availabilityState, String draftTo, Double draftExpirationDays, Int32 draftMaxDownloads, String guid, String senderNameOverride, Byte isUnread)
		{
			// Id 0 marks a new row that is not yet stored.
			return new FilesTransfer(0, subject, body, sourceAgentId, senderEmailId, numberOfRecipients, downloadAuthenticationMode, uploadSuccess, uploadFailure, downloadNotice, creationDate, availabilityState, draftTo, draftExpirationDays, draftMaxDownloads, guid, senderNameOverride, isUnread, underlyingDataAccessProvider);
		}

		/// <summary>
		/// Returns a list, so one sender email can map to many transfers.
		/// </summary>
		public virtual List<FilesTransfer> GetBySenderEmailId(Int64 senderEmailId)
		{
			return FilesTransfer.GetBySenderEmailId(senderEmailId, underlyingDataAccessProvider);
		}

		/// <summary>
		/// Narrows the sender query by state. For example, passing ComposingButNotSaved selects the
		/// kind of draft CreateDefault builds.
		/// </summary>
		public virtual List<FilesTransfer> GetBySenderEmailIdAndAvailabilityState(Int64 senderEmailId, AvailabilityState availabilityState)
		{
			return FilesTransfer.GetBySenderEmailIdAndAvailabilityState(senderEmailId, availabilityState, underlyingDataAccessProvider);
		}

		/// <summary>
		/// The agent id is an Int32 here, while sender email ids are Int64, matching the two field
		/// types.
		/// </summary>
		public virtual List<FilesTransfer> GetBySourceAgentId(Int32 sourceAgentId)
		{
			return FilesTransfer.GetBySourceAgentId(sourceAgentId, underlyingDataAccessProvider);
		}

		/// <summary>
		/// Combines the agent filter with a state filter in one query, as the sender overload does.
		/// </summary>
		public virtual List<FilesTransfer> GetBySourceAgentIdAndAvailabilityState(Int32 sourceAgentId, AvailabilityState availabilityState)
		{
			return FilesTransfer.GetBySourceAgentIdAndAvailabilityState(sourceAgentId, availabilityState, underlyingDataAccessProvider);
		}

		/// <summary>
		/// GetByGuid returns a list rather than a single row, so callers must pick from the result
		/// themselves.
		/// </summary>
		public virtual List<FilesTransfer> GetByGuid(String guid)
		{
			return FilesTransfer.GetByGuid(guid, underlyingDataAccessProvider);
		}

		/// <summary>
		/// isUnread is a byte flag. Passing 1 matches the value CreateDefault gives each new
		/// transfer.
		/// </summary>
		public virtual List<FilesTransfer> GetByIsUnread(Byte isUnread)
		{
			return FilesTransfer.GetByIsUnread(isUnread, underlyingDataAccessProvider);
		}

        #endregion
	}
}
