using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using System.Linq;
using System.Text;
using ObdeRen.DataAccess;
using ObdeRen.LoggingAndExceptions;
using PRILEVEX.Conditions;
using PRILEVEX.DataLayer.Schema.Types;
using PRILEVEX.Localization;
using PRILEVEX.Logging;
using Microsoft.Samples.GZipEncoder;

namespace PRILEVEX.DataLayer.Schema
{
	/// <summary>
	/// This class is used for data access to business object of the company table in the database.
	/// In addition to describing a single structured SQL data record, this class provides methods to handle the data.
	/// The record holds the following columns.
	/// <list type="number">
	///	<item> 
	/// companyId
	/// </item>
	/// <item>
	/// name
	/// </item>
	/// <item>
	/// alias
	/// </item>
	/// <item>
	/// driver
	/// </item>
	/// <item>
	/// connectionString
	/// </item>
	/// <item>
	/// availabilityState
	/// </item>
	/// <item>
	/// dateCreated
	/// </item>
	/// <item>
	/// lastModify
	/// </item>
	/// </list>
	/// </summary>
	[CLSCompliant(true)]
	public class Company : DataAccessAware, RecordFillable, IdAble
	{
		/// <summary>
		/// ConnectionString holds the encrypted Base64 text; this property encrypts on set and
		/// decrypts on get. Assign the plain string here, not to ConnectionString.
		/// </summary>
		public string DecryptedConnectionString
		{
			get { return ContentEncryption.DecryptFromBase64(ConnectionString); }
			set { ConnectionString = ContentEncryption.EncryptToBase64(value); }
		}

		public long Id { get; protected set; }

		public string Name { get; set; }

		/// <summary>Sets the Name property and returns this Company.</summary>
		public Company SetName(string name)
		{
			this.Name = name;
			return this;
		}

		public string Alias { get; set; }

		/// <summary>Sets the Alias property and returns this Company.</summary>
		public Company SetAlias(string alias)
		{
			this.Alias = alias;
			return this;
		}

		public DataAccessConnectorType Driver { get; set; }

		/// <summary>Sets the Driver property and returns this Company.</summary>
		public Company SetDriver(DataAccessConnectorType driver)
		{
			this.Driver = driver;
			return this;
		}

		public string ConnectionString { get; set; }

		/// <summary>Sets the ConnectionString property and returns this Company.</summary>
		public Company SetConnectionString(string connectionString)
		{
			this.ConnectionString = connectionString;
			return this;
		}

		public MetaDataState AvailabilityState { get; set; }

		/// <summary>Sets the AvailabilityState property and returns this Company.</summary>
		public Company SetAvailabilityState(MetaDataState availabilityState)
		{
			this.AvailabilityState = availabilityState;
			return this;
		}

		public DateTime DateCreated { get; set; }

		/// <summary>Sets the DateCreated property and returns this Company.</summary>
		public Company SetDateCreated(DateTime dateCreated)
		{
			this.DateCreated = dateCreated;
			return this;
		}

		public DateTime LastModify { get; set; }

		/// <summary>Sets the LastModify property and returns this Company.</summary>
		public Company SetLastModify(DateTime lastModify)
		{
			this.LastModify = lastModify;
			return this;
		}
		public Company() : base(null){}
		public Company(DataAccessProvider dataProvider) : base(dataProvider) { }

		internal Company(long id, string name, string alias, DataAccessConnectorType driver, string connectionString, 
			MetaDataState availabilityState, DateTime dateCreated, DateTime lastModify, 
			DataAccessProvider dataProvider) : base(dataProvider)
		{
			Id = id;
			Name = name;
			Alias = alias;
			Driver = driver;
			ConnectionString = connectionString;
			AvailabilityState = availabilityState;
			DateCreated = dateCreated;
			LastModify = lastModify;
		}

		/// <summary>
		/// Calls the desired insert method depending on the object identity.
		/// When using other DataAccess handler than native ones,
		/// please use the database specific method directly for greater readability.
		/// </summary>
		public long Insert(bool keepOldId = false)
		{
			try
			{
				StoredProcedure sp = underlyingDataAccessProvider.PrepareStoredProcedure("mftCompanyInsert");
				sp.AddParam("name",DbType.String, Name);
				sp.AddParam("alias",DbType.String, Alias);
				sp.AddParam("driver",DbType.Byte, Driver);
				sp.AddParam("connectionString",DbType.String, ConnectionString);
				sp.AddParam("availabilityState",DbType.Byte, AvailabilityState);
				sp.AddParam("dateCreated",DbType.DateTime, DateCreated);
				sp.AddParam("lastModify",DbType.DateTime, LastModify);

				// Get autonumbered id.
				long autoId = sp.ExecuteScalarToLong();

				// With keepOldId the object keeps its current Id and the new key is only returned,
				// so later Update or Delete calls still target the old row.
				if (!keepOldId) Id = autoId;
				return autoId;
			}
			catch (DataAccessException dataAccessException)
			{
				throw MftContext.ForDataLayer.FailedToExecuteStoredProcedure("mftCompanyInsert", dataAccessException)
					.ToDataLayerException();
			}
		}

