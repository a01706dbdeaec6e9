/*
 * Represents one file-transfer record: message text, sender and source agent, recipient count,
 * delivery and draft settings, availability and read flag. The record persists through stored
 * procedures on the inherited data access provider. Helpers for files, recipients, the agent and
 * the sender email each run a fresh query through the related class or provider, keyed by Id or
 * the stored foreign-key ids, with no caching. Insert, Update, Reload and Delete follow a fixed
 * pattern in which every column is sent as a parameter and rows are read back through
 * FillFromRecord's positional layout check. Single-row and full-table reads rethrow failures as
 * data-layer exceptions, while the filtered list lookups turn a DataAccessException into an empty
 * list.
 */
#pragma warning disable 1591

namespace PRILEVEX.DataLayer.Schema
{
	using System;
	using System.Collections.Generic;
	using System.Data;
	using System.Linq;
	using ObdeRen.DataAccess;
	using ObdeRen.LoggingAndExceptions;
	using PRILEVEX.DataLayer;
	using PRILEVEX.DataLayer.Schema.Types;
	using PRILEVEX.DataLayer.Schema.Configs;
	using PRILEVEX.DataLayer.Providers;
	using PRILEVEX.Logging;

	public class FilesTransfer : DataAccessAware, RecordFillable, IdAble
	{
		/// <summary>
		/// Queries by the current Id on every call; for an object never inserted or loaded, Id is
		/// 0.
		/// </summary>
		public virtual List<File> GetAllFiles ()
		{
			return File.GetByFilesTransferId(Id, underlyingDataAccessProvider);
		}

		public virtual List<Recipient> GetAllRecipients ()
		{
			return Recipient.GetByFilesTransferId(Id, underlyingDataAccessProvider);
		}

		/// <summary>
		/// One address per recipient row in the order returned, with duplicates kept; each
		/// recipient's RecipientEmail is dereferenced.
		/// </summary>
		public virtual List<string> GetListOfAllRecipientEmails ()
		{
			List<string> emailList = new List<string>();
			GetAllRecipients().ForEach(recipient =>
				{
					emailList.Add(recipient.RecipientEmail.EmailAddress);
				});
			return emailList;
		}
		
		/// <summary>
		/// Passes baseUrlAndCompany through unchanged, together with the provider's SMTP
		/// configuration cast to SmtpConfig.
		/// </summary>
		public virtual void SendEmailToRecipients (string baseUrlAndCompany)
		{
			string ignoredTemplateParam = baseUrlAndCompany.TrimEnd("\\/".ToCharArray()) + "/";
			MftEmailSender.SendTransferToRecipients(this, baseUrlAndCompany, (SmtpConfig)this.Provider.ConfigProvider.GetSmtpConfig());
		}
		
		/// <summary>
		/// Joins addresses with a comma and space, e.g. ["a@x", "b@y"] gives "a@x, b@y". No
		/// recipients gives an empty string. Each read runs the recipient query again.
		/// </summary>
		public virtual string StringOfAllRecipientEmails {
			get {
				List<string> recipientEmailList = GetListOfAllRecipientEmails();
				// Aggregate without a seed throws on an empty sequence, so the count check must
				// come first.
				if (recipientEmailList.Count > 0) {
					string allEmailStrings = recipientEmailList.Aggregate(
					(accu, item) => accu + ", " + item);
					return allEmailStrings;
				}
				return "";
			}
		}
		
		/// <summary>
		/// Returns the constant "-" in every case and runs no query.
		/// </summary>
		public virtual string AvailableFilesCount {
			get {
				return "-";
			}
		}
		
		/// <summary>
		/// Deletes each file row before the transfer row. If a file deletion throws, the remaining
		/// files and the transfer itself are left in place.
		/// </summary>
		public virtual void DeleteWithFiles ()
		{
			GetAllFiles().ForEach(file =>
			                      {
			                      	file.Delete();
			                      });
			Delete();
		}
		
		/// <summary>
		/// Loads the full file list just to test its count, so it costs the same query as
		/// GetAllFiles.
		/// </summary>
		public virtual bool HasFiles ()
		{
			List<File> allFilesOfMe = GetAllFiles();
			return allFilesOfMe.Count > 0;
		}
		
