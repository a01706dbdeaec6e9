/*
 * Maps one company-details row, a tenant id plus a free-text details string, onto an object that
 * saves and loads itself through named stored procedures on the inherited data access provider.
 * The instance methods Insert, Update, Reload and Delete act on the current Id. The static
 * internal GetById, GetAll and Delete serve callers that hold only an id or a provider. Rows read
 * back pass through FillFromRecord, which checks the column layout before it copies values. Each
 * DataAccessException from a procedure is rethrown as a data-layer exception that names the
 * procedure.
 */
#pragma warning disable 1591

namespace PRILEVEX.DataLayer.Schema
{
	using System;
	using System.Collections.Generic;
	using System.Data;
	using ObdeRen.DataAccess;
	using ObdeRen.LoggingAndExceptions;
	using PRILEVEX.DataLayer;
	using PRILEVEX.DataLayer.Schema.Types;
	using PRILEVEX.Logging;

	/// <summary>
	/// Id is an int here, but the class still satisfies IdAble's long GetId through a widening
	/// return.
	/// </summary>
	public class CompanyDetails : DataAccessAware, RecordFillable, IdAble
	{
		/// <summary>
		/// Set only by Insert, the internal constructor and FillFromRecord, or by subclasses; it
		/// stays 0 until one of them runs.
		/// </summary>
		public int Id { get; protected set; }

		public long TenantId { get; set; }
		
		/// <summary>
		/// Fluent setter: it changes only the in-memory value and returns this, so calls can chain
		/// before a single Insert or Update.
		/// </summary>
		public CompanyDetails SetTenantId (long tenantId)
		{
			TenantId = tenantId;
			return this;
		}

		public string Details { get; set; }
		
		public CompanyDetails SetDetails (string details)
		{
			Details = details;
			return this;
		}

		public CompanyDetails () : base() {}
		public CompanyDetails (DataAccessProvider dataProvider) : base(dataProvider) {}
		
		/// <summary>
		/// Builds a fully populated instance bound to a provider without any database call.
		/// </summary>
		internal CompanyDetails (int id, long tenantId, string details, DataAccessProvider dataProvider)
			: base(dataProvider)
		{
			Id = id;
			TenantId = tenantId;
			Details = details;
		}

		/// <summary>
		/// Sends only TenantId and Details and reads the new key as a scalar. With keepOldId true
		/// the object keeps its current Id but still returns the new one, e.g. Id 5, procedure
		/// yields 9: Id stays 5, result 9.
		/// </summary>
		public int Insert (bool keepOldId = false)
		{
			try
			{
				StoredProcedure sp = underlyingDataAccessProvider.PrepareStoredProcedure("mftCompanyDetailsInsert");
				sp.AddParam("tenantId", DbType.Int64, TenantId);
				sp.AddParam("details", DbType.String, Details);
				int newId = sp.ExecuteScalarToInt();
				if (!keepOldId)
				{
					Id = newId;
				}
				return newId;
			}
			catch (DataAccessException sqlEx)
			{
				throw MftContext.ForDataLayer
					.FailedToExecuteStoredProcedure("mftCompanyDetailsInsert", sqlEx)
					.ToDataLayerException();
			}
		}

		/// <summary>
		/// Writes every column for the row keyed by Id. Any affected-row count other than exactly
		/// 1, including 0 for an unknown Id, raises a data-layer exception.
		/// </summary>
		public virtual void Update ()
		{
			try
			{
				StoredProcedure sp = underlyingDataAccessProvider.PrepareStoredProcedure("mftCompanyDetailsUpdate");
				sp.AddParam("id", DbType.Int32, Id);
				sp.AddParam("tenantId", DbType.Int64, TenantId);
				sp.AddParam("details", DbType.String, Details);
				int rowUpdateCount = sp.ExecuteNonQuery();
				if (rowUpdateCount != 1)
				{
					throw MftContext.ForDataLayer
						.WrongNumberOfRowsAffectedByStoredProcedure("mftCompanyDetailsUpdate", rowUpdateCount)
						.ToDataLayerException();
				}
			}
			catch (DataAccessException sqlEx)
			{
				throw MftContext.ForDataLayer
					.FailedToExecuteStoredProcedure("mftCompanyDetailsUpdate", sqlEx)
					.ToDataLayerException();
			}
		}

