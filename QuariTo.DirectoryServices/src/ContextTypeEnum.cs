/*
 * Chooses a directory context; DefaultNamingContext is an alias equal to Default.
 */
namespace QuariTo.DirectoryServices
{
    public enum ContextTypeEnum
    {
        Default = 0,

        DefaultNamingContext = Default,

        Configuration = 1,

        Schema = 2
    }
}
