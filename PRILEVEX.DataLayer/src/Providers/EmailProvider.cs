/*
 * Looks up and creates email address records by passing the shared data access provider to
 * Schema.Email's static methods. It adds a single-result lookup on top of the list-returning
 * address query.
 */
using System;
using System.Collections.Generic;
using ObdeRen.DataAccess;
using PRILEVEX.DataLayer.Schema;
using PRILEVEX.DataLayer.Schema.Types;
using System.Linq;

namespace PRILEVEX.DataLayer.Providers
{
	public class EmailProvider : DataAccessAware
	{
        #region Custom Code

		public Schema.Email GetOneByEmailAddress(string emailAddress)
		{
			// Takes whatever list GetByEmailAddress returns; when several records share the
			// address, the first in that list wins.
			List<Schema.Email> emails = GetByEmailAddress(emailAddress);
			// An empty result gives null, so callers must null-check the return value.
			if (emails.Count <= 0) return null;
			return emails[0];
		}

        #endregion

	    #region Auto Generated Code

		public EmailProvider(DataAccessProvider dataProvider) : base(dataProvider)
		{
		}

		public virtual Schema.Email GetById(long id)
		{
			return Schema.Email.GetById(id, underlyingDataAccessProvider);
		}

		public virtual List<Schema.Email> GetAll()
		{
			return Schema.Email.GetAll(underlyingDataAccessProvider);
		}

		public virtual void Delete(int id)
		{
			Schema.Email.Delete(id, underlyingDataAccessProvider);
		}

		public virtual Schema.Email Create()
		{
			return new Schema.Email(underlyingDataAccessProvider);
		}

		public virtual Schema.Email Create(String emailAddress, String alias, EntityType type, Int64 userId)
		{
			// Passes 0 as the id, followed by the address, alias, entity type and owning user id.
			return new Schema.Email(0, emailAddress, alias, type, userId, underlyingDataAccessProvider);
		}

		public virtual List<Schema.Email> GetByEmailAddress(String emailAddress)
		{
			return Schema.Email.GetByEmailAddress(emailAddress, underlyingDataAccessProvider);
		}

		public virtual List<Schema.Email> GetByUserId(Int64 userId)
		{
			return Schema.Email.GetByUserId(userId, underlyingDataAccessProvider);
		}

        #endregion
	}
}