		/// <summary>
		/// Overwrites TenantId and Details from a fresh GetById and leaves Id as it is.
		/// </summary>
		public virtual CompanyDetails Reload ()
		{
			CompanyDetails reloadedEntity = GetById(Id, underlyingDataAccessProvider);
			TenantId = reloadedEntity.TenantId;
			Details = reloadedEntity.Details;
			return this;
		}

		public void Delete ()
		{
			Delete(Id, underlyingDataAccessProvider);
		}

		/// <summary>
		/// Like Update, it requires the procedure to report exactly one deleted row.
		/// </summary>
		internal static void Delete (int id, DataAccessProvider daProvider)
		{
			try
			{
				StoredProcedure sp = daProvider.PrepareStoredProcedure("mftCompanyDetailsDelete");
				sp.AddParam("id", DbType.Int32, id);
				int rowUpdateCount = sp.ExecuteNonQuery();
				if (rowUpdateCount != 1)
				{
					throw MftContext.ForDataLayer
						.WrongNumberOfRowsAffectedByStoredProcedure("mftCompanyDetailsDelete", rowUpdateCount)
						.ToDataLayerException();
				}
			}
			catch (DataAccessException sqlEx)
			{
				throw MftContext.ForDataLayer
					.FailedToExecuteStoredProcedure("mftCompanyDetailsDelete", sqlEx)
					.ToDataLayerException();
			}
		}

		internal static CompanyDetails GetById (int id, DataAccessProvider daProvider)
		{
			try
			{
				StoredProcedure sp = daProvider.PrepareStoredProcedure("mftCompanyDetailsSelectById");
				sp.AddParam("id", DbType.Int32, id);
				return sp.ExecuteReaderToOne<CompanyDetails, FillerFromRecord<CompanyDetails>>();
			}
			catch (DataAccessException sqlEx)
			{
				throw MftContext.ForDataLayer
					.FailedToExecuteStoredProcedure("mftCompanyDetailsSelectById", sqlEx)
					.ToDataLayerException();
			}
		}
		
		internal static List<CompanyDetails> GetAll (DataAccessProvider daProvider)
		{
			try
			{
				StoredProcedure sp = daProvider.PrepareStoredProcedure("mftCompanyDetailsSelectAll");
				return sp.ExecuteReaderTo<CompanyDetails, FillerFromRecord<CompanyDetails>>();
			}
			catch (DataAccessException sqlEx)
			{
				throw MftContext.ForDataLayer
					.FailedToExecuteStoredProcedure("mftCompanyDetailsSelectAll", sqlEx)
					.ToDataLayerException();
			}
		}

		/// <summary>
		/// Reads columns by position after checking their names, so a procedure returning id,
		/// tenantId, details in another order is rejected rather than misassigned.
		/// </summary>
		void RecordFillable.FillFromRecord (IDataRecord dataRecord)
		{
			// Extra trailing columns are accepted; only fewer than three fail.
			if (dataRecord.FieldCount < 3)
			{
				throw MftContext.ForDataLayer
					.UnexpectedColumnCountFromStoredProcedure("CompanyDetails", "3", dataRecord.FieldCount.ToString())
					.ToDataLayerException();
			}
			if (
				dataRecord.GetName(0) != "id" ||
				dataRecord.GetName(1) != "tenantId" ||
				dataRecord.GetName(2) != "details"
			)
			{
				throw MftContext.ForDataLayer
					.UnexpectedColumnNameFromStoredProcedure("CompanyDetails")
					.ToDataLayerException();
			}
			// A database NULL becomes 0 for numbers and null for Details.
			Id = dataRecord[0] != DBNull.Value ? dataRecord.GetInt32(0) : 0;
			TenantId = dataRecord[1] != DBNull.Value ? dataRecord.GetInt64(1) : 0;
			Details = dataRecord[2] != DBNull.Value ? dataRecord.GetString(2) : null;
		}

		public long GetId ()
		{
			return Id;
		}

	} // class
	
} // namespace

#pragma warning restore 1591
