using System;
using System.Collections.Generic;
using PRILEVEX.DataLayer.Schema;
using ObdeRen.DataAccess;
using PRILEVEX.DataLayer.Schema.Types;

namespace PRILEVEX.DataLayer.Providers
{
	/// <summary>
	/// Implementation of the top-level data handling methods for <see cref="PRILEVEX.DataLayer.Schema.Widget"/>.
	/// This implementation requires an active database connection for all operations.
	/// <para>If the <see cref="Schema.Widget "/> table extents or get extended in the future the corresponding methods of the provider will be extended as well.</para>
	/// </summary>
	[CLSCompliant(true)]
	public class WidgetProvider : DataAccessAware
	{
		public WidgetProvider(DataAccessProvider dataProvider) : base(dataProvider) { }

		/// <summary>
		/// Get the object with the corresponding Id. This is a direct Id query, independant from any parameter.
		/// </summary>
		/// <param name="id">Primary key to look for.</param>
		/// <returns>Widget or null if row not found.</returns>
		public virtual Widget GetById(int id)
		{
			return Widget.GetById(id, underlyingDataAccessProvider);
		}

		/// <summary>
		/// Get all objects from the table.
		/// </summary>
		public virtual List<Widget> GetAll()
		{
			return Widget.GetAll(underlyingDataAccessProvider);
		}

		/// <summary>
		/// Deletes by id.
		/// </summary>
		/// <param name="id">Primary key to look for.</param>
		public virtual void Delete(int id)
		{
			Widget.Delete(id, underlyingDataAccessProvider);
		}

		/// <summary>
		/// Creates a new Widget with default values and returns it.
		/// </summary>
		/// <returns>A new Widget .</returns>
		public virtual Widget Create()
		{
			return new Widget(underlyingDataAccessProvider);
		}

		/// <summary>Instantiates a new Widget with the object values.</summary>
		public virtual Widget Create(string domain, double defaultExpireDuration, int defaultMaxDownloads, string htmlSnippet, string publicGuid,WidgetAvailabilityState availabilityState, System.DateTime creationDate, int agentId, YesNoByte canChangeExpireDuration, YesNoByte canChangeMaxDownloads, string name, YesNoByte defaultUploadSuccess, YesNoByte defaultUploadFailure, YesNoByte canChangeUploadSuccess, YesNoByte canChangeUploadFailure, DownloadNotice defaultDownloadNotice, YesNoByte canChangeDownloadNotice, DownloadAuthenticationMode downloadAuthenticationMode, string recipient)
		{
			// Id 0 marks an unsaved widget; it is bound to this provider's connection.
			return new Widget(0, domain, defaultExpireDuration, defaultMaxDownloads, htmlSnippet, publicGuid, availabilityState, creationDate, agentId, canChangeExpireDuration, canChangeMaxDownloads, name, defaultUploadSuccess, defaultUploadFailure, canChangeUploadSuccess, canChangeUploadFailure, defaultDownloadNotice, canChangeDownloadNotice, downloadAuthenticationMode, recipient, underlyingDataAccessProvider);
		}


		/// <summary>
		/// Retrieve a set of Widget corresponding to the publicGuid publicGuid.
		/// </summary>
		/// <param name="publicGuid">Parameter to use for the look up.</param>
		/// <returns>A list of <see cref="Widget"/> corresponding to the given parameter or an empty list.</returns>
		public virtual List<Widget> GetByPublicGuid(string publicGuid)
		{
			// Returns a list, so duplicate public guids would all come back.
			return Widget.GetByPublicGuid(publicGuid, underlyingDataAccessProvider);
		}

		public Widget CreateBlankWidget()
		{
			// Defaults: domain "*", expire duration 30, max downloads 50, enabled, agent -1, every
			// option flag 0, no download notice and standard authentication. The widget is created
			// now but not inserted.
			return new Widget(0, "*", 30, 50, "", "", WidgetAvailabilityState.Enabled, DateTime.Now, -1, 0, 0, "", 0, 0, 0, 0, DownloadNotice.None, 0, DownloadAuthenticationMode.StandardAuthentication, "", underlyingDataAccessProvider);
		}
	}
}
