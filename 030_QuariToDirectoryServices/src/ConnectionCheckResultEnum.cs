namespace QuariTo.DirectoryServices
{
    /// <summary>
    /// Only success or a catch-all error value are defined.
    /// </summary>
    public enum ConnectionCheckResultEnum
    {
        Success = 0,

        UnknownError = 99
    }
}
