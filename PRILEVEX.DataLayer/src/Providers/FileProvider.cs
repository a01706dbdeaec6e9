/*
 * Looks up and creates file records by passing the shared data access provider to File's static
 * methods. It adds a multi-state query and a shorter Create overload that fills in the retry,
 * hash, deletion and download fields.
 */
using System;
using System.Collections.Generic;
using ObdeRen.DataAccess;
using PRILEVEX.DataLayer.Schema;
using PRILEVEX.DataLayer.Schema.Types;
using System.Linq;

namespace PRILEVEX.DataLayer.Providers
{
    public class FileProvider : DataAccessAware
    {
        #region Custom Code

        public List<File> GetByAnyProcessingState(params ProcessingState[] fileStates)
        {
            var results = new List<File>();
            // Issues one query per state in argument order and concatenates the results. A state
            // listed twice returns its files twice, and no states gives an empty list.
            fileStates.ToList().ForEach(
                fileState => results.AddRange(File.GetByProcessingState(fileState, underlyingDataAccessProvider)));
            return results;
        }

        #endregion

        #region Auto Generated Code

		public FileProvider(DataAccessProvider dataProvider) : base(dataProvider)
		{
		}

		public virtual File GetById(Int64 id)
		{
			return File.GetById(id, underlyingDataAccessProvider);
		}

		public virtual List<File> GetAll()
		{
			return File.GetAll(underlyingDataAccessProvider);
		}

		public virtual void Delete(int id)
		{
			File.Delete(id, underlyingDataAccessProvider);
		}

		public virtual File Create()
		{
			return new File(underlyingDataAccessProvider);
		}

		/// <summary>
		/// Not virtual, but it delegates to the virtual full overload, so an override of that
		/// overload also changes what this one builds.
		/// </summary>
		public File Create(long filesTransferId, DateTime dateCreated, string fileName, string guid, long size,
		                   DateTime expirationDate, ProcessingState processingState, AvailabilityState availabilityState,
		                   int usedDirectDownloads, int destinationStorageId, string relativePath, int maxDownloads,
						   string checksum, string encHash = "")
		{
			// Fills in failedAttempts 0, lastAttemptTime as the local time at the moment of the
			// call, isPhysicallyDeleted No and lastDownloadDate DateTime.MinValue; encHash
			// defaults to the empty string.
			return Create(filesTransferId, dateCreated, fileName, guid, size, expirationDate, processingState,
			              availabilityState, usedDirectDownloads, destinationStorageId, relativePath, maxDownloads,
						  checksum, 0, DateTime.Now, encHash, YesNoByte.No, DateTime.MinValue);
		}

		public virtual File Create(Int64 filesTransferId, DateTime dateCreated, String fileName, String guid, Int64 size, DateTime expirationDate, ProcessingState processingState, AvailabilityState availabilityState, Int32 usedDirectDownloads, Int32 destinationStorageId, String relativePath, Int32 maxDownloads, String checksum, Byte failedAttempts, DateTime lastAttemptTime, String encHash, YesNoByte isPhysicallyDeleted, DateTime lastDownloadDate)
		{
			// Passes 0 as the id ahead of all the given fields.
			return new File(0, filesTransferId, dateCreated, fileName, guid, size, expirationDate, processingState, availabilityState, usedDirectDownloads, destinationStorageId, relativePath, maxDownloads, checksum, failedAttempts, lastAttemptTime, encHash, isPhysicallyDeleted, lastDownloadDate, underlyingDataAccessProvider);
		}

		public virtual List<File> GetByFilesTransferId(Int64 filesTransferId)
		{
			return File.GetByFilesTransferId(filesTransferId, underlyingDataAccessProvider);
		}

		public virtual List<File> GetByProcessingState(ProcessingState processingState)
		{
			return File.GetByProcessingState(processingState, underlyingDataAccessProvider);
		}

		public virtual List<File> GetByGuid(String guid)
		{
			return File.GetByGuid(guid, underlyingDataAccessProvider);
		}

        #endregion
    }
}
