/*
 * Severity levels, numbered so that larger values are more severe.
 */
namespace ObdeRen.LoggingAndExceptions
{
    public enum Severity
    {
        Verbose = 5,
        Debug = 10,
        Hint = 15,
        Info = 20,
        Warn = 30,
        Warning = 31,
        Error = 40,
        ERROR = 41,
        Critical = 45,
        Fatal = 50,
        FATAL = 51,
    }
}
