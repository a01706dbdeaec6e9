/*
 * Contract for a directory object: its server, its GUID, the name of the domain that holds it and
 * its last change time.
 */
using System;
using System.DirectoryServices;
using QuariTo.DirectoryServices;

namespace QuariTo.ActiveDirectory
{
	public interface IADObject : ILdapObject
	{
		IADServer Server { get; }
		Guid Guid { get; }
		string BelongsToDomain { get; }
		DateTime LastModified { get; }		
	}
}
