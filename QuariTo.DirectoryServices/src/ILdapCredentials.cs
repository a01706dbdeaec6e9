/*
 * Read-only user name, password and authentication type for binding to a directory.
 */
using System.DirectoryServices;

namespace QuariTo.DirectoryServices
{
    public interface ILdapCredentials
    {
        string UserName { get; }
        string Password { get; }
        AuthenticationTypes Authentication { get; }
    }
}
