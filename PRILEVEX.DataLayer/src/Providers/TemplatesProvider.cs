using System;
using System.Collections.Generic;
using PRILEVEX.DataLayer.Schema;
using ObdeRen.DataAccess;
using PRILEVEX.DataLayer.Schema.Types;

namespace PRILEVEX.DataLayer.Providers
{
	/// <summary>
	/// Implementation of the top-level data handling methods for <see cref="PRILEVEX.DataLayer.Schema.Templates"/>.
	/// This implementation requires an active database connection for all operations.
	/// <para>If the <see cref="Schema.Templates "/> table extents or get extended in the future the corresponding methods of the provider will be extended as well.</para>
	/// </summary>
	[CLSCompliant(true)]
	public class TemplatesProvider : DataAccessAware
	{
		public TemplatesProvider(DataAccessProvider dataProvider) : base(dataProvider) { }

		/// <summary>
		/// Get the object with the corresponding Id. This is a direct Id query, independant from any parameter.
		/// </summary>
		/// <param name="id">Primary key to look for.</param>
		/// <returns>Templates or null if row not found.</returns>
		public virtual Templates GetById(int id)
		{
			// Returns null rather than throwing when no row has this id.
			return Templates.GetById(id, underlyingDataAccessProvider);
		}

		/// <summary>
		/// Get all objects from the table.
		/// </summary>
		public virtual List<Templates> GetAll()
		{
			return Templates.GetAll(underlyingDataAccessProvider);
		}

		/// <summary>
		/// Deletes by id.
		/// </summary>
		/// <param name="id">Primary key to look for.</param>
		public virtual void Delete(int id)
		{
			Templates.Delete(id, underlyingDataAccessProvider);
		}

		/// <summary>
		/// Creates a new Templates with default values and returns it.
		/// </summary>
		/// <returns>A new Templates .</returns>
		public virtual Templates Create()
		{
			// The returned Templates is bound to this provider's connection but not written to the
			// database until it is inserted.
			return new Templates(underlyingDataAccessProvider);
		}

		/// <summary>Instantiates a new Templates with the object values.</summary>
		public virtual Templates Create(Schema.Types.TemplateType type, string body, Schema.Types.TemplateMode mode, string subject, string sender, string textBody)
		{
			// Passes id 0 so the object counts as unsaved; the real id is assigned when it is
			// inserted. The instance is bound to this provider's connection.
			return new Templates(0, type, body, mode, subject, sender, textBody, underlyingDataAccessProvider);
		}


		/// <summary>
		/// Retrieve a set of Templates corresponding to the type type.
		/// </summary>
		/// <param name="type">Parameter to use for the look up.</param>
		/// <returns>A list of <see cref="Templates"/> corresponding to the given parameter or an empty list.</returns>
		public virtual List<Templates> GetByType(TemplateType type)
		{
			return Templates.GetByType(type, underlyingDataAccessProvider);
		}

		/// <summary>
		/// Retrieve a set of Templates corresponding to the mode mode.
		/// </summary>
		/// <param name="mode">Parameter to use for the look up.</param>
		/// <returns>A list of <see cref="Templates"/> corresponding to the given parameter or an empty list.</returns>
		public virtual List<Templates> GetByMode(TemplateMode mode)
		{
			return Templates.GetByMode(mode, underlyingDataAccessProvider);
		}

		/// <summary>
		/// Retrieve a set of Templates corresponding to the type type and the mode mode.
		/// </summary>
		/// <param name="type">Parameter to use for the look up.</param>
		/// <param name="mode">Parameter to use for the look up.</param>
		/// <returns>A list of <see cref="Templates"/> corresponding to the given parameter or an empty list.</returns>
		public virtual List<Templates> GetByTypeAndMode(TemplateType type, TemplateMode mode)
		{
			// Both values must match; an empty list means no template has this type and mode
			// together.
			return Templates.GetByTypeAndMode(type, mode, underlyingDataAccessProvider);
		}

		/// <summary>Instantiates a new Templates with the object values.</summary>
		public Templates CreateTemporary(int id, Schema.Types.TemplateType type, string body, Schema.Types.TemplateMode mode, string subject, string sender, string textBody)
		{
			// Passes a null provider, so the result can hold values but any Insert, Update, Reload
			// or Delete on it has no connection to use.
			return new Templates(id, type, body, mode, subject, sender, textBody, null);
		}
	}
}
