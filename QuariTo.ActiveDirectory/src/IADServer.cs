/*
 * Contract for a directory server: object lookups by GUID, filter, group name or account name; the
 * users and groups it holds; its naming contexts; and a last synchronization time for each kind of
 * object. ADObject calls GetContext to find its default path.
 */
using System;
using System.DirectoryServices;
using System.Collections.ObjectModel;
using QuariTo.DirectoryServices;

namespace QuariTo.ActiveDirectory
{
	public interface IADServer : ILdapServer
	{
		DateTime LastSynchnorized(SynchronizationObjectEnum type);
		IADObject GetContext(ContextTypeEnum type);
		DirectoryEntry GetDirectoryEntry(Guid guid);
		IADObject GetObjectByGuid(Guid guid);
		ReadOnlyCollection<IADObject> Query(string filter, SearchScope scope);
		IADObject QueryOne(string filter, SearchScope scope);
		ReadOnlyCollection<IADUser> Users { get; }
		ReadOnlyCollection<IADGroup> Groups { get; }
        IADGroup GetGroupByName(string groupName);
		IADUser GetUserByAccountName(string accountName);
    }
}