		/// <summary>
		/// Any nonzero IsUnread is treated as unread and reset to 0. It changes only memory and
		/// returns this, so Update is still needed to persist it.
		/// </summary>
		public FilesTransfer MarkAsRead ()
		{
			if (IsUnread != 0)
			{
				IsUnread = 0;
			}
			return this;
		}
		
		/// <summary>
		/// Update writes every column, so other unsaved property changes on this object are saved
		/// along with the read flag.
		/// </summary>
		public void MarkAsReadAndSave ()
		{
			MarkAsRead().Update();
		}
		
		/// <summary>
		/// Delegates to each file. The transfer row itself is not updated here.
		/// </summary>
		public void MarkAsDeletedForRecipientEmailId (long emailId)
		{
			GetAllFiles().ForEach(file =>
			                      {
			                      	file.MarkAsDeletedForRecipientEmailId(emailId);
			                      });
		}
		
		/// <summary>
		/// Long key, unlike CompanyDetails' int. It is assigned only by Insert, the internal
		/// constructor and FillFromRecord, or by subclasses.
		/// </summary>
		public long Id { get; protected set; }

		public string Subject { get; set; }
		
		/// <summary>
		/// Like every Set method below, it assigns the property and returns this for chaining, with
		/// no database access.
		/// </summary>
		public FilesTransfer SetSubject (string subject)
		{
			Subject = subject;
			return this;
		}

		public string Body { get; set; }
		
		public FilesTransfer SetBody (string body)
		{
			Body = body;
			return this;
		}

		public int SourceAgentId { get; set; }
		
		public FilesTransfer SetSourceAgentId (int sourceAgentId)
		{
			SourceAgentId = sourceAgentId;
			return this;
		}
		
		/// <summary>
		/// Builds a new AgentProvider and looks up SourceAgentId on each read; repeated access
		/// repeats the query.
		/// </summary>
		public Agent SourceAgent
		{
			get { return new AgentProvider(underlyingDataAccessProvider).GetById(SourceAgentId); }
		}

		public long SenderEmailId { get; set; }
		
		public FilesTransfer SetSenderEmailId (long senderEmailId)
		{
			SenderEmailId = senderEmailId;
			return this;
		}
		
		/// <summary>
		/// Same per-read lookup as SourceAgent, keyed by SenderEmailId through an EmailProvider.
		/// </summary>
		public Email SenderEmail
		{
			get { return new EmailProvider(underlyingDataAccessProvider).GetById(SenderEmailId); }
		}

		public int NumberOfRecipients { get; set; }
		
		public FilesTransfer SetNumberOfRecipients (int numberOfRecipients)
		{
			NumberOfRecipients = numberOfRecipients;
			return this;
		}

		public DownloadAuthenticationMode DownloadAuthenticationMode { get; set; }
		
		public FilesTransfer SetDownloadAuthenticationMode (DownloadAuthenticationMode downloadAuthenticationMode)
		{
			DownloadAuthenticationMode = downloadAuthenticationMode;
			return this;
		}

		public YesNoByte UploadSuccess { get; set; }
		
		public FilesTransfer SetUploadSuccess (YesNoByte uploadSuccess)
		{
			UploadSuccess = uploadSuccess;
			return this;
		}

		public YesNoByte UploadFailure { get; set; }
		
		public FilesTransfer SetUploadFailure (YesNoByte uploadFailure)
		{
			UploadFailure = uploadFailure;
			return this;
		}

		public DownloadNotice DownloadNotice { get; set; }
		
		public FilesTransfer SetDownloadNotice (DownloadNotice downloadNotice)
		{
			DownloadNotice = downloadNotice;
			return this;
		}

		public DateTime CreationDate { get; set; }
		
		public FilesTransfer SetCreationDate (DateTime creationDate)
		{
			CreationDate = creationDate;
			return this;
		}

		public AvailabilityState AvailabilityState { get; set; }
		
		public FilesTransfer SetAvailabilityState (AvailabilityState availabilityState)
		{
			AvailabilityState = availabilityState;
			return this;
		}

