/*
 * Object kinds; the plural names are aliases of the singular ones, and Generic covers every other
 * class.
 */
namespace QuariTo.DirectoryServices
{
    public enum LdapObjectTypeEnum
    {
        User = 0,

        Group = 1,

        Users = User,

        Groups = Group,

        Generic = 2
    }
}
