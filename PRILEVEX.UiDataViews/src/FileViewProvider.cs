/*
 * Loads lists of FileView rows for one file transfer: an inbox or outbox for one email id,
 * compliance-officer inbox and outbox lists that take no email id, and deleted files. The public
 * overloads take an Email or an id and forward to protected methods, passing the provider held by
 * the base class. Each of those prepares one stored procedure, binds its parameters, maps every
 * row through FileView's record filler, and turns a DataAccessException into a data layer
 * exception.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Linq.Expressions;
using ObdeRen.DataAccess;
using ObdeRen.LoggingAndExceptions;
using PRILEVEX.Logging;
using PRILEVEX.DataLayer;
using PRILEVEX.DataLayer.Schema;
using PRILEVEX.DataLayer.Schema.Types;

namespace PRILEVEX.UiDataViews
{
	public class FileViewProvider : DataAccessAware
	{
		internal FileViewProvider(DataAccessProvider dataProvider) : base(dataProvider)
		{

		}

		/// <summary>
		/// Reads email.Id with no null check, so a null email throws before any query runs.
		/// </summary>
		public List<FileView> GetInboxFor(Int64 filesTransferId, Email email)
		{
			return this.GetInboxFor(filesTransferId, email.Id);
		}

		public List<FileView> GetInboxFor(Int64 filesTransferId, Int64 emailId)
		{
			return GetInboxFor(filesTransferId,emailId, this.underlyingDataAccessProvider);
		}

		/// <summary>
		/// Takes no email id, because the compliance-officer inbox procedure is bound only to the
		/// transfer id.
		/// </summary>
		public List<FileView> GetInboxForEveryone(Int64 filesTransferId)
		{
            return GetInboxForComplianceOfficer(filesTransferId, this.underlyingDataAccessProvider);
		}

		public List<FileView> GetOutboxFor(Int64 filesTransferId, Email email)
		{
			return this.GetOutboxFor(filesTransferId,email.Id);
		}

		public List<FileView> GetOutboxFor(Int64 filesTransferId, Int64 emailId)
		{
			return GetOutboxFor(filesTransferId,emailId, this.underlyingDataAccessProvider);
		}

		/// <summary>
		/// Takes an int transfer id, unlike the Int64 overloads beside it.
		/// </summary>
		public List<FileView> GetOutboxForComplianceOfficer(int filesTransferId)
		{
			return GetOutboxForComplianceOfficer(filesTransferId, this.underlyingDataAccessProvider);
		}

		public List<FileView> GetDeletedFor(Int64 filesTransferId)
		{
			return GetDeletedFor(filesTransferId, this.underlyingDataAccessProvider);
		}

		protected List<FileView> GetOutboxFor(Int64 filesTransferId, Int64 emailId, DataAccessProvider daProvider)
		{
			try
			{
				var sp = daProvider.PrepareStoredProcedure("mftFileViewOutbox");
				sp.AddParam("filesTransferId", DbType.Int64, filesTransferId);
				sp.AddParam("emailId", DbType.Int64, emailId);
				// The low-remaining threshold is configured in days but passed as hours: for
				// example, 2 days gives 48 hours, sent as a Single.
				sp.AddParam("lowHours", DbType.Single, Config.LowRemainingDays * 24d);
				sp.AddParam("lowDownloads", DbType.Int32, Config.LowRemainingDownloads);

				// Each row is filled through FileView's FillFromRecord, including its column-name
				// check.
				var fillers = sp.ExecuteReaderTo<FileView,FillerFromRecord<FileView>>();

				return fillers;
			}
			catch (DataAccessException dataSpException)
			{
				// Only a DataAccessException is wrapped here; any other exception passes out
				// unchanged.
				throw MftContext.ForDataLayer.FailedToExecuteStoredProcedure("mftFileViewOutbox", dataSpException).ToDataLayerException();
			}
		}

		protected List<FileView> GetInboxFor(Int64 filesTransferId, Int64 emailId, DataAccessProvider daProvider)
		{
			try
			{
				var sp = daProvider.PrepareStoredProcedure("mftFileViewInbox");
				sp.AddParam("filesTransferId", DbType.Int64, filesTransferId);
                sp.AddParam("emailId", DbType.Int64, emailId);

				var fillers = sp.ExecuteReaderTo<FileView, FillerFromRecord<FileView>>();
				return fillers;
			}
			catch (DataAccessException dataSpException)
			{
				throw MftContext.ForDataLayer.FailedToExecuteStoredProcedure("mftFileViewInbox", dataSpException).ToDataLayerException();
			}
		}


		protected List<FileView> GetInboxForComplianceOfficer(Int64 filesTransferId, DataAccessProvider daProvider)
		{
			try
			{
				var sp = daProvider.PrepareStoredProcedure("mftFileViewInbox_ComplianceOfficer");
				sp.AddParam("filesTransferId", DbType.Int64, filesTransferId);
				var fillers = sp.ExecuteReaderTo<FileView, FillerFromRecord<FileView>>();
				return fillers;
			}
			catch (DataAccessException dataSpException)
			{
				throw MftContext.ForDataLayer.FailedToExecuteStoredProcedure("mftFileViewInbox", dataSpException).ToDataLayerException();
			}
		}

		protected List<FileView> GetDeletedFor(Int64 filesTransferId, DataAccessProvider daProvider)
		{
			try
			{
				// Binds only the transfer id, with no email or threshold parameters.
				var sp = daProvider.PrepareStoredProcedure("mftFileViewDeleted");
				sp.AddParam("filesTransferId", DbType.Int64, filesTransferId);
				var fillers = sp.ExecuteReaderTo<FileView, FillerFromRecord<FileView>>();
				return fillers;
			}
			catch (DataAccessException dataSpException)
			{
				throw MftContext.ForDataLayer.FailedToExecuteStoredProcedure("mftFileViewDeleted", dataSpException).ToDataLayerException();
			}
		}

		/// <summary>
		/// This method is public, unlike the other methods that take a provider, so callers can run
		/// the outbox compliance query against a provider of their own. It binds the same
		/// thresholds as the per-email outbox but no email id.
		/// </summary>
		public List<FileView> GetOutboxForComplianceOfficer(int filesTransferId, DataAccessProvider daProvider)
		{
			try
			{
				var sp = daProvider.PrepareStoredProcedure("mftFileViewOutbox_ComplianceOfficer");
                sp.AddParam("filesTransferId", DbType.Int64, filesTransferId);
                sp.AddParam("lowHours", DbType.Single, Config.LowRemainingDays * 24d);
                sp.AddParam("lowDownloads", DbType.Int32, Config.LowRemainingDownloads);
                
                var fillers = sp.ExecuteReaderTo<FileView, FillerFromRecord<FileView>>();

				return fillers;
			}
			catch (DataAccessException dataSpException)
			{
				throw MftContext.ForDataLayer.FailedToExecuteStoredProcedure("mftFileViewOutbox_ComplianceOfficer", dataSpException).ToDataLayerException();
			}
		}
	}
}