		public string DraftTo { get; set; }
		
		public FilesTransfer SetDraftTo (string draftTo)
		{
			DraftTo = draftTo;
			return this;
		}

		public double DraftExpirationDays { get; set; }
		
		public FilesTransfer SetDraftExpirationDays (double draftExpirationDays)
		{
			DraftExpirationDays = draftExpirationDays;
			return this;
		}

		public int DraftMaxDownloads { get; set; }
		
		public FilesTransfer SetDraftMaxDownloads (int draftMaxDownloads)
		{
			DraftMaxDownloads = draftMaxDownloads;
			return this;
		}

		public string Guid { get; set; }
		
		public FilesTransfer SetGuid (string guid)
		{
			Guid = guid;
			return this;
		}

		public string SenderNameOverride { get; set; }
		
		public FilesTransfer SetSenderNameOverride (string senderNameOverride)
		{
			SenderNameOverride = senderNameOverride;
			return this;
		}

		/// <summary>
		/// Stored as a raw byte rather than YesNoByte; MarkAsRead treats any value other than 0 as
		/// unread.
		/// </summary>
		public byte IsUnread { get; set; }
		
		public FilesTransfer SetIsUnread (byte isUnread)
		{
			IsUnread = isUnread;
			return this;
		}

		public FilesTransfer () : base() {}
		public FilesTransfer (DataAccessProvider dataProvider) : base(dataProvider) {}
		
		/// <summary>
		/// Assigns all eighteen fields positionally with no database call; argument order must
		/// match the parameter list exactly.
		/// </summary>
		internal FilesTransfer (long id, string subject, string body, int sourceAgentId, long senderEmailId, int numberOfRecipients, DownloadAuthenticationMode downloadAuthenticationMode, YesNoByte uploadSuccess, YesNoByte uploadFailure, DownloadNotice downloadNotice, DateTime creationDate, AvailabilityState availabilityState, string draftTo, double draftExpirationDays, int draftMaxDownloads, string guid, string senderNameOverride, byte isUnread, DataAccessProvider dataProvider)
			: base(dataProvider)
		{
			Id = id;
			Subject = subject;
			Body = body;
			SourceAgentId = sourceAgentId;
			SenderEmailId = senderEmailId;
			NumberOfRecipients = numberOfRecipients;
			DownloadAuthenticationMode = downloadAuthenticationMode;
			UploadSuccess = uploadSuccess;
			UploadFailure = uploadFailure;
			DownloadNotice = downloadNotice;
			CreationDate = creationDate;
			AvailabilityState = availabilityState;
			DraftTo = draftTo;
			DraftExpirationDays = draftExpirationDays;
			DraftMaxDownloads = draftMaxDownloads;
			Guid = guid;
			SenderNameOverride = senderNameOverride;
			IsUnread = isUnread;
		}

		/// <summary>
		/// Sends all seventeen data columns, but not Id, and reads the generated key as a long
		/// scalar. keepOldId leaves Id untouched while still returning the new key, so the object
		/// can stay pointed at its earlier row.
		/// </summary>
		public long Insert (bool keepOldId = false)
		{
			try
			{
				StoredProcedure sp = underlyingDataAccessProvider.PrepareStoredProcedure("mftFilesTransferInsert");
				sp.AddParam("subject", DbType.String, Subject);
				sp.AddParam("body", DbType.String, Body);
				sp.AddParam("sourceAgentId", DbType.Int32, SourceAgentId);
				sp.AddParam("senderEmailId", DbType.Int64, SenderEmailId);
				sp.AddParam("numberOfRecipients", DbType.Int32, NumberOfRecipients);
				// Enum-typed properties go in as Int32 or Byte to match the widths FillFromRecord
				// reads back, GetInt32 for modes and states and GetByte for the yes/no flags and
				// notice.
				sp.AddParam("downloadAuthenticationMode", DbType.Int32, DownloadAuthenticationMode);
				sp.AddParam("uploadSuccess", DbType.Byte, UploadSuccess);
				sp.AddParam("uploadFailure", DbType.Byte, UploadFailure);
				sp.AddParam("downloadNotice", DbType.Byte, DownloadNotice);
				sp.AddParam("creationDate", DbType.DateTime, CreationDate);
				sp.AddParam("availabilityState", DbType.Int32, AvailabilityState);
				sp.AddParam("draftTo", DbType.String, DraftTo);
				sp.AddParam("draftExpirationDays", DbType.Double, DraftExpirationDays);
				sp.AddParam("draftMaxDownloads", DbType.Int32, DraftMaxDownloads);
				sp.AddParam("guid", DbType.String, Guid);
				sp.AddParam("senderNameOverride", DbType.String, SenderNameOverride);
				sp.AddParam("isUnread", DbType.Byte, IsUnread);
				long newId = sp.ExecuteScalarToLong();
				if (!keepOldId)
				{
					Id = newId;
				}
				return newId;
			}
			catch (DataAccessException sqlEx)
			{
				throw MftContext.ForDataLayer
					.FailedToExecuteStoredProcedure("mftFilesTransferInsert", sqlEx)
					.ToDataLayerException();
			}
		}

