using System;
using System.Collections.Generic;
using System.Data;
using ObdeRen.DataAccess;
using ObdeRen.LoggingAndExceptions;
using PRILEVEX.DataLayer.Schema.Types;
using PRILEVEX.DataLayer.Providers;
using PRILEVEX.Logging;

namespace PRILEVEX.DataLayer.Schema
{
    /// <summary>
    /// A download record links one file to one e-mail and counts the secure downloads used, read
    /// and written only through the mftDownload stored procedures.
    /// </summary>
    public class Download : DataAccessAware, RecordFillable, IdAble
    {

        /// <summary>
        /// Determines if secure downloads are still available to the download. 
        /// If this value is false the download may still available to be retrieved by the recipient.
        /// </summary>
        /// <returns></returns>
        public bool HasRemainingSecureDownloads()
        {
            // Reads the file from the database on each call, so MaxDownloads is current but each
            // check costs a query. For example, with 3 used and a limit of 3 this returns false.
            return UsedSecureDownloads < File.MaxDownloads;
        }

        /// <summary>
        /// Mark download record as deleted
        /// </summary>
        /// <returns></returns>
        public Download MarkAsDeleted()
        {
            // Only changes the state in memory; Update must be called to save it.
            SetFileAvailabilityState(AvailabilityState.Deleted);
            return this;
        }

		public Int64 Id { get; protected set; }
		
		public Int64 FileId { get; set; }

		/// <summary>
		/// This is a 'fluent interface' kind of setter with no logic that 
		/// allows getter chaining, like this:
		///		new File().SetFileId(fileId);
		/// instead of this:
		///		File file = new File();
		///		file.FileId = fileId;
		/// </summary>
		/// <param name="fileId">Value to set</param>
		/// <returns>'this'</returns>
		public Download SetFileId(Int64 fileId)
		{
			FileId = fileId;
			return this;
		}

		/// <summary>
		/// Pulls data from DB on demand
		/// </summary>
		public File File
		{
			get
			{
                // Each access queries again and returns a new object, so changes to the result are
                // lost unless it is saved itself.
                return (new FileProvider(this.underlyingDataAccessProvider)).GetById(FileId);
			}
		}

		public Int32 UsedSecureDownloads { get; set; }

		/// <summary>
		/// This is a 'fluent interface' kind of setter with no logic that 
		/// allows getter chaining, like this:
		///		new File().SetUsedSecureDownloads(usedSecureDownloads);
		/// instead of this:
		///		File file = new File();
		///		file.UsedSecureDownloads = usedSecureDownloads;
		/// </summary>
		/// <param name="usedSecureDownloads">Value to set</param>
		/// <returns>'this'</returns>
		public Download SetUsedSecureDownloads(Int32 usedSecureDownloads)
		{
			UsedSecureDownloads = usedSecureDownloads;
			return this;
		}

		public Int64 EmailId { get; set; }

		/// <summary>
		/// This is a 'fluent interface' kind of setter with no logic that 
		/// allows getter chaining, like this:
		///		new File().SetEmailId(emailId);
		/// instead of this:
		///		File file = new File();
		///		file.EmailId = emailId;
		/// </summary>
		/// <param name="emailId">Value to set</param>
		/// <returns>'this'</returns>
		public Download SetEmailId(Int64 emailId)
		{
			EmailId = emailId;
			return this;
		}

		/// <summary>
		/// Pulls data from DB on demand
		/// </summary>
		public Email Email
		{
			get
			{
                // Each access queries again and returns a new object, so keep a reference when
                // reading several values.
                return (new EmailProvider(this.underlyingDataAccessProvider)).GetById(EmailId);
			}
		}

		public AvailabilityState FileAvailabilityState { get; set; }

		/// <summary>
		/// This is a 'fluent interface' kind of setter with no logic that 
		/// allows getter chaining, like this:
		///		new File().SetFileAvailabilityState(fileAvailabilityState);
		/// instead of this:
		///		File file = new File();
		///		file.FileAvailabilityState = fileAvailabilityState;
		/// </summary>
		/// <param name="fileAvailabilityState">Value to set</param>
		/// <returns>'this'</returns>
		public Download SetFileAvailabilityState(AvailabilityState fileAvailabilityState)
		{
			FileAvailabilityState = fileAvailabilityState;
			return this;
		}


