/*
 * Common user attributes, with directory-style aliases such as Surname sharing the value of plain
 * names like LastName.
 */
namespace QuariTo.DirectoryServices
{
    public enum LdapCommonAttributeEnum
    {
        FirstName = 0,

        LastName = 1,

        DisplayName = 2,

        EmailAddress = 3,

        AccountName = 4,

        LogonName = 5,

        GivenName = FirstName,

        Surname = LastName,

        SAMAccount = AccountName,

        UserPrincipalName = LogonName
    }
}