		/// <summary>
		/// Calls the desired update method depending on the object identity.
		/// When using other DataAccess handler than native ones,
		/// please use the database specific method directly.
		/// <para>Matches stored procedure mftCompanyUpdate.</para>
		/// </summary>
		public virtual void Update()
		{
			try
			{
				StoredProcedure sp = underlyingDataAccessProvider.PrepareStoredProcedure("mftCompanyUpdate");
				sp.AddParam("companyId", DbType.Int64, Id);
				sp.AddParam("name",DbType.String, Name);
				sp.AddParam("alias",DbType.String, Alias);
				sp.AddParam("driver",DbType.Byte, Driver);
				sp.AddParam("connectionString",DbType.String, ConnectionString);
				sp.AddParam("availabilityState",DbType.Byte, AvailabilityState);
				sp.AddParam("dateCreated",DbType.DateTime, DateCreated);
				sp.AddParam("lastModify",DbType.DateTime, LastModify);

				int rowsAffectedCount = sp.ExecuteNonQuery();
				// Anything other than exactly one row, including zero for an unknown id, is raised
				// as an error and not ignored.
				if (rowsAffectedCount != 1)
					throw MftContext.ForDataLayer.WrongNumberOfRowsAffectedByStoredProcedure("mftCompanyUpdate", rowsAffectedCount)
						.ToDataLayerException();
			}
			catch (DataAccessException dataAccessException)
			{
				throw MftContext.ForDataLayer.FailedToExecuteStoredProcedure("mftCompanyUpdate", dataAccessException)
					.ToDataLayerException();
			}
		}

		/// <summary>
		/// Reloads the values of this object from the database.
		/// </summary>
		public virtual Company Reload()
		{
			// Throws if the row no longer exists, because GetById then returns null and its fields
			// are read.
			Company freshObject = GetById(Id, underlyingDataAccessProvider);
			Name = freshObject.Name;
			Alias = freshObject.Alias;
			Driver = freshObject.Driver;
			ConnectionString = freshObject.ConnectionString;
			AvailabilityState = freshObject.AvailabilityState;
			DateCreated = freshObject.DateCreated;
			LastModify = freshObject.LastModify;
			return this;
		}
		/// <summary>
		/// Deletes this object from the database.
		/// </summary>
		public void Delete()
		{
			Delete(Id, underlyingDataAccessProvider);
		}

		/// <summary>
		/// Deletes the corresponding object from the database.
		/// </summary>
		/// <param name="id">Primary key to look for.</param>
		/// <param name="daProvider">Database access native interface.</param>
		internal static void Delete(long id, DataAccessProvider daProvider)
		{
			try
			{
				StoredProcedure sp = daProvider.PrepareStoredProcedure("mftCompanyDelete");
				sp.AddParam("companyId", DbType.Int64, id);
				int rowsAffectedCount = sp.ExecuteNonQuery();

				// Deleting an id that does not exist affects zero rows and is raised as an error.
				if (rowsAffectedCount != 1)
					throw MftContext.ForDataLayer.WrongNumberOfRowsAffectedByStoredProcedure("mftCompanyDelete", rowsAffectedCount)
						.ToDataLayerException();
			}
			catch (DataAccessException dataAccessException)
			{
				throw MftContext.ForDataLayer.FailedToExecuteStoredProcedure("mftCompanyDelete", dataAccessException)
					.ToDataLayerException();
			}
		}