		// No-arg constructor
		public Download() : base(null) { }

		// Custom constructor, that passes a provider
		public Download(DataAccessProvider dataProvider) : base(dataProvider) { }

		// Custom constructor, that populates all properties
		internal Download(Int64 id, Int64 fileId, Int32 usedSecureDownloads, Int64 emailId, AvailabilityState fileAvailabilityState, DataAccessProvider dataProvider) : base(dataProvider)
		{
			Id = id;
			FileId = fileId;
			UsedSecureDownloads = usedSecureDownloads;
			EmailId = emailId;
			FileAvailabilityState = fileAvailabilityState;
		}

		public Int64 Insert(Boolean keepOldId = false)
		{
			try
			{
                StoredProcedure sp = underlyingDataAccessProvider.PrepareStoredProcedure("mftDownloadInsert");
				sp.AddParam("fileId", DbType.Int64, FileId);
				sp.AddParam("usedSecureDownloads", DbType.Int32, UsedSecureDownloads);
				sp.AddParam("emailId", DbType.Int64, EmailId);
				sp.AddParam("fileAvailabilityState", DbType.Int32, FileAvailabilityState);

				// The procedure returns the new id. With keepOldId the id is returned but Id keeps
				// its old value, so this object then does not point at the inserted row.
				Int64 id = sp.ExecuteScalarToLong();
				if (!keepOldId)
				{
					Id = id;
				}

				return id;
			}
            catch (DataAccessException e)
            {
                throw MftContext.ForDataLayer
						.FailedToExecuteStoredProcedure("mftDownloadInsert", e)
					.ToDataLayerException();
            }
		}

		public virtual void Update()
		{
			try
			{
                StoredProcedure sp = underlyingDataAccessProvider.PrepareStoredProcedure("mftDownloadUpdate");
				sp.AddParam("downloadId", DbType.Int64, Id);
				sp.AddParam("fileId", DbType.Int64, FileId);
				sp.AddParam("usedSecureDownloads", DbType.Int32, UsedSecureDownloads);
				sp.AddParam("emailId", DbType.Int64, EmailId);
				sp.AddParam("fileAvailabilityState", DbType.Int32, FileAvailabilityState);

				Int32 rowsAffected = sp.ExecuteNonQuery();

				// Zero rows means no row has this Id, and more than one means the id is not
				// unique; both are raised as errors.
				if (rowsAffected != 1)
				{
					throw MftContext.ForDataLayer
							.WrongNumberOfRowsAffectedByStoredProcedure("mftDownloadUpdate", rowsAffected)
						.ToDataLayerException();
				}
			}
            catch (DataAccessException e)
            {
                throw MftContext.ForDataLayer
						.FailedToExecuteStoredProcedure("mftDownloadUpdate", e)
					.ToDataLayerException();
            }
		}

		public virtual Download Reload()
		{
			// Replaces every field except Id with the stored values, discarding unsaved changes.
			Download reloadedDownload = GetById(Id, underlyingDataAccessProvider);
			FileId = reloadedDownload.FileId;
			UsedSecureDownloads = reloadedDownload.UsedSecureDownloads;
			EmailId = reloadedDownload.EmailId;
			FileAvailabilityState = reloadedDownload.FileAvailabilityState;
			return this;
		}

		public void Delete()
		{
			Delete(Id, underlyingDataAccessProvider);
		}

		internal static void Delete(Int64 id, DataAccessProvider daProvider)
		{
			try
			{
                StoredProcedure sp = daProvider.PrepareStoredProcedure("mftDownloadDelete");
				sp.AddParam("downloadId", DbType.Int64, id);

				Int32 rowsAffected = sp.ExecuteNonQuery();

				if (rowsAffected != 1)
				{
					throw MftContext.ForDataLayer
							.WrongNumberOfRowsAffectedByStoredProcedure("mftDownloadDelete", rowsAffected)
						.ToDataLayerException();
				}
			}
            catch (DataAccessException e)
            {
                throw MftContext.ForDataLayer
						.FailedToExecuteStoredProcedure("mftDownloadDelete", e)
					.ToDataLayerException();
            }
		}

