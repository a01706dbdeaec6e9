/*
 * Read-only user details: first and last name plus an email address.
 */
using QuariTo.Common;

namespace QuariTo.DirectoryServices
{
    public interface ILdapUser
    {
       string FirstName { get; }
        string LastName { get; }
        IEmailAddress EmailAddress { get; }
    }
}
