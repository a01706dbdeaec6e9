namespace QuariTo.Logging
{
    /// <summary>
    /// A log object: Log always writes, Debug only when IsDebugEnabled is set.
    /// </summary>
    public interface ILogStuff
    {
        bool IsDebugEnabled { get; set; }
        void Log(string message);
        void Log(string format, params object[] parameters);
        void Debug(string message);
        void Debug(string format, params object[] parameters);
    }

    /// <summary>
    /// A log object that writes nothing, for callers given no logger.
    /// </summary>
    public class NoLogger : ILogStuff
    {
        public bool IsDebugEnabled { get; set; }
        public void Log(string message) { }
        public void Log(string format, params object[] parameters) { }
        public void Debug(string message) { }
        public void Debug(string format, params object[] parameters) { }
    }
}