		/// <summary>
		/// Keyed by filesTransferId = Id and rewrites all seventeen data columns, not just changed
		/// ones. Exactly one affected row is required; 0 for a missing Id, or more, raises a
		/// data-layer exception.
		/// </summary>
		public virtual void Update ()
		{
			try
			{
				StoredProcedure sp = underlyingDataAccessProvider.PrepareStoredProcedure("mftFilesTransferUpdate");
				sp.AddParam("filesTransferId", DbType.Int64, Id);
				sp.AddParam("subject", DbType.String, Subject);
				sp.AddParam("body", DbType.String, Body);
				sp.AddParam("sourceAgentId", DbType.Int32, SourceAgentId);
				sp.AddParam("senderEmailId", DbType.Int64, SenderEmailId);
				sp.AddParam("numberOfRecipients", DbType.Int32, NumberOfRecipients);
				sp.AddParam("downloadAuthenticationMode", DbType.Int32, DownloadAuthenticationMode);
				sp.AddParam("uploadSuccess", DbType.Byte, UploadSuccess);
				sp.AddParam("uploadFailure", DbType.Byte, UploadFailure);
				sp.AddParam("downloadNotice", DbType.Byte, DownloadNotice);
				sp.AddParam("creationDate", DbType.DateTime, CreationDate);
				sp.AddParam("availabilityState", DbType.Int32, AvailabilityState);
				sp.AddParam("draftTo", DbType.String, DraftTo);
				sp.AddParam("draftExpirationDays", DbType.Double, DraftExpirationDays);
				sp.AddParam("draftMaxDownloads", DbType.Int32, DraftMaxDownloads);
				sp.AddParam("guid", DbType.String, Guid);
				sp.AddParam("senderNameOverride", DbType.String, SenderNameOverride);
				sp.AddParam("isUnread", DbType.Byte, IsUnread);
				int rowUpdateCount = sp.ExecuteNonQuery();
				if (rowUpdateCount != 1)
				{
					throw MftContext.ForDataLayer
						.WrongNumberOfRowsAffectedByStoredProcedure("mftFilesTransferUpdate", rowUpdateCount)
						.ToDataLayerException();
				}
			}
			catch (DataAccessException sqlEx)
			{
				throw MftContext.ForDataLayer
					.FailedToExecuteStoredProcedure("mftFilesTransferUpdate", sqlEx)
					.ToDataLayerException();
			}
		}

