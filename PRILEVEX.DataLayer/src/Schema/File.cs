/*
 * Maps one row of the file table to an object: the row is loaded and saved through the mftFile*
 * stored procedures, and FillFromRecord checks the columns it reads back. The download methods
 * decide whether an email may fetch the file, and record each fetch that happens. In
 * advanced-authentication transfers the count is kept per recipient on Download rows; otherwise
 * one UsedDirectDownloads counter on the file is shared by all recipients. The FilesTransfer and
 * DestinationStorage properties query the database again on every read, so the object holds only
 * ids, never the related objects.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using ObdeRen.DataAccess;
using ObdeRen.LoggingAndExceptions;
using System.Data;
using PRILEVEX.DataLayer.Providers;
using PRILEVEX.DataLayer.Schema.Types;
using PRILEVEX.Logging;

namespace PRILEVEX.DataLayer.Schema
{
    /// <summary>
    /// Every database call in the instance methods goes through underlyingDataAccessProvider, the
    /// provider handed to the base class by the constructor. The fluent Set* methods assign a
    /// property and return the same instance, so calls can be chained.
    /// </summary>
    public class File : DataAccessAware, RecordFillable, IdAble
    {        
        /// <summary>
        /// The full source path of this file including physical path and filename
        /// </summary>
        public string GetFullSourcePath()
        {
            // No separator is added here, so the base path or RelativePath must supply it;
            // "D:\store\" plus "in\a.txt" gives "D:\store\in\a.txt".
            return GetSourceAgentBasePath() + RelativePath;
        }

        /// <summary>
        /// Gets the source agent's base path, i.e. the storage's base path
        /// for web UI and widget agents 
        /// </summary>
        public string GetSourceAgentBasePath()
        {
            // FilesTransfer is loaded from the database, and the agent is read from it.
            Agent sourceAgent = FilesTransfer.SourceAgent;

            // Only web UI and widget agents have a base path here; any other agent type reaches
            // the NotImplementedException below.
            if (sourceAgent.Type.IsWebUiOrWidget())
            {
                List<Storage> storages = sourceAgent.GetAllStorages();

                // The base path must be unambiguous, so zero storages or more than one throw a
                // data-layer exception that carries the agent type and the count.
                if (storages.Count != 1)
                    throw MftContext.ForDataLayer.AgentDoesntHaveExactlyOneStorage(sourceAgent.TypeToString, storages.Count).ToDataLayerException();

                return storages[0].BasePath;
            }
            
            throw new NotImplementedException("Support for other agent types");
        }

        public bool CanBeDownloadedBy(Email senderOrRecipientEmail, out bool isExpired)
        {
            // A null email is passed on as id -1; SendDownloadNotice reads -1 the same way, as no
            // email.
            return CanBeDownloadedBy(senderOrRecipientEmail == null? -1: senderOrRecipientEmail.Id, out isExpired);
        }

        public bool CanBeDownloadedBy(Email senderOrRecipientEmail, bool includeThoseNotYetProcessed, out bool isExpired)
        {
            return CanBeDownloadedBy(senderOrRecipientEmail == null ? -1 : senderOrRecipientEmail.Id, includeThoseNotYetProcessed, out isExpired);
        }

        /// <summary>
        /// Tells if this file can be downloaded, given another email's id as an input
        /// </summary>
        public bool CanBeDownloadedBy(long senderOrRecipientEmailId, out bool isExpired)
        {            
            // Defaults includeThoseNotYetProcessed to false, so only files in the Available state
            // pass the availability check.
            return CanBeDownloadedBy(senderOrRecipientEmailId, false, out isExpired);
        }

        public bool CanBeDownloadedBy(long senderOrRecipientEmailId, bool includeThoseNotYetProcessed, out bool isExpired)
        {
            // isExpired is set from the date before any other check, so even the sender, who
            // returns true next, can get isExpired true.
            isExpired = IsExpiredByDate();

            //owner can always share file
            if (FilesTransfer.SenderEmailId == senderOrRecipientEmailId)
                return true;

            // Available always passes; QueuedForProcessing passes only when
            // includeThoseNotYetProcessed is true; every other state fails. Example:
            // QueuedForProcessing with the flag false gives (true && (false || true)), so the
            // method returns false.
            if (IsExpiredByDate() ||
                (AvailabilityState != AvailabilityState.Available && ((AvailabilityState != AvailabilityState.QueuedForProcessing) || !includeThoseNotYetProcessed)))
                return false;

            // Advanced authentication checks the recipient's own Download row instead of the
            // shared counter. Only the first row returned is read.
            if (FilesTransfer.DownloadAuthenticationMode.IsAdvancedAuthentication())
            {
                List<Download> dwnlds = Download.GetByEmailIdAndFileId(senderOrRecipientEmailId, Id, underlyingDataAccessProvider);

                // When a row exists, isExpired now reflects the secure downloads left rather than
                // the date. With no row, it keeps the date result and the method returns false.
                if (dwnlds.Count > 0)
                    isExpired = !dwnlds[0].HasRemainingSecureDownloads();

                // Both the Download row's own availability state and its remaining count must
                // allow the download; the file's state was already checked above.
                return dwnlds.Count > 0 && dwnlds[0].FileAvailabilityState == AvailabilityState.Available
                    && dwnlds[0].HasRemainingSecureDownloads();
            }
            else
            {
                // Direct mode: one counter shared by every recipient, so once it is used up,
                // isExpired is reported true for everyone.
                if (HasRemainingDirectDownloads())
                    return true;

                isExpired = true;
                return false;
            }
        }

        /// <summary>
        /// Tells if this file has remaining direct downloads
        /// </summary>
        public bool HasRemainingDirectDownloads()
        {
            // Example: MaxDownloads 3 with 3 used gives false. A MaxDownloads of 0 never allows a
            // direct download.
            return UsedDirectDownloads < MaxDownloads;
        }

        /// <summary>
        /// Tells if this file is expired (only by date)
        /// </summary>
        public bool IsExpiredByDate()
        {
            // Compared against local time. A null expiration column is read as 1980-01-01, so such
            // a file counts as expired.
            return ExpirationDate < DateTime.Now;
        }

        /// <summary>
        /// Increments by one the number of used downloads, updates in DB and sends a notice if needed
        /// </summary>
        public void UseOneDownloadAndUpdateAndSendNotice(Email email, DownloadNotice downloadNoticeMode, string downloadIp)
        {
            UseOneDownloadAndUpdateAndSendNotice(email == null ? -1 : email.Id, downloadNoticeMode, downloadIp);
        }

        /// <summary>
        /// Counts the download in the same store that CanBeDownloadedBy checks: the Download row in
        /// advanced mode, the file's own counter otherwise.
        /// </summary>
        public void UseOneDownloadAndUpdateAndSendNotice(long emailId, DownloadNotice downloadNoticeMode, string downloadIp)
        {
            //sender of the file can always do that
            if (FilesTransfer.SenderEmailId == emailId)
                return;

            // Set only in memory; it is persisted by the Update calls that follow.
            SetLastDownloadDate(DateTime.Now); //anyway we must set the last download date to now! no matter the auth. method

            if (FilesTransfer.DownloadAuthenticationMode.IsAdvancedAuthentication())
            {
                // Throws if this email has no Download row for this file, so callers must have
                // checked with CanBeDownloadedBy first.
                Download d = this.GetDownload(emailId);
                d.UsedSecureDownloads++;
                d.Update();
                // The Download row is updated before the notice goes out. For FirstDownload, the
                // notice fires only when the counter has just reached 1.
                if (downloadNoticeMode == DownloadNotice.EveryDownload ||
                    (downloadNoticeMode == DownloadNotice.FirstDownload && d.UsedSecureDownloads == 1))
                    SendDownloadNotice(emailId, downloadIp);
            }
            else
            {
                UsedDirectDownloads++;
                this.Update();
                // The single | evaluates both operands; since neither side has effects, the result
                // matches ||.
                if (downloadNoticeMode == DownloadNotice.EveryDownload |
                (downloadNoticeMode == DownloadNotice.FirstDownload && UsedDirectDownloads == 1))
                    SendDownloadNotice(emailId, downloadIp);
            }
            // In the advanced branch this write is what stores the new LastDownloadDate. In the
            // direct branch the row was already written just above and is written again with the
            // same values.
            Update();
        }

        /// <summary>
        /// For DRY reasons
        /// </summary>
        private Download GetDownload(long emailId)
        {
            // Takes the first matching row; an empty list makes the List indexer throw
            // ArgumentOutOfRangeException.
            return Download.GetByEmailIdAndFileId(emailId, Id, underlyingDataAccessProvider)[0];
        }

        public int GetRemainingDownloadsWithAuthentication(long emailId)
        {
            Download d = GetDownload(emailId);
            // Not clamped: if UsedSecureDownloads is above MaxDownloads the result is negative,
            // e.g. 3 - 5 = -2. Throws when the email has no Download row.
            return MaxDownloads - d.UsedSecureDownloads;
        }

        public int GetRemainingDownloadsNoAuth()
        {
            // Remaining downloads on the shared counter for all recipients; for example, 5 - 2 =
            // 3. The result can also be negative.
            return MaxDownloads - UsedDirectDownloads;
        }

        private void SendDownloadNotice(long emailId, string downloadIp)
        {
            // The email id -1 sends no user. Any other id is looked up through the email provider
            // and its User is passed. The SMTP properties are read from config on every call.
            MftEmailSender.SendDownloadNotice(this, emailId != -1 ? GetDataProvider().EmailProvider.GetById(emailId).User : null, downloadIp, Provider.ConfigProvider.GetSmtpConfig().Properties);
        }

        public string AvailabilityStateToString
        {
            get
            {
                // Gives the enum member name, such as "Available", rather than its number.
                return AvailabilityState.ToString();
            }
        }

        /// <summary>
        /// Retrieves all downloads for this file
        /// </summary>
        public List<Download> GetAllDownloads()
        {
            // Returns every Download row of this file, whatever the email.
            return Download.GetByFileId(Id, underlyingDataAccessProvider);
        }

        private void OnBeforeUpdate()
        {
            // Runs on every Update and logs the ProcessingState about to be written, even when it
            // has not changed.
            MftContext.ForDataLayer.NewFileProcessingState(FileName, ProcessingState.ToString()).Log();
        }

        public void MarkAsDeletedForRecipientEmailId(long emailId)
        {
            // Each Download row for this email and file is marked deleted and updated one by one.
            // The file row itself is not changed. The rows are read through
            // Provider.DownloadProvider, not this object's provider.
            Provider.DownloadProvider.GetByEmailIdAndFileId(emailId, Id).ForEach(download => download.MarkAsDeleted().Update());
        }

        /// <summary>
        /// Set by Insert (unless keepOldId), by the internal constructor and by FillFromRecord. It
        /// stays 0 on a new object until it is inserted.
        /// </summary>
        public long Id { get; protected set; }

        public long FilesTransferId { get; set; }

        public File SetFilesTransferId(long filesTransferId)
        {
            FilesTransferId = filesTransferId;
            return this;
        }

        public FilesTransfer FilesTransfer
        {
            get
            {
                // Builds a provider and runs a query on each read, so CanBeDownloadedBy reads the
                // transfer up to three times. Keep the result in a local variable when you need it
                // more than once.
                return new FilesTransferProvider(underlyingDataAccessProvider).GetById(FilesTransferId);
            }
        }

        public DateTime DateCreated { get; set; }

        public File SetDateCreated(DateTime dateCreated)
        {
            DateCreated = dateCreated;
            return this;
        }

        public string FileName { get; set; }

        public File SetFileName(string fileName)
        {
            FileName = fileName;
            return this;
        }

        public string Guid { get; set; }

        public File SetGuid(string guid)
        {
            Guid = guid;
            return this;
        }

        public long Size { get; set; }

        public File SetSize(long size)
        {
            Size = size;
            return this;
        }

        public DateTime ExpirationDate { get; set; }

        public File SetExpirationDate(DateTime expirationDate)
        {
            ExpirationDate = expirationDate;
            return this;
        }

        public ProcessingState ProcessingState { get; set; }

        public File SetProcessingState(ProcessingState processingState)
        {
            ProcessingState = processingState;
            return this;
        }

        public AvailabilityState AvailabilityState { get; set; }

        public File SetAvailabilityState(AvailabilityState availabilityState)
        {
            AvailabilityState = availabilityState;
            return this;
        }

        public int UsedDirectDownloads { get; set; }

        public File SetUsedDirectDownloads(int usedDirectDownloads)
        {
            UsedDirectDownloads = usedDirectDownloads;
            return this;
        }

        public int DestinationStorageId { get; set; }

        public File SetDestinationStorageId(int destinationStorageId)
        {
            DestinationStorageId = destinationStorageId;
            return this;
        }

        public Storage DestinationStorage
        {
            get
            {
                // Like FilesTransfer, each read runs a new query by DestinationStorageId.
                return new StorageProvider(underlyingDataAccessProvider).GetById(DestinationStorageId);
            }
        }

        public string RelativePath { get; set; }

        public File SetRelativePath(string relativePath)
        {
            RelativePath = relativePath;
            return this;
        }

        public int MaxDownloads { get; set; }

        public File SetMaxDownloads(int maxDownloads)
        {
            MaxDownloads = maxDownloads;
            return this;
        }

        public string Checksum { get; set; }

        public File SetChecksum(string checksum)
        {
            Checksum = checksum;
            return this;
        }

        /// <summary>
        /// Stored as DbType.Byte, so the value ranges from 0 to 255.
        /// </summary>
        public byte FailedAttempts { get; set; }

        public File SetFailedAttempts(byte failedAttempts)
        {
            FailedAttempts = failedAttempts;
            return this;
        }

        public DateTime LastAttemptTime { get; set; }

        public File SetLastAttemptTime(DateTime lastAttemptTime)
        {
            LastAttemptTime = lastAttemptTime;
            return this;
        }

        public string EncHash { get; set; }

        public File SetEncHash(string encHash)
        {
            EncHash = encHash;
            return this;
        }

        /// <summary>
        /// Stored as a single byte column through DbType.Byte.
        /// </summary>
        public YesNoByte IsPhysicallyDeleted { get; set; }

        public File SetIsPhysicallyDeleted(YesNoByte isPhysicallyDeleted)
        {
            IsPhysicallyDeleted = isPhysicallyDeleted;
            return this;
        }

        public DateTime LastDownloadDate { get; set; }

        public File SetLastDownloadDate(DateTime lastDownloadDate)
        {
            LastDownloadDate = lastDownloadDate;
            return this;
        }

        /// <summary>
        /// Passes a null provider to the base class; methods that reach the database through
        /// underlyingDataAccessProvider need a provider set by other means.
        /// </summary>
        public File()
            : base((DataAccessProvider)null)
        {
        }

        public File(DataAccessProvider dataProvider)
            : base(dataProvider)
        {
        }

        /// <summary>
        /// The arguments follow the column order that FillFromRecord checks, so a new column needs
        /// a new argument here too.
        /// </summary>
        internal File(long id, long filesTransferId, DateTime dateCreated, string fileName, string guid, long size, DateTime expirationDate, ProcessingState processingState, AvailabilityState availabilityState, int usedDirectDownloads, int destinationStorageId, string relativePath, int maxDownloads, string checksum, byte failedAttempts, DateTime lastAttemptTime, string encHash, YesNoByte isPhysicallyDeleted, DateTime lastDownloadDate, DataAccessProvider dataProvider)
            : base(dataProvider)
        {
            Id = id;
            FilesTransferId = filesTransferId;
            DateCreated = dateCreated;
            FileName = fileName;
            Guid = guid;
            Size = size;
            ExpirationDate = expirationDate;
            ProcessingState = processingState;
            AvailabilityState = availabilityState;
            UsedDirectDownloads = usedDirectDownloads;
            DestinationStorageId = destinationStorageId;
            RelativePath = relativePath;
            MaxDownloads = maxDownloads;
            Checksum = checksum;
            FailedAttempts = failedAttempts;
            LastAttemptTime = lastAttemptTime;
            EncHash = encHash;
            IsPhysicallyDeleted = isPhysicallyDeleted;
            LastDownloadDate = lastDownloadDate;
        }

        /// <summary>
        /// Shared by Insert and Update, so both stored procedures must take these parameter names.
        /// The enums go as Int32 and YesNoByte goes as Byte. Id is left out; Update adds fileId
        /// itself.
        /// </summary>
        private void AddFieldParams(StoredProcedure sp)
        {
            sp.AddParam("filesTransferId", DbType.Int64, FilesTransferId);
            sp.AddParam("dateCreated", DbType.DateTime, DateCreated);
            sp.AddParam("fileName", DbType.String, FileName);
            sp.AddParam("guid", DbType.String, Guid);
            sp.AddParam("size", DbType.Int64, Size);
            sp.AddParam("expirationDate", DbType.DateTime, ExpirationDate);
            sp.AddParam("processingState", DbType.Int32, ProcessingState);
            sp.AddParam("availabilityState", DbType.Int32, AvailabilityState);
            sp.AddParam("usedDirectDownloads", DbType.Int32, UsedDirectDownloads);
            sp.AddParam("destinationStorageId", DbType.Int32, DestinationStorageId);
            sp.AddParam("relativePath", DbType.String, RelativePath);
            sp.AddParam("maxDownloads", DbType.Int32, MaxDownloads);
            sp.AddParam("checksum", DbType.String, Checksum);
            sp.AddParam("failedAttempts", DbType.Byte, FailedAttempts);
            sp.AddParam("lastAttemptTime", DbType.DateTime, LastAttemptTime);
            sp.AddParam("encHash", DbType.String, EncHash);
            sp.AddParam("isPhysicallyDeleted", DbType.Byte, IsPhysicallyDeleted);
            sp.AddParam("lastDownloadDate", DbType.DateTime, LastDownloadDate);
        }

        public long Insert(bool keepOldId = false)
        {
            try
            {
                StoredProcedure sp = underlyingDataAccessProvider.PrepareStoredProcedure("mftFileInsert");
                AddFieldParams(sp);

                // The stored procedure returns the new row's id as a scalar.
                long newId = sp.ExecuteScalarToLong();
                // With keepOldId true, the new id is still returned, but this object keeps its
                // current Id.
                if (!keepOldId)
                    Id = newId;

                return newId;
            }
            catch (DataAccessException ex)
            {
                // Only DataAccessException is wrapped; any other exception passes through
                // unchanged.
                throw MftContext.ForDataLayer.FailedToExecuteStoredProcedure("mftFileInsert", ex).ToDataLayerException();
            }
        }

        public virtual void Update()
        {
            try
            {
                StoredProcedure sp = underlyingDataAccessProvider.PrepareStoredProcedure("mftFileUpdate");
                // Logs the state before the parameters are bound; the values logged are the ones
                // about to be written.
                OnBeforeUpdate();
                sp.AddParam("fileId", DbType.Int64, Id);
                AddFieldParams(sp);

                int rowsAffected = sp.ExecuteNonQuery();
                // Exactly one row must change. If Id matches no row, 0 rows are affected and this
                // throws.
                if (rowsAffected != 1)
                    throw MftContext.ForDataLayer.WrongNumberOfRowsAffectedByStoredProcedure("mftFileUpdate", rowsAffected).ToDataLayerException();
            }
            catch (DataAccessException ex)
            {
                throw MftContext.ForDataLayer.FailedToExecuteStoredProcedure("mftFileUpdate", ex).ToDataLayerException();
            }
        }

        public virtual File Reload()
        {
            // Reads a fresh copy by Id and copies every field except Id into this same instance,
            // so existing references see the stored values.
            File reloaded = GetById(Id, underlyingDataAccessProvider);
            FilesTransferId = reloaded.FilesTransferId;
            DateCreated = reloaded.DateCreated;
            FileName = reloaded.FileName;
            Guid = reloaded.Guid;
            Size = reloaded.Size;
            ExpirationDate = reloaded.ExpirationDate;
            ProcessingState = reloaded.ProcessingState;
            AvailabilityState = reloaded.AvailabilityState;
            UsedDirectDownloads = reloaded.UsedDirectDownloads;
            DestinationStorageId = reloaded.DestinationStorageId;
            RelativePath = reloaded.RelativePath;
            MaxDownloads = reloaded.MaxDownloads;
            Checksum = reloaded.Checksum;
            FailedAttempts = reloaded.FailedAttempts;
            LastAttemptTime = reloaded.LastAttemptTime;
            EncHash = reloaded.EncHash;
            IsPhysicallyDeleted = reloaded.IsPhysicallyDeleted;
            LastDownloadDate = reloaded.LastDownloadDate;
            return this;
        }

        public void Delete()
        {
            Delete(Id, underlyingDataAccessProvider);
        }

        /// <summary>
        /// Deletes by id alone, so no loaded object is needed. Anything other than exactly one
        /// affected row throws.
        /// </summary>
        internal static void Delete(long id, DataAccessProvider daProvider)
        {
            try
            {
                StoredProcedure sp = daProvider.PrepareStoredProcedure("mftFileDelete");
                sp.AddParam("fileId", DbType.Int64, id);

                int rowsAffected = sp.ExecuteNonQuery();
                if (rowsAffected != 1)
                    throw MftContext.ForDataLayer.WrongNumberOfRowsAffectedByStoredProcedure("mftFileDelete", rowsAffected).ToDataLayerException();
            }
            catch (DataAccessException ex)
            {
                throw MftContext.ForDataLayer.FailedToExecuteStoredProcedure("mftFileDelete", ex).ToDataLayerException();
            }
        }

        internal static File GetById(long id, DataAccessProvider daProvider)
        {
            try
            {
                StoredProcedure sp = daProvider.PrepareStoredProcedure("mftFileSelectById");
                sp.AddParam("fileId", DbType.Int64, id);
                // Reads a single File and fills it from the record through FillerFromRecord.
                return sp.ExecuteReaderToOne<File, FillerFromRecord<File>>();
            }
            catch (DataAccessException ex)
            {
                throw MftContext.ForDataLayer.FailedToExecuteStoredProcedure("mftFileSelectById", ex).ToDataLayerException();
            }
        }

        internal static List<File> GetByFilesTransferId(long FilesTransferId, DataAccessProvider daProvider)
        {
            try
            {
                // Like the other lookups below, a DataAccessException becomes an empty list, so a
                // failed query looks the same as no match. GetAll throws instead.
                StoredProcedure sp = daProvider.PrepareStoredProcedure("mftFileSelectByFilesTransferId");
                sp.AddParam("filesTransferId", DbType.Int64, FilesTransferId);
                return sp.ExecuteReaderTo<File, FillerFromRecord<File>>();
            }
            catch (DataAccessException)
            {
                return new List<File>();
            }
        }

        internal static List<File> GetByProcessingState(ProcessingState ProcessingState, DataAccessProvider daProvider)
        {
            try
            {
                StoredProcedure sp = daProvider.PrepareStoredProcedure("mftFileSelectByProcessingState");
                sp.AddParam("processingState", DbType.Int32, ProcessingState);
                return sp.ExecuteReaderTo<File, FillerFromRecord<File>>();
            }
            catch (DataAccessException)
            {
                return new List<File>();
            }
        }

        internal static List<File> GetByGuid(string Guid, DataAccessProvider daProvider)
        {
            try
            {
                StoredProcedure sp = daProvider.PrepareStoredProcedure("mftFileSelectByGuid");
                sp.AddParam("guid", DbType.String, Guid);
                return sp.ExecuteReaderTo<File, FillerFromRecord<File>>();
            }
            catch (DataAccessException)
            {
                return new List<File>();
            }
        }

        internal static List<File> GetAll(DataAccessProvider daProvider)
        {
            try
            {
                StoredProcedure sp = daProvider.PrepareStoredProcedure("mftFileSelectAll");
                // Unlike the filtered lookups, a failure here throws a data-layer exception
                // instead of returning an empty list.
                return sp.ExecuteReaderTo<File, FillerFromRecord<File>>();
            }
            catch (DataAccessException ex)
            {
                throw MftContext.ForDataLayer.FailedToExecuteStoredProcedure("mftFileSelectAll", ex).ToDataLayerException();
            }
        }

        void RecordFillable.FillFromRecord(IDataRecord dataRecord)
        {
            // At least 19 columns are required; extra columns are accepted and ignored.
            if (dataRecord.FieldCount < 19)
                throw MftContext.ForDataLayer.UnexpectedColumnCountFromStoredProcedure("File", "19", dataRecord.FieldCount.ToString()).ToDataLayerException();

            // The names are compared exactly, position by position, so renaming or reordering a
            // column in any select procedure makes every load fail.
            if (dataRecord.GetName(0) != "fileId"
                || dataRecord.GetName(1) != "filesTransferId"
                || dataRecord.GetName(2) != "dateCreated"
                || dataRecord.GetName(3) != "fileName"
                || dataRecord.GetName(4) != "guid"
                || dataRecord.GetName(5) != "size"
                || dataRecord.GetName(6) != "expirationDate"
                || dataRecord.GetName(7) != "processingState"
                || dataRecord.GetName(8) != "availabilityState"
                || dataRecord.GetName(9) != "usedDirectDownloads"
                || dataRecord.GetName(10) != "destinationStorageId"
                || dataRecord.GetName(11) != "relativePath"
                || dataRecord.GetName(12) != "maxDownloads"
                || dataRecord.GetName(13) != "checksum"
                || dataRecord.GetName(14) != "failedAttempts"
                || dataRecord.GetName(15) != "lastAttemptTime"
                || dataRecord.GetName(16) != "encHash"
                || dataRecord.GetName(17) != "isPhysicallyDeleted"
                || dataRecord.GetName(18) != "lastDownloadDate")
                throw MftContext.ForDataLayer.UnexpectedColumnNameFromStoredProcedure("File").ToDataLayerException();

            // Stands in for NULL date columns; any date set in the database before 1980-01-01
            // cannot be told apart from NULL.
            DateTime defaultDate = new DateTime(1980, 1, 1);

            // NULL becomes 0 for numbers, null for strings, defaultDate for dates, and member 0
            // for enums and YesNoByte.
            Id = dataRecord[0] != DBNull.Value ? dataRecord.GetInt64(0) : 0L;
            FilesTransferId = dataRecord[1] != DBNull.Value ? dataRecord.GetInt64(1) : 0L;
            DateCreated = dataRecord[2] != DBNull.Value ? dataRecord.GetDateTime(2) : defaultDate;
            FileName = dataRecord[3] != DBNull.Value ? dataRecord.GetString(3) : null;
            Guid = dataRecord[4] != DBNull.Value ? dataRecord.GetString(4) : null;
            Size = dataRecord[5] != DBNull.Value ? dataRecord.GetInt64(5) : 0L;
            ExpirationDate = dataRecord[6] != DBNull.Value ? dataRecord.GetDateTime(6) : defaultDate;
            ProcessingState = (ProcessingState)(dataRecord[7] != DBNull.Value ? dataRecord.GetInt32(7) : 0);
            AvailabilityState = (AvailabilityState)(dataRecord[8] != DBNull.Value ? dataRecord.GetInt32(8) : 0);
            UsedDirectDownloads = dataRecord[9] != DBNull.Value ? dataRecord.GetInt32(9) : 0;
            DestinationStorageId = dataRecord[10] != DBNull.Value ? dataRecord.GetInt32(10) : 0;
            RelativePath = dataRecord[11] != DBNull.Value ? dataRecord.GetString(11) : null;
            MaxDownloads = dataRecord[12] != DBNull.Value ? dataRecord.GetInt32(12) : 0;
            Checksum = dataRecord[13] != DBNull.Value ? dataRecord.GetString(13) : null;
            FailedAttempts = dataRecord[14] != DBNull.Value ? dataRecord.GetByte(14) : (byte)0;
            LastAttemptTime = dataRecord[15] != DBNull.Value ? dataRecord.GetDateTime(15) : defaultDate;
            EncHash = dataRecord[16] != DBNull.Value ? dataRecord.GetString(16) : null;
            IsPhysicallyDeleted = (YesNoByte)(dataRecord[17] != DBNull.Value ? dataRecord.GetByte(17) : (byte)0);
            LastDownloadDate = dataRecord[18] != DBNull.Value ? dataRecord.GetDateTime(18) : defaultDate;
        }

        /// <summary>
        /// Returns the same value as the Id property.
        /// </summary>
        public long GetId()
        {
            return Id;
        }
    }
}
