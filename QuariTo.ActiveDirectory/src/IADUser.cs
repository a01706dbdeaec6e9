/*
 * Contract for a user account: whether it is enabled, its domain account name, its primary and
 * proxy e-mail addresses, and the objects listed as its memberships.
 */
using System.DirectoryServices;
using QuariTo.Common;
using System.Collections.ObjectModel;
using QuariTo.DirectoryServices;

namespace QuariTo.ActiveDirectory
{
	public interface IADUser : IADObject
	{
		bool Enabled { get; }
		string DomainAccountName { get; }
		IEmailAddress EmailAddress { get; }
		IReadOnlyRecipientList ProxyEmailAddresses { get; }
		ReadOnlyCollection<IADObject> MemberOf { get; }
	}
}
