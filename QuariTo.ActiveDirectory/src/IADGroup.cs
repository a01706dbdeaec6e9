/*
 * Contract for a group: the groups that contain it and its members, each as a read-only list of
 * directory objects.
 */
using System.Security.Principal;
using System.DirectoryServices;
using QuariTo.DirectoryServices;
using System.Collections.ObjectModel;

namespace QuariTo.ActiveDirectory
{
	public interface IADGroup : IADObject
	{
		ReadOnlyCollection<IADObject> MemberOf { get; }
		ReadOnlyCollection<IADObject> Members { get; }
	}
}