		/// <summary>
		/// Replaces every data property from a fresh GetById while keeping Id, so unsaved local
		/// edits are discarded.
		/// </summary>
		public virtual FilesTransfer Reload ()
		{
			FilesTransfer reloadedEntity = GetById(Id, underlyingDataAccessProvider);
			Subject = reloadedEntity.Subject;
			Body = reloadedEntity.Body;
			SourceAgentId = reloadedEntity.SourceAgentId;
			SenderEmailId = reloadedEntity.SenderEmailId;
			NumberOfRecipients = reloadedEntity.NumberOfRecipients;
			DownloadAuthenticationMode = reloadedEntity.DownloadAuthenticationMode;
			UploadSuccess = reloadedEntity.UploadSuccess;
			UploadFailure = reloadedEntity.UploadFailure;
			DownloadNotice = reloadedEntity.DownloadNotice;
			CreationDate = reloadedEntity.CreationDate;
			AvailabilityState = reloadedEntity.AvailabilityState;
			DraftTo = reloadedEntity.DraftTo;
			DraftExpirationDays = reloadedEntity.DraftExpirationDays;
			DraftMaxDownloads = reloadedEntity.DraftMaxDownloads;
			Guid = reloadedEntity.Guid;
			SenderNameOverride = reloadedEntity.SenderNameOverride;
			IsUnread = reloadedEntity.IsUnread;
			return this;
		}

		public void Delete ()
		{
			Delete(Id, underlyingDataAccessProvider);
		}

		/// <summary>
		/// Used by the instance Delete and DeleteWithFiles. It requires exactly one row removed and
		/// does not touch related file rows.
		/// </summary>
		internal static void Delete (long id, DataAccessProvider daProvider)
		{
			try
			{
				StoredProcedure sp = daProvider.PrepareStoredProcedure("mftFilesTransferDelete");
				sp.AddParam("filesTransferId", DbType.Int64, id);
				int rowUpdateCount = sp.ExecuteNonQuery();
				if (rowUpdateCount != 1)
				{
					throw MftContext.ForDataLayer
						.WrongNumberOfRowsAffectedByStoredProcedure("mftFilesTransferDelete", rowUpdateCount)
						.ToDataLayerException();
				}
			}
			catch (DataAccessException sqlEx)
			{
				throw MftContext.ForDataLayer
					.FailedToExecuteStoredProcedure("mftFilesTransferDelete", sqlEx)
					.ToDataLayerException();
			}
		}

		/// <summary>
		/// Single-row read whose failures are rethrown with the procedure name, unlike the filtered
		/// list lookups below.
		/// </summary>
		internal static FilesTransfer GetById (long id, DataAccessProvider daProvider)
		{
			try
			{
				StoredProcedure sp = daProvider.PrepareStoredProcedure("mftFilesTransferSelectById");
				sp.AddParam("filesTransferId", DbType.Int64, id);
				return sp.ExecuteReaderToOne<FilesTransfer, FillerFromRecord<FilesTransfer>>();
			}
			catch (DataAccessException sqlEx)
			{
				throw MftContext.ForDataLayer
					.FailedToExecuteStoredProcedure("mftFilesTransferSelectById", sqlEx)
					.ToDataLayerException();
			}
		}
		
		/// <summary>
		/// A DataAccessException here yields an empty list instead of an exception, so a caller
		/// sees the same result for a failed query as for no matching transfers. The sibling
		/// lookups below behave the same way.
		/// </summary>
		internal static List<FilesTransfer> GetBySenderEmailId (long SenderEmailId, DataAccessProvider daProvider)
		{
			try
			{
				StoredProcedure sp = daProvider.PrepareStoredProcedure("mftFilesTransferSelectBySenderEmailId");
				sp.AddParam("senderEmailId", DbType.Int64, SenderEmailId);
				return sp.ExecuteReaderTo<FilesTransfer, FillerFromRecord<FilesTransfer>>();
			}
			catch (DataAccessException)
			{
				return new List<FilesTransfer>();
			}
		}
		
		/// <summary>
		/// Filters on both sender and state; the state enum is sent as Int32.
		/// </summary>
		internal static List<FilesTransfer> GetBySenderEmailIdAndAvailabilityState (long SenderEmailId, AvailabilityState AvailabilityState, DataAccessProvider daProvider)
		{
			try
			{
				StoredProcedure sp = daProvider.PrepareStoredProcedure("mftFilesTransferSelectBySenderEmailIdAndAvailabilityState");
				sp.AddParam("senderEmailId", DbType.Int64, SenderEmailId);
				sp.AddParam("availabilityState", DbType.Int32, AvailabilityState);
				return sp.ExecuteReaderTo<FilesTransfer, FillerFromRecord<FilesTransfer>>();
			}
			catch (DataAccessException)
			{
				return new List<FilesTransfer>();
			}
		}
		
