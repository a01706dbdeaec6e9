/*
 * Provides a process-wide log4net logger behind static methods. The first read of Instance builds
 * one Log. It names the logger after the entry assembly, or after the first other assembly on the
 * call stack. It then sets up the root of log4net's default repository with a trace appender and a
 * size-rolling file appender under a Logs folder. Every Debug, Info, Warn, Error and Fatal wrapper
 * reads Instance, so the first log call of any kind does this setup; each then forwards to the
 * named ILog while holding the instance's lock. The Is...Enabled properties read the same logger
 * without taking the lock.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Reflection;
using log4net;
using log4net.Appender;
using log4net.Layout;
using log4net.Repository.Hierarchy;

namespace ObdeRen.Util {
    public class Log {
        /// <summary>
        /// The single shared Log; it stays null until Instance is first read, and only
        /// CreateInstance assigns it.
        /// </summary>
        private static Log instance = null;

        /// <summary>
        /// Every static logging member reads this property, so whichever member is called first
        /// performs the log4net setup in CreateInstance.
        /// </summary>
        public static Log Instance {
            get {
                if(instance == null) {
                    CreateInstance();
                }
                return instance;
            }
        }

        private static void CreateInstance() {
            // entryName becomes the logger name, and a second GetLogName call builds the file
            // name. Both use the same lookup, so for an entry assembly named App the file is
            // Logs/App.log with the platform's separator, a relative path.
            string entryName = GetLogName();
            
            string logFileName = @"Logs" + Path.DirectorySeparatorChar + GetLogName() + ".log";
            
            // maxSize is handed to log4net as its size text, so the file rolls once it passes
            // 100MB.
            instance = new Log(entryName, logFileName, maxSize: "100MB");
        }

        /// <summary>
        /// Returns the simple name of the entry assembly. If that lookup throws, for instance
        /// because GetEntryAssembly returned null, it walks the call stack for the first method
        /// declared outside the assembly holding this class. If no such frame exists, or the walk
        /// throws, it returns "default".
        /// </summary>
        protected static string GetLogName() {
            try { 
                return Assembly.GetEntryAssembly().GetName().Name;
            } catch {
                try {
                    string executingAssemblyName = Assembly.GetExecutingAssembly().GetName().Name;
                    StackTrace stackTrace = new StackTrace();           // get call stack
                    StackFrame[] stackFrames = stackTrace.GetFrames();  // get method calls (frames)

                    // Frames run from innermost outward, and frame 0 is GetLogName itself, so
                    // frames from this library are skipped until a caller from another assembly
                    // appears.
                    foreach(StackFrame newName in stackFrames) {
                        // A frame whose method has no declaring type throws here, and the outer
                        // catch turns that into "default".
                        var name = newName.GetMethod().DeclaringType.Assembly.GetName().Name;
                        if(name != executingAssemblyName) {
                            return name;
                        }
                    }
                    return @"default";
                }
                catch {
                    return @"default";
                }
            }
        }


        /// <summary>
        /// The named logger that every wrapper forwards to; the constructor that ran assigns it
        /// once.
        /// </summary>
        protected ILog log = null;
        /// <summary>
        /// Lock object that serializes all wrapper calls, since Instance only ever hands out the
        /// one instance.
        /// </summary>
        protected object locker = new object();

        // maxSize ="100MB"
        protected Log(string name, string fileName, string maxSize) {
            // Configures the root logger of log4net's default repository, which must be a
            // Hierarchy for this cast to succeed; appenders added to the root receive output from
            // every logger in that repository, not only the one named here.
            Hierarchy hierarchy = (Hierarchy)log4net.LogManager.GetRepository();

            TraceAppender tracer = new TraceAppender();
            PatternLayout patternLayout = new PatternLayout();
            // Tab-separated fields: date, thread, level left-aligned and padded to five
            // characters, message, then a newline.
            patternLayout.ConversionPattern = "%d\t%t\t%-5p\t%m%n";
            // ActivateOptions must run after the properties are set so that log4net applies them;
            // each appender below follows the same order.
            patternLayout.ActivateOptions();
            
            // This one layout object is shared by both appenders.
            tracer.Layout = patternLayout;
            tracer.ActivateOptions();
            
            hierarchy.Root.AddAppender(tracer);
            
            RollingFileAppender roller = new RollingFileAppender();
            roller.Layout = patternLayout;
            // Restarting the process appends to an existing file instead of truncating it.
            roller.AppendToFile = true;
            // Rolls by size only: when the file exceeds maxSize it moves to a numbered backup and
            // a fresh file starts, keeping at most four backups.
            roller.RollingStyle = RollingFileAppender.RollingMode.Size;
            roller.MaxSizeRollBackups = 4;
            roller.MaximumFileSize = maxSize;
            // With StaticLogFileName the active file always keeps the configured name; only
            // backups get numbered names.
            roller.StaticLogFileName = true;
            roller.File = fileName;        // log file name
            roller.ActivateOptions();

            hierarchy.Root.AddAppender(roller);
                        
            // Root level All lets every level through to both appenders.
            hierarchy.Root.Level = log4net.Core.Level.All;
            // Marks the repository as configured, because it was set up in code without a
            // configurator.
            hierarchy.Configured = true;

            // The named logger inherits the root's level and appenders set above.
            log = log4net.LogManager.GetLogger(name);
        }

        // configurationFile name point to a configuration file like app.config
        protected Log(string name, string configurationFileName) {
            // Alternate setup from an XML configuration file, reachable only from a derived class
            // since CreateInstance uses the size-based constructor. A missing file raises
            // FileNotFoundException before log4net reads anything, and the file then supplies
            // appenders and levels in place of the code above.
            if(!File.Exists(configurationFileName)) throw new FileNotFoundException("Configuration file not found", configurationFileName);
            log4net.Config.XmlConfigurator.Configure(new FileInfo(configurationFileName));
            log = log4net.LogManager.GetLogger(name);
        }
        #region Debug

        /// <summary>
        /// Each wrapper resolves Instance, which builds it on first use. It then forwards to the
        /// matching ILog overload while holding the shared lock, so callers going through this
        /// class write one at a time.
        /// </summary>
        public static void Debug(object message, Exception exception) {
            lock(Instance.locker) {
                Instance.log.Debug(message, exception);
            }
        }

        public static void Debug(object message) {
            lock(Instance.locker) {
                Instance.log.Debug(message);
            }
        }

        /// <summary>
        /// Format variants pass the format string and arguments unchanged to log4net, which does
        /// the formatting; the provider overload formats with the given culture.
        /// </summary>
        public static void DebugFormat(IFormatProvider provider, string format, params object[] args) {
            lock(Instance.locker) {
                Instance.log.DebugFormat(provider, format, args);
            }
        }

        public static void DebugFormat(string format, object arg0, object arg1, object arg2) {
            lock(Instance.locker) {
                Instance.log.DebugFormat(format, arg0, arg1, arg2);
            }
        }

        public static void DebugFormat(string format, object arg0, object arg1) {
            lock(Instance.locker) {
                Instance.log.DebugFormat(format, arg0, arg1);
            }
        }

        public static void DebugFormat(string format, object arg0) {
            lock(Instance.locker) {
                Instance.log.DebugFormat(format, arg0);
            }
        }

        public static void DebugFormat(string format, params object[] args) {
            lock(Instance.locker) {
                Instance.log.DebugFormat(format, args);
            }
        }
        #endregion Debug

        #region Error
        /// <summary>
        /// Error-level wrappers with the same lock-and-forward shape; PpException logs through the
        /// message and message-plus-exception forms.
        /// </summary>
        public static void Error(object message, Exception exception) {
            lock(Instance.locker) {
                Instance.log.Error(message, exception);
            }
        }

        public static void Error(object message) {
            lock(Instance.locker) {
                Instance.log.Error(message);
            }
        }

        public static void ErrorFormat(IFormatProvider provider, string format, params object[] args) {
            lock(Instance.locker) {
                Instance.log.ErrorFormat(provider, format, args);
            }
        }

        public static void ErrorFormat(string format, object arg0, object arg1, object arg2) {
            lock(Instance.locker) {
                Instance.log.ErrorFormat(format, arg0, arg1, arg2);
            }
        }

        public static void ErrorFormat(string format, object arg0, object arg1) {
            lock(Instance.locker) {
                Instance.log.ErrorFormat(format, arg0, arg1);
            }
        }

        public static void ErrorFormat(string format, object arg0) {
            lock(Instance.locker) {
                Instance.log.ErrorFormat(format, arg0);
            }
        }

        public static void ErrorFormat(string format, params object[] args) {
            lock(Instance.locker) {
                Instance.log.ErrorFormat(format, args);
            }
        }
        #endregion Error

        #region Fatal
        /// <summary>
        /// Fatal-level wrappers, again locking and forwarding to the matching ILog call.
        /// </summary>
        public static void Fatal(object message, Exception exception) {
            lock(Instance.locker) {
                Instance.log.Fatal(message, exception);
            }
        }

        public static void Fatal(object message) {
            lock(Instance.locker) {
                Instance.log.Fatal(message);
            }
        }

        public static void FatalFormat(IFormatProvider provider, string format, params object[] args) {
            lock(Instance.locker) {
                Instance.log.FatalFormat(provider, format, args);
            }
        }

        public static void FatalFormat(string format, object arg0, object arg1, object arg2) {
            lock(Instance.locker) {
                Instance.log.FatalFormat(format, arg0, arg1, arg2);
            }
        }

        public static void FatalFormat(string format, object arg0, object arg1) {
            lock(Instance.locker) {
                Instance.log.FatalFormat(format, arg0, arg1);
            }
        }

        public static void FatalFormat(string format, object arg0) {
            lock(Instance.locker) {
                Instance.log.FatalFormat(format, arg0);
            }
        }

        public static void FatalFormat(string format, params object[] args) {
            lock(Instance.locker) {
                Instance.log.FatalFormat(format, args);
            }
        }
        #endregion Fatal

        #region Info
        /// <summary>
        /// Info-level wrappers, locking and forwarding as above.
        /// </summary>
        public static void Info(object message, Exception exception) {
            lock(Instance.locker) {
                Instance.log.Info(message, exception);
            }
        }

        public static void Info(object message) {
            lock(Instance.locker) {
                Instance.log.Info(message);
            }
        }

        public static void InfoFormat(IFormatProvider provider, string format, params object[] args) {
            lock(Instance.locker) {
                Instance.log.InfoFormat(provider, format, args);
            }
        }

        public static void InfoFormat(string format, object arg0, object arg1, object arg2) {
            lock(Instance.locker) {
                Instance.log.InfoFormat(format, arg0, arg1, arg2);
            }
        }

        public static void InfoFormat(string format, object arg0, object arg1) {
            lock(Instance.locker) {
                Instance.log.InfoFormat(format, arg0, arg1);
            }
        }

        public static void InfoFormat(string format, object arg0) {
            lock(Instance.locker) {
                Instance.log.InfoFormat(format, arg0);
            }
        }

        public static void InfoFormat(string format, params object[] args) {
            lock(Instance.locker) {
                Instance.log.InfoFormat(format, args);
            }
        }
        #endregion Info

        #region Warn
        /// <summary>
        /// Warn-level wrappers, locking and forwarding as above.
        /// </summary>
        public static void Warn(object message, Exception exception) {
            lock(Instance.locker) {
                Instance.log.Warn(message, exception);
            }
        }

        public static void Warn(object message) {
            lock(Instance.locker) {
                Instance.log.Warn(message);
            }
        }

        public static void WarnFormat(IFormatProvider provider, string format, params object[] args) {
            lock(Instance.locker) {
                Instance.log.WarnFormat(provider, format, args);
            }
        }

        public static void WarnFormat(string format, object arg0, object arg1, object arg2) {
            lock(Instance.locker) {
                Instance.log.WarnFormat(format, arg0, arg1, arg2);
            }
        }

        public static void WarnFormat(string format, object arg0, object arg1) {
            lock(Instance.locker) {
                Instance.log.WarnFormat(format, arg0, arg1);
            }
        }

        public static void WarnFormat(string format, object arg0) {
            lock(Instance.locker) {
                Instance.log.WarnFormat(format, arg0);
            }
        }

        public static void WarnFormat(string format, params object[] args) {
            lock(Instance.locker) {
                Instance.log.WarnFormat(format, args);
            }
        }
        #endregion Warn

        #region Is Enabled
        /// <summary>
        /// These checks read the logger's effective level without the lock; under the size-based
        /// constructor the root level is All, so each reports true unless levels are changed
        /// elsewhere.
        /// </summary>
        public static bool IsDebugEnabled {
            get {
                return Instance.log.IsDebugEnabled;
            }
        }

        public static bool IsErrorEnabled {
            get {
                return Instance.log.IsErrorEnabled;
            }
        }

        public static bool IsFatalEnabled {
            get {
                return Instance.log.IsFatalEnabled;
            }
        }

        public static bool IsInfoEnabled {
            get {
                return Instance.log.IsInfoEnabled;
            }
        }

        public static bool IsWarnEnabled {
            get {
                return Instance.log.IsWarnEnabled;
            }
        }
        #endregion Is Enabled
    }
}
