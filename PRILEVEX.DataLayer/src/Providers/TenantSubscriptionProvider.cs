using System;
using System.Collections.Generic;
using PRILEVEX.DataLayer.Schema;
using ObdeRen.DataAccess;
using PRILEVEX.DataLayer.Schema.Types;
using PRILEVEX.Logging;

namespace PRILEVEX.DataLayer.Providers
{
	/// <summary>
	/// Implementation of the top-level data handling methods for <see cref="PRILEVEX.DataLayer.Schema.TenantSubscription"/>.
	/// This implementation requires an active database connection for all operations.
	/// <para>If the <see cref="Schema.TenantSubscription "/> table extents or get extended in the future the corresponding methods of the provider will be extended as well.</para>
	/// </summary>
	[CLSCompliant(true)]
	public class TenantSubscriptionProvider : DataAccessAware
	{
		public TenantSubscriptionProvider(DataAccessProvider dataProvider)
			: base(dataProvider)
		{
		}

		/// <summary>
		/// Get the object with the corresponding Id. This is a direct Id query, independant from any parameter.
		/// </summary>
		/// <param name="id">Primary key to look for.</param>
		/// <returns>TenantSubscription or null if row not found.</returns>
		public virtual TenantSubscription GetById(int id)
		{
			return TenantSubscription.GetById(id, underlyingDataAccessProvider);
		}

		/// <summary>
		/// Get all objects from the table.
		/// </summary>
		public virtual List<TenantSubscription> GetAll()
		{
			return TenantSubscription.GetAll(underlyingDataAccessProvider);
		}

		/// <summary>
		/// Deletes by id.
		/// </summary>
		/// <param name="id">Primary key to look for.</param>
		public virtual void Delete(int id)
		{
			TenantSubscription.Delete(id, underlyingDataAccessProvider);
		}

		/// <summary>
		/// Creates a new TenantSubscription with default values and returns it.
		/// </summary>
		/// <returns>A new TenantSubscription .</returns>
		public virtual TenantSubscription Create()
		{
			// The returned plan is bound to this provider's connection and is not yet stored.
			return new TenantSubscription(underlyingDataAccessProvider);
		}

		/// <summary>Instantiates a new TenantSubscription with the object values.</summary>
		public virtual TenantSubscription Create(long tenantId, PRILEVEX.DataLayer.Schema.Types.SubscriptionMode mode, string name, int freeDaysCount, int minUsers, int maxUsers, int includedWidgets, int maxWidgets, int includedAgents, int maxAgents, decimal userPrice, decimal widgetPrice, decimal agentPrice)
		{
			// Id 0 marks a plan not yet stored; tenantId is passed through as given.
			return new TenantSubscription(0, tenantId, mode, name, freeDaysCount, minUsers, maxUsers, includedWidgets, maxWidgets, includedAgents, maxAgents, userPrice, widgetPrice, agentPrice, underlyingDataAccessProvider);
		}


		/// <summary>
		/// Retrieve a set of TenantSubscription corresponding to the mode mode.
		/// </summary>
		/// <param name="mode">Parameter to use for the look up.</param>
		/// <returns>A list of <see cref="TenantSubscription"/> corresponding to the given parameter or an empty list.</returns>
		public virtual List<TenantSubscription> GetByMode(PRILEVEX.DataLayer.Schema.Types.SubscriptionMode mode)
		{
			return TenantSubscription.GetByMode(mode, underlyingDataAccessProvider);
		}

		/// <summary>
		/// Retrieve a set of TenantSubscription corresponding to the id id and the mode mode.
		/// </summary>
		/// <param name="id">Parameter to use for the look up.</param>
		/// <param name="mode">Parameter to use for the look up.</param>
		/// <returns>A list of <see cref="TenantSubscription"/> corresponding to the given parameter or an empty list.</returns>
		public virtual List<TenantSubscription> GetByIdAndMode(int id, PRILEVEX.DataLayer.Schema.Types.SubscriptionMode mode)
		{
			// Matches on both id and mode, so a plan whose id exists under another mode yields an
			// empty list.
			return TenantSubscription.GetByIdAndMode(id, mode, underlyingDataAccessProvider);
		}

		public TenantSubscription CreateDummyPlan()
		{
			// Builds a PlanOffer plan with tenant 0, an empty name and every price zero. MaxUsers,
			// maxWidgets and maxAgents are -1 while the minimum and included counts are 0. Nothing
			// is written until the returned object is inserted.
			return Create(0, PRILEVEX.DataLayer.Schema.Types.SubscriptionMode.PlanOffer, "", 0, 0, -1, 0, -1, 0, -1, 0, 0, 0);
		}
	}
}