		internal static List<FilesTransfer> GetBySourceAgentId (int SourceAgentId, DataAccessProvider daProvider)
		{
			try
			{
				StoredProcedure sp = daProvider.PrepareStoredProcedure("mftFilesTransferSelectBySourceAgentId");
				sp.AddParam("sourceAgentId", DbType.Int32, SourceAgentId);
				return sp.ExecuteReaderTo<FilesTransfer, FillerFromRecord<FilesTransfer>>();
			}
			catch (DataAccessException)
			{
				return new List<FilesTransfer>();
			}
		}
		
		internal static List<FilesTransfer> GetBySourceAgentIdAndAvailabilityState (int SourceAgentId, AvailabilityState AvailabilityState, DataAccessProvider daProvider)
		{
			try
			{
				StoredProcedure sp = daProvider.PrepareStoredProcedure("mftFilesTransferSelectBySourceAgentIdAndAvailabilityState");
				sp.AddParam("sourceAgentId", DbType.Int32, SourceAgentId);
				sp.AddParam("availabilityState", DbType.Int32, AvailabilityState);
				return sp.ExecuteReaderTo<FilesTransfer, FillerFromRecord<FilesTransfer>>();
			}
			catch (DataAccessException)
			{
				return new List<FilesTransfer>();
			}
		}
		
		/// <summary>
		/// Returns a list, so any number of rows sharing the same Guid value are all passed back.
		/// </summary>
		internal static List<FilesTransfer> GetByGuid (string Guid, DataAccessProvider daProvider)
		{
			try
			{
				StoredProcedure sp = daProvider.PrepareStoredProcedure("mftFilesTransferSelectByGuid");
				sp.AddParam("guid", DbType.String, Guid);
				return sp.ExecuteReaderTo<FilesTransfer, FillerFromRecord<FilesTransfer>>();
			}
			catch (DataAccessException)
			{
				return new List<FilesTransfer>();
			}
		}
		
		/// <summary>
		/// Matches the stored byte exactly, so asking for 1 does not return rows holding other
		/// nonzero values.
		/// </summary>
		internal static List<FilesTransfer> GetByIsUnread (byte IsUnread, DataAccessProvider daProvider)
		{
			try
			{
				StoredProcedure sp = daProvider.PrepareStoredProcedure("mftFilesTransferSelectByIsUnread");
				sp.AddParam("isUnread", DbType.Byte, IsUnread);
				return sp.ExecuteReaderTo<FilesTransfer, FillerFromRecord<FilesTransfer>>();
			}
			catch (DataAccessException)
			{
				return new List<FilesTransfer>();
			}
		}
		
		/// <summary>
		/// Unlike the filtered lookups, a failure here is rethrown, not turned into an empty list.
		/// </summary>
		internal static List<FilesTransfer> GetAll (DataAccessProvider daProvider)
		{
			try
			{
				StoredProcedure sp = daProvider.PrepareStoredProcedure("mftFilesTransferSelectAll");
				return sp.ExecuteReaderTo<FilesTransfer, FillerFromRecord<FilesTransfer>>();
			}
			catch (DataAccessException sqlEx)
			{
				throw MftContext.ForDataLayer
					.FailedToExecuteStoredProcedure("mftFilesTransferSelectAll", sqlEx)
					.ToDataLayerException();
			}
		}

