/*
 * Group contract that gives, as read-only collections, the groups it belongs to and its member
 * objects.
 */
using System.Collections.ObjectModel;
using System.DirectoryServices;

namespace QuariTo.DirectoryServices
{
    public interface ILdapGroup
    {
        System.Collections.ObjectModel.ReadOnlyCollection<ILdapObject> MemberOf { get; }
        System.Collections.ObjectModel.ReadOnlyCollection<ILdapObject> Members { get; }
    }
}
