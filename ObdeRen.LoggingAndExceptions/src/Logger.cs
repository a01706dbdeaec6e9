/*
 * Writes Context entries through log4net to both the trace output and a size-rolled log file. A
 * single static Logger instance is created lazily on first use, or replaced by SetLogFile, and its
 * log name comes from the entry assembly. Log(Context) builds one line from the context's
 * formatted message, the messages of its inner-exception chain and the outer stack trace, masks
 * text after "pass", and maps the severity to a log4net level under a lock. The shorthand methods
 * D, I, W, E and LogError build a generic or traced Context and send it back through that same
 * path.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Reflection;
using log4net;
using log4net.Appender;
using log4net.Core;
using log4net.Layout;
using log4net.Repository.Hierarchy;

namespace ObdeRen.LoggingAndExceptions
{
    public class Logger
    {
        /// <summary>
        /// When false, Log(Context) returns at once; Context.Log still marks the context as logged.
        /// </summary>
        private static bool isEnabled = true;

        public static bool IsEnabled
        {
            get { return isEnabled; }
            set { isEnabled = value; }
        }

        protected object locker = new object();
        protected ILog log;

        /// <summary>
        /// Set by CreateInstance, either lazily through Instance or explicitly through SetLogFile.
        /// </summary>
        private static Logger instance = null;

        public static Logger Instance
        {
            get
            {
                if (instance == null)
                {
                    CreateInstance();
                }
                return instance;
            }
        }

        public static void SetLogFile(string logFilePath)
        {
            CreateInstance(logFilePath);
        }

        private static void CreateInstance(string specifiedPath = null)
        {
            var logName = GetLogName();
            // Without a path the file is "Logs/<log name>.log" relative to the working directory,
            // using the platform's directory separator.
            var defaultPath = "Logs" + Path.DirectorySeparatorChar + GetLogName() + ".log";
            if (specifiedPath != null) defaultPath = specifiedPath;
            instance = new Logger(logName, defaultPath, "100MB");
        }

        protected static string GetLogName()
        {
            try
            {
                // GetEntryAssembly can return null, for example under some hosts, which makes this
                // line throw and falls through to the stack walk below.
                return Assembly.GetEntryAssembly().GetName().Name;
            }
            catch
            {
                try
                {
                    var executionAssemblyName = Assembly.GetExecutingAssembly().GetName().Name;
                    var stackTrace = new StackTrace();
                    // Returns the first assembly on the call stack that is not this logging
                    // assembly, or "default" if every frame belongs to it or the walk fails.
                    foreach (var stackFrame in stackTrace.GetFrames())
                    {
                        var method = stackFrame.GetMethod();
                        var assembly = method.DeclaringType.Assembly;
                        var assemblyName = assembly.GetName().Name;
                        if (assemblyName != executionAssemblyName) return assemblyName;
                    }
                    return "default";
                }
                catch
                {
                    return "default";
                }

            }
        }

        protected Logger(string name, string fileName, string maxSize)
        {
            var hierarchy = (Hierarchy) LogManager.GetRepository();

            var traceAppender = new TraceAppender();
            var patternLayout = new PatternLayout();
            // log4net pattern columns: date, thread, level padded to five characters, then the
            // message and a newline.
            patternLayout.ConversionPattern = "\0%d\t%t\t%-5p\t%m%n";
            patternLayout.ActivateOptions();

            traceAppender.Layout = patternLayout;
            traceAppender.ActivateOptions();
            hierarchy.Root.AddAppender(traceAppender);

            // log file rolled by size, keeping 4 backups before overwriting

            var roller = new RollingFileAppender();
            roller.Layout = patternLayout;
            roller.AppendToFile = true;
            // With RollingMode.Size, 4 backups and a static name, the current file keeps its name
            // and at most four older numbered files are kept.
            roller.RollingStyle = RollingFileAppender.RollingMode.Size;
            roller.MaxSizeRollBackups = 4;
            roller.MaximumFileSize = maxSize;
            roller.StaticLogFileName = true;
            roller.File = fileName;
            roller.ActivateOptions();
            hierarchy.Root.AddAppender(roller);

            // Level.All lets every severity through, so filtering happens only by what the caller
            // chooses to log.
            hierarchy.Root.Level = Level.All;
            hierarchy.Configured = true;

            traceAppender.ImmediateFlush = true;
            roller.ImmediateFlush = true;

            log = LogManager.GetLogger(name);
        }

        /// <summary>
        /// Configures log4net from an XML file instead; a missing file raises FileNotFoundException
        /// before configuration is attempted.
        /// </summary>
        protected Logger(string name, string configurationFileName)
        {
            if (!File.Exists(configurationFileName)) throw new FileNotFoundException("Configuration file not found", configurationFileName);
            log4net.Config.XmlConfigurator.Configure(new FileInfo(configurationFileName));
            log = LogManager.GetLogger(name);
        }

        public static void Log(string message, Exception exception = null, bool showQuickStack = false, Severity severity = Severity.Debug)
        {
            // With showQuickStack the entry also records the calling frames; otherwise a
            // GenericContext is logged as a copy at the requested severity.
            if (showQuickStack) Context.Trace(message, severity, exception);
            else Context.GenericContext(message, exception).Log(severity);
        }
        public static void D(string message, Exception exception = null, bool showQuickStack = false)
        {
            Log(message, exception, showQuickStack, Severity.Debug);
        }
        public static void I(string message, Exception exception = null, bool showQuickStack = false)
        {
            Log(message, exception, showQuickStack, Severity.Info);
        }
        public static void W(string message, Exception exception = null, bool showQuickStack = false)
        {
            Log(message, exception, showQuickStack, Severity.Warn);
        }
        public static void E(string message, Exception exception = null, bool showQuickStack = false)
        {
            Log(message, exception, showQuickStack, Severity.Error);
        }
        public static void LogError(string message, Exception exception = null, bool showQuickStack = false)
        {
            Log(message, exception, showQuickStack, Severity.Error);
        }


        public static void Log(Context context)
        {
            if (!IsEnabled) return;

            try
            {
                var mainException = context.InnerException;

                var aggregatedErrorMessages = "";
                // Walks the whole inner chain; a CommonException contributes its context's full
                // formatted message and any other exception its Message, one per line.
                for (var ex = context.InnerException; ex != null; ex = ex.InnerException)
                {
                    if (aggregatedErrorMessages.Length > 0) aggregatedErrorMessages += "\n";

                    if (ex is CommonException)
                        aggregatedErrorMessages += ((CommonException)ex).Context.FormattedMessage;
                    else aggregatedErrorMessages += ex.Message;
                }

                // Example: "402\tDataAccess\tUnableToExecuteSql\tUnable to execute sql" with an
                // inner exception "timeout" becomes that text, then a tab, "timeout" in quotes, a
                // tab and the inner exception's stack trace in quotes.
                var messageToLog = context.FormattedMessage + "\t\"" + aggregatedErrorMessages + "\"\t" +
                                   (mainException != null ? "\"" + mainException.StackTrace + "\"" : "");

                messageToLog = RemovePasswords(messageToLog);

                // Reading Instance here creates the logger if needed, which the direct uses of the
                // instance field inside the lock rely on.
                lock (Instance.locker)
                {
                    switch (context.Severity)
                    {
                        // Both members of each duplicate-named pair, such as Warn and Warning, map
                        // to the same log4net level; a value outside these cases writes nothing.
                        case Severity.Verbose: case Severity.Hint: case Severity.Debug:
                            instance.log.Debug(messageToLog);
                            break;
                        case Severity.Info:
                            instance.log.Info(messageToLog);
                            break;
                        case Severity.Warning: case Severity.Warn:
                            instance.log.Warn(messageToLog);
                            break;
                        case Severity.ERROR: case Severity.Error:
                            instance.log.Error(messageToLog);
                            break;
                        case Severity.Critical: case Severity.FATAL: case Severity.Fatal:
                            instance.log.Fatal(messageToLog);
                            break;
                    }
                }
            }
            catch (Exception exception)
            {
                try
                {
                    // Writes the failure directly to log4net, not through Log(Context), so this
                    // step cannot recurse back into itself.
                    instance.log.Error("Failed to log: " + exception);
                    var stackTrace = new StackTrace();
                    if (stackTrace.GetFrames().Length < 100)
                        Context.Trace("Tracing Failed to log", Severity.Debug, null); // Useless, as tracing calls the Logger if nested recursion isn't too deep. Plus, if Logger fails, it's useless anyway.
                }
                catch
                {
                    // ignored
                }
            }


        }


        public static string RemovePasswords(string message)
        {
            try
            {
                // The search is case-insensitive, for example "Password" matches as well.
                if (message.ToLower().Contains("pass"))
                {
                    int index = -1;
                    int maxPW = 10;
                    while ((index = message.ToLower().IndexOf("pass", index + 1)) != -1 && maxPW > 0)
                    {
                        maxPW--;
                        try
                        {
                            // Masking starts two characters past the end of "pass" and covers at
                            // most 12 characters. Example: "pass: hunter2 ok" (length 16) gives
                            // start 6 and length min(18, 15) - 6 = 9, so "hunter2 o" becomes
                            // twelve asterisks.
                            int start = Math.Min(index + "pass".Length + 2, message.Length - 1);
                            int len = Math.Min(start + 12, message.Length - 1) - start;
                            // Replace masks every occurrence of that text anywhere in the message,
                            // not only the one after this match.
                            message = message.Replace(message.Substring(start, len), "************");
                        }
                        catch
                        {
                            // ignored
                        }
                    }



                }
            }
            catch { }
            // A null message throws on ToLower, which the outer catch absorbs, so null comes back
            // as an empty string.
            return message ?? "";
        }
    }
}
