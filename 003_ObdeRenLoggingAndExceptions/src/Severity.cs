namespace ObdeRen.LoggingAndExceptions
{
    /// <summary>
    /// The numeric values increase with seriousness, so severities compare by order.
    /// </summary>
    public enum Severity
    {
        Debug = 10,
        Info = 20,
        Warn = 30,
        Error = 40,
        Fatal = 50,
    }
}