		internal static Download GetById(Int64 id, DataAccessProvider daProvider)
		{
			try
			{
                StoredProcedure sp = daProvider.PrepareStoredProcedure("mftDownloadSelectById");
				sp.AddParam("downloadId", DbType.Int64, id);

				return sp.ExecuteReaderToOne<Download, FillerFromRecord<Download>>();
			}
            catch (DataAccessException e)
            {
                throw MftContext.ForDataLayer
						.FailedToExecuteStoredProcedure("mftDownloadSelectById", e)
					.ToDataLayerException();
            }
		}

		internal static List<Download> GetByEmailIdAndFileId(Int64 EmailId, Int64 FileId, DataAccessProvider daProvider)
		{
			try
			{
                StoredProcedure sp = daProvider.PrepareStoredProcedure("mftDownloadSelectByEmailIdAndFileId");
				sp.AddParam("emailId", DbType.Int64, EmailId);
				sp.AddParam("fileId", DbType.Int64, FileId);

				return sp.ExecuteReaderTo<Download, FillerFromRecord<Download>>();
			}
			catch (DataAccessException)
			{
				// Some stored procs want to return a 'no rows' error instead of returning an empty list;
				// This provides the empty list behavior while avoiding massive code duplication
				return new List<Download>();
			}
		}

		internal static List<Download> GetByFileId(Int64 FileId, DataAccessProvider daProvider)
		{
			try
			{
                StoredProcedure sp = daProvider.PrepareStoredProcedure("mftDownloadSelectByFileId");
				sp.AddParam("fileId", DbType.Int64, FileId);

				return sp.ExecuteReaderTo<Download, FillerFromRecord<Download>>();
			}
			catch (DataAccessException)
			{
				// Some stored procs want to return a 'no rows' error instead of returning an empty list;
				// This provides the empty list behavior while avoiding massive code duplication
				return new List<Download>();
			}
		}

		internal static List<Download> GetAll(DataAccessProvider daProvider)
		{
			try
			{
                StoredProcedure sp = daProvider.PrepareStoredProcedure("mftDownloadSelectAll");

				return sp.ExecuteReaderTo<Download, FillerFromRecord<Download>>();
			}
            catch (DataAccessException e)
            {
                throw MftContext.ForDataLayer
						.FailedToExecuteStoredProcedure("mftDownloadSelectAll", e)
					.ToDataLayerException();
            }
		}

		void RecordFillable.FillFromRecord(IDataRecord dataRecord)
		{
			// Columns are checked by position and exact name, so a change to the column order or
			// names in the procedure fails here rather than filling wrong fields.
			if (dataRecord.FieldCount < 5)
			{
				throw MftContext.ForDataLayer
						.UnexpectedColumnCountFromStoredProcedure("Download", "5", dataRecord.FieldCount.ToString())
					.ToDataLayerException();
			}
			if (dataRecord.GetName(0) != "downloadId" ||
				dataRecord.GetName(1) != "fileId" ||
				dataRecord.GetName(2) != "usedSecureDownloads" ||
				dataRecord.GetName(3) != "emailId" ||
				dataRecord.GetName(4) != "fileAvailabilityState")
			{
				throw MftContext.ForDataLayer
						.UnexpectedColumnNameFromStoredProcedure("Download")
					.ToDataLayerException();
			}

			// A null column becomes 0, which cannot be told apart from a stored zero.
			Id = dataRecord[0] == DBNull.Value ? 0 : dataRecord.GetInt64(0);
			FileId = dataRecord[1] == DBNull.Value ? 0 : dataRecord.GetInt64(1);
			UsedSecureDownloads = dataRecord[2] == DBNull.Value ? 0 : dataRecord.GetInt32(2);
			EmailId = dataRecord[3] == DBNull.Value ? 0 : dataRecord.GetInt64(3);
			// A null state becomes the AvailabilityState member with value 0.
			FileAvailabilityState = (AvailabilityState)(dataRecord[4] == DBNull.Value ? 0 : dataRecord.GetInt32(4));
		}

		public Int64 GetId()
		{
			return Id;
		}
	}
}
