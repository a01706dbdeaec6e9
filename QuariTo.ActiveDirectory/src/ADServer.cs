using System;
using System.Collections.ObjectModel;
using System.DirectoryServices;
using System.Linq;
using QuariTo.DirectoryServices;

namespace QuariTo.ActiveDirectory
{
	/// <summary>
	/// An Active Directory server: the LdapServer searches, with results as AD objects.
	/// </summary>
	[Serializable]
	public class ADServer : LdapServer, IADServer
	{
		public ADServer(string address, LdapCredentials credentials)
			: base(address, credentials)
		{
		}

		/// <summary>
		/// The naming context that rootDSE names for the type.
		/// </summary>
		public IADObject GetContext(ContextTypeEnum type)
		{
			string attribute = type == ContextTypeEnum.Configuration ? "configurationNamingContext"
				: type == ContextTypeEnum.Schema ? "schemaNamingContext" : "defaultNamingContext";
			using (DirectoryEntry rootDse = GetDirectoryEntry(Path + "/rootDSE"))
				return new ADObject(this, Path + "/" + rootDse.Properties[attribute][0]);
		}

		public DirectoryEntry GetDirectoryEntry(Guid guid)
		{
			IADObject o = GetObjectByGuid(guid);
			return o == null ? null : o.GetDirectoryEntry();
		}

		/// <summary>
		/// Searches objectGUID for the GUID's bytes, each escaped as \hh; null when nothing matches.
		/// </summary>
		public IADObject GetObjectByGuid(Guid guid)
		{
			return QueryOne("(objectGUID=" + string.Concat(guid.ToByteArray().Select(b => "\\" + b.ToString("x2"))) + ")", SearchScope.Subtree);
		}

		public new ReadOnlyCollection<IADObject> Query(string filter, SearchScope scope)
		{
			return new ReadOnlyCollection<IADObject>(base.Query(filter, scope).Select(o => (IADObject)new ADObject(this, o.Path)).ToList());
		}

		public new IADObject QueryOne(string filter, SearchScope scope)
		{
			ILdapObject o = base.QueryOne(filter, scope);
			return o == null ? null : new ADObject(this, o.Path);
		}

		public new ReadOnlyCollection<IADUser> Users
		{
			get { return new ReadOnlyCollection<IADUser>(Query("objectClass=user", SearchScope.Subtree).Select(o => (IADUser)new ADUser(o)).ToList()); }
		}

		public new ReadOnlyCollection<IADGroup> Groups
		{
			get { return new ReadOnlyCollection<IADGroup>(Query("objectClass=group", SearchScope.Subtree).Select(o => (IADGroup)new ADGroup(o)).ToList()); }
		}

		public new IADGroup GetGroupByName(string groupName)
		{
			ILdapObject group = (ILdapObject)base.GetGroupByName(groupName);
			return group == null ? null : new ADGroup(new ADObject(this, group.Path));
		}

		public IADUser GetUserByAccountName(string accountName)
		{
			IADObject user = QueryOne(string.Format("(&(objectClass=user)(sAMAccountName={0}))", EscapeFilterValue(accountName)), SearchScope.Subtree);
			return user == null ? null : new ADUser(user);
		}
	}
}
