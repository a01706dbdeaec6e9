/*
 * Contract for a startable, stoppable directory connection: logging in with LDAP credentials,
 * choosing which objects to watch, registering an update callback and looking up groups.
 */
using System.Collections.Generic;
using System;
using ObdeRen.WorkerThread;
using QuariTo.ActiveDirectory;
using QuariTo.DirectoryServices;

namespace PRILEVEX.AdSync
{
	public interface IActiveDirectoryInterface: StartableStoppable
	{
		bool Login(string address, LdapCredentials credentials);
		bool IsLoggedIn { get; }
		bool IsUp();
		void SetGuidsToMonitor(IEnumerable<Guid> guids);
		void AddGuidToMonitor(IADObject adObject);
		void OnUpdateCallback(Action<object, ADUpdateObjectEventArgs> onUpdate);

		IADGroup GroupByName(string groupName);
		IEnumerable<IADGroup> GroupsUserIsIn(IADUser adUser);
	}
}
