/*
 * Defines result codes, where CheckSuccessful is an alias sharing Success's value of zero.
 */
namespace QuariTo.DirectoryServices
{
    public enum ConnectionCheckResultEnum
    {
        Success = 0,

        CheckSuccessful = Success,

        NoObjectFound = 1,

        UnknownError = 99
    }
}