		/// <summary>
		/// Get the object with the corresponding Id. This is a direct Id query, independant from any parameter.
		/// </summary>
		/// <param name="id">Primary key to look for.</param>
		/// <param name="daProvider">Database access native interface.</param>
		/// <returns>Company or null if row not found.</returns>
		internal static Company GetById(long id, DataAccessProvider daProvider)
		{
			try
			{
				StoredProcedure sp = daProvider.PrepareStoredProcedure("mftCompanySelectById");
				sp.AddParam("companyId", DbType.Int64, id);

				return sp.ExecuteReaderToOne<Company, FillerFromRecord<Company>>();
			}
			catch (DataAccessException dataAccessException)
			{
				throw MftContext.ForDataLayer.FailedToExecuteStoredProcedure("mftCompanySelectById", dataAccessException)
					.ToDataLayerException();
			}
		}
		
		
		/// <summary>
		/// Get the objects with the corresponding alias.
		/// </summary>
		/// <param name="Alias">Alias to look for.</param>
		/// <param name="daProvider">Database access native interface.</param>
		/// <returns>The matching Company objects, or an empty list if none match.</returns>
		internal static List<Company> GetByAlias(string Alias, DataAccessProvider daProvider)
		{
			try
			{
				StoredProcedure sp = daProvider.PrepareStoredProcedure("mftCompanySelectByAlias");
				sp.AddParam("alias", DbType.String, Alias);

				// As with the other lookups, a failed query raises an exception.
				return sp.ExecuteReaderTo<Company, FillerFromRecord<Company>>();
			}
			catch (DataAccessException dataAccessException)
			{
				throw MftContext.ForDataLayer.FailedToExecuteStoredProcedure("mftCompanySelectByAlias", dataAccessException)
					.ToDataLayerException();
			}
		}
		/// <summary>
		/// Get the objects in <see cref="Schema.Company"/> table.
		/// </summary>
		/// <param name="daProvider">Database access native interface.</param>
		/// <returns>All Company. Never returns null.</returns>
		internal static List<Company> GetAll(DataAccessProvider daProvider)
		{
			try
			{
				StoredProcedure sp = daProvider.PrepareStoredProcedure("mftCompanySelectAll");

				return sp.ExecuteReaderTo<Company, FillerFromRecord<Company>>();
			}
			catch (DataAccessException dataAccessException)
			{
				throw MftContext.ForDataLayer.FailedToExecuteStoredProcedure("mftCompanySelectAll", dataAccessException)
					.ToDataLayerException();
			}
		}

		#region Explicit implementation of RecordFillable

		/// <summary>Fill the values of the object from a dataRecord. Part of the RecordFillable interface.</summary>
		void RecordFillable.FillFromRecord(IDataRecord dataRecord)
		{
			// Extra trailing columns are allowed; only the first eight are checked and read.
			if (dataRecord.FieldCount < 8)
			{
				throw MftContext.ForDataLayer.UnexpectedColumnCountFromStoredProcedure("Company", "8", dataRecord.FieldCount.ToString()).ToDataLayerException();
			}

			// Columns are checked by name and by position, so reordering the procedure's output is
			// rejected.
			if (!(dataRecord.GetName(0) == "companyId"
				&& dataRecord.GetName(1) == "name"
				&& dataRecord.GetName(2) == "alias"
				&& dataRecord.GetName(3) == "driver"
				&& dataRecord.GetName(4) == "connectionString"
				&& dataRecord.GetName(5) == "availabilityState"
				&& dataRecord.GetName(6) == "dateCreated"
				&& dataRecord.GetName(7) == "lastModify"))
			{
				throw MftContext.ForDataLayer.UnexpectedColumnNameFromStoredProcedure("Company").ToDataLayerException();
			}
			else
			{
				// A NULL column becomes the type's default value, for example Id 0 or a null
				// string.
				Id = dataRecord[0] != DBNull.Value ? dataRecord.GetInt64(0) : default(Int64);
				Name = dataRecord[1] != DBNull.Value ? dataRecord.GetString(1) : default(string);
				Alias = dataRecord[2] != DBNull.Value ? dataRecord.GetString(2) : default(string);
				Driver = dataRecord[3] != DBNull.Value ? (DataAccessConnectorType)dataRecord.GetByte(3) : default(DataAccessConnectorType);
				ConnectionString = dataRecord[4] != DBNull.Value ? dataRecord.GetString(4) : default(string);
				AvailabilityState = dataRecord[5] != DBNull.Value ? (MetaDataState)dataRecord.GetByte(5) : default(MetaDataState);
				// NULL dates fall back to 1 January 1980 instead of DateTime.MinValue.
				DateCreated = dataRecord[6] != DBNull.Value ? dataRecord.GetDateTime(6) : new DateTime(1980,1,1);
				LastModify = dataRecord[7] != DBNull.Value ? dataRecord.GetDateTime(7) : new DateTime(1980,1,1);
			}
		}

		#endregion

		public long GetId()
		{
			return Id;
		}
	}
}
