/*
 * Selects users or groups when asking a server for its last synchronization time.
 */
namespace QuariTo.DirectoryServices
{
    public enum SynchronizationObjectEnum
    {
        Users = 0,

        Groups = 1
    }
}