		/// <summary>
		/// Fills this object from one row. The names are checked first so that a reordered or
		/// renamed result set throws instead of silently filling the wrong properties.
		/// </summary>
		void RecordFillable.FillFromRecord (IDataRecord dataRecord)
		{
			// At least eighteen columns are required; extra trailing columns are ignored.
			if (dataRecord.FieldCount < 18)
			{
				throw MftContext.ForDataLayer
					.UnexpectedColumnCountFromStoredProcedure("FilesTransfer", "18", dataRecord.FieldCount.ToString())
					.ToDataLayerException();
			}
			// Ordinal, case-sensitive comparison by position; a differently cased or misordered
			// column name fails the whole row.
			if (
				dataRecord.GetName(0) != "filesTransferId" ||
				dataRecord.GetName(1) != "subject" ||
				dataRecord.GetName(2) != "body" ||
				dataRecord.GetName(3) != "sourceAgentId" ||
				dataRecord.GetName(4) != "senderEmailId" ||
				dataRecord.GetName(5) != "numberOfRecipients" ||
				dataRecord.GetName(6) != "downloadAuthenticationMode" ||
				dataRecord.GetName(7) != "uploadSuccess" ||
				dataRecord.GetName(8) != "uploadFailure" ||
				dataRecord.GetName(9) != "downloadNotice" ||
				dataRecord.GetName(10) != "creationDate" ||
				dataRecord.GetName(11) != "availabilityState" ||
				dataRecord.GetName(12) != "draftTo" ||
				dataRecord.GetName(13) != "draftExpirationDays" ||
				dataRecord.GetName(14) != "draftMaxDownloads" ||
				dataRecord.GetName(15) != "guid" ||
				dataRecord.GetName(16) != "senderNameOverride" ||
				dataRecord.GetName(17) != "isUnread"
			)
			{
				throw MftContext.ForDataLayer
					.UnexpectedColumnNameFromStoredProcedure("FilesTransfer")
					.ToDataLayerException();
			}
			// Database NULLs map to 0 for numbers and enums and to null for strings.
			Id = dataRecord[0] != DBNull.Value ? dataRecord.GetInt64(0) : 0;
			Subject = dataRecord[1] != DBNull.Value ? dataRecord.GetString(1) : null;
			Body = dataRecord[2] != DBNull.Value ? dataRecord.GetString(2) : null;
			SourceAgentId = dataRecord[3] != DBNull.Value ? dataRecord.GetInt32(3) : 0;
			SenderEmailId = dataRecord[4] != DBNull.Value ? dataRecord.GetInt64(4) : 0;
			NumberOfRecipients = dataRecord[5] != DBNull.Value ? dataRecord.GetInt32(5) : 0;
			DownloadAuthenticationMode = (DownloadAuthenticationMode) (dataRecord[6] != DBNull.Value ? dataRecord.GetInt32(6) : 0);
			// The double cast turns the conditional's result into a byte before it becomes the
			// enum, so NULL maps to the enum member with value 0.
			UploadSuccess = (YesNoByte) (byte) (dataRecord[7] != DBNull.Value ? dataRecord.GetByte(7) : 0);
			UploadFailure = (YesNoByte) (byte) (dataRecord[8] != DBNull.Value ? dataRecord.GetByte(8) : 0);
			DownloadNotice = (DownloadNotice) (dataRecord[9] != DBNull.Value ? dataRecord.GetByte(9) : 0);
			// A NULL creation date falls back to a fixed constant date rather than
			// DateTime.MinValue.
			CreationDate = dataRecord[10] != DBNull.Value ? dataRecord.GetDateTime(10) : new DateTime(1980, 1, 1);
			AvailabilityState = (AvailabilityState) (dataRecord[11] != DBNull.Value ? dataRecord.GetInt32(11) : 0);
			DraftTo = dataRecord[12] != DBNull.Value ? dataRecord.GetString(12) : null;
			DraftExpirationDays = dataRecord[13] != DBNull.Value ? dataRecord.GetDouble(13) : 0;
			DraftMaxDownloads = dataRecord[14] != DBNull.Value ? dataRecord.GetInt32(14) : 0;
			Guid = dataRecord[15] != DBNull.Value ? dataRecord.GetString(15) : null;
			SenderNameOverride = dataRecord[16] != DBNull.Value ? dataRecord.GetString(16) : null;
			// The explicit byte cast is needed because both branches of the conditional must
			// produce a byte to assign to IsUnread.
			IsUnread = dataRecord[17] != DBNull.Value ? dataRecord.GetByte(17) : (byte) 0;
		}

		/// <summary>
		/// Exposes the long Id for IdAble consumers.
		/// </summary>
		public long GetId ()
		{
			return Id;
		}

	} // class
	
} // namespace

#pragma warning restore 1591
