using System;
using System.Collections.Generic;
using PRILEVEX.DataLayer.Schema;
using ObdeRen.DataAccess;

namespace PRILEVEX.DataLayer.Providers
{
	/// <summary>
	/// Implementation of the top-level data handling methods for @class PRILEVEX.DataLayer.Schema.Tst_UserRelation.
	/// This implementation requires an active database connection for all operations.
	/// <para>If the Tst_UserRelation table extents or get extended in the future the corresponding methods of the provider will be extended as well.</para>
	/// </summary>
	[CLSCompliant(true)]
	public class UserRelationProvider : DataAccessAware
	{
		public UserRelationProvider(DataAccessProvider dataProvider) : 
			base(dataProvider) 
		{
		}

		/// <summary>
		/// Get the object with the corresponding Id. This is a direct Id query, independant from any parameter.
		/// </summary>
		///<param name="id">Primary key to look for.</param>
		/// <returns>SqlUserRelation or null if row not found.</returns>
		public virtual UserRelation GetById(long id)
		{
			// Returns null when no relation has this id.
			return UserRelation.GetById(id, base.underlyingDataAccessProvider);
		}

		/// <summary>
		/// Get all objects from the table.
		/// </summary>
		public virtual List<UserRelation> GetAll()
		{
			return UserRelation.GetAll(base.underlyingDataAccessProvider);
		}

		/// <summary>
		/// Deletes by id.
		/// </summary>
		///<param name="id">Primary key to look for.</param>
		public virtual void Delete(int id)
		{
			UserRelation.Delete(id, base.underlyingDataAccessProvider);
		}
		
		/// <summary>
		/// Creates a new UserRelation with default values and returns it.
		/// </summary>
		/// <returns>A new UserRelation.</returns>
		public virtual UserRelation Create()
		{
			return new UserRelation(base.underlyingDataAccessProvider);
		}

		/// <summary>Instantiates a new UserRelation with the object values.</summary>
		public virtual UserRelation Create(PRILEVEX.DataLayer.Schema.Types.UserRelationType type, long childId, long parentId)
		{
			// Id 0 marks an unsaved relation. The child and parent ids are taken as given and are
			// not checked against existing users.
			return new UserRelation(0, type, childId, parentId, base.underlyingDataAccessProvider);
		}

		/// <summary>
		/// Retrieve a set of UserRelation corresponding to the parentId parentId.
		/// </summary>
		/// <param name="parentId">Parameter to use for the look up.</param>
		/// <returns>A list of <see cref="UserRelation"/> corresponding to the given parameter or an empty list.</returns>
		public virtual List<UserRelation> GetByParentId(long parentId)
		{
			// Returns every relation in which this user is the parent, of any type.
			return UserRelation.GetByParentId(parentId, base.underlyingDataAccessProvider);
		}
		/// <summary>
		/// Retrieve a set of UserRelation corresponding to the childId childId.
		/// </summary>
		/// <param name="childId">Parameter to use for the look up.</param>
		/// <returns>A list of <see cref="UserRelation"/> corresponding to the given parameter or an empty list.</returns>
		public virtual List<UserRelation> GetByChildId(long childId)
		{
			// Returns every relation in which this user is the child, of any type.
			return UserRelation.GetByChildId(childId, base.underlyingDataAccessProvider);
		}
		/// <summary>
		/// Retrieve a set of UserRelation corresponding to the parentId parentId and the type type.
		/// </summary>
		/// <param name="parentId">Parameter to use for the look up.</param>
		/// <param name="type">Parameter to use for the look up.</param>
		/// <returns>A list of <see cref="UserRelation"/> corresponding to the given parameter or an empty list.</returns>
		public virtual List<UserRelation> GetByParentIdAndType(long parentId, PRILEVEX.DataLayer.Schema.Types.UserRelationType type)
		{
			return UserRelation.GetByParentIdAndType(parentId, type, base.underlyingDataAccessProvider);
		}
		/// <summary>
		/// Retrieve a set of UserRelation corresponding to the childId childId and the type type.
		/// </summary>
		/// <param name="childId">Parameter to use for the look up.</param>
		/// <param name="type">Parameter to use for the look up.</param>
		/// <returns>A list of <see cref="UserRelation"/> corresponding to the given parameter or an empty list.</returns>
		public virtual List<UserRelation> GetByChildIdAndType(long childId, PRILEVEX.DataLayer.Schema.Types.UserRelationType type)
		{
			return UserRelation.GetByChildIdAndType(childId, type, base.underlyingDataAccessProvider);
		}
		/// <summary>
		/// Retrieve a set of UserRelation corresponding to the parentId parentId and the childId childId.
		/// </summary>
		/// <param name="parentId">Parameter to use for the look up.</param>
		/// <param name="childId">Parameter to use for the look up.</param>
		/// <returns>A list of <see cref="UserRelation"/> corresponding to the given parameter or an empty list.</returns>
		public virtual List<UserRelation> GetByParentIdAndChildId(long parentId, long childId)
		{
			// Can return several rows when the same pair is linked under more than one relation
			// type.
			return UserRelation.GetByParentIdAndChildId(parentId, childId, base.underlyingDataAccessProvider);
		}
		/// <summary>
		/// Retrieve a set of UserRelation corresponding to the parentId parentId and the childId childId and the type type.
		/// </summary>
		/// <param name="parentId">Parameter to use for the look up.</param>
		/// <param name="childId">Parameter to use for the look up.</param>
		/// <param name="type">Parameter to use for the look up.</param>
		/// <returns>A list of <see cref="UserRelation"/> corresponding to the given parameter or an empty list.</returns>
		public virtual List<UserRelation> GetByParentIdAndChildIdAndType(long parentId, long childId, PRILEVEX.DataLayer.Schema.Types.UserRelationType type)
		{
			// Narrows to one parent, child and type; an empty list means that link does not exist.
			return UserRelation.GetByParentIdAndChildIdAndType(parentId, childId, type, base.underlyingDataAccessProvider);
		}
	}
}
