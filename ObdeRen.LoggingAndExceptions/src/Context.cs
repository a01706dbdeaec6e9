/*
 * Builds, logs and converts structured log entries: a Context holds a numeric code, a section, a
 * name, a format pattern with its arguments, a severity, an audience and an optional inner
 * exception. Nested factory classes create ready-made contexts per area, with codes grouped by
 * hundreds. Callers either call Log, which hands the context to Logger.Log and marks it as logged,
 * or a ToXxxException method, which logs it unless told otherwise and wraps it in the matching
 * CommonException subclass. The logged flag, read through the inner-exception chain, keeps an
 * error from being written again as it is wrapped and rethrown.
 */
using System;
using System.ComponentModel;
using System.Diagnostics;
using System.Linq;
using System.Reflection;

namespace ObdeRen.LoggingAndExceptions
{
    public class Context
    {
        /// <summary>
        /// Code, Section and Name become the first three tab-separated columns of FormattedMessage,
        /// ahead of the formatted pattern.
        /// </summary>
        protected internal int Code { get; protected set; }
        protected internal string Name { get; protected set; }
        protected internal string MessagePattern { get; protected set; }

        /// <summary>
        /// When null, MessagePattern is used verbatim, so braces in it are never treated as
        /// placeholders; any array, even an empty one, sends the pattern through string.Format.
        /// </summary>
        [DefaultValue(null)]
        protected internal object[] Params { get; protected set; }

        [DefaultValue(Severity.Debug)]
        protected internal Severity Severity { get; protected set; }

        [DefaultValue(TargetAudience.Dev)]
        protected internal TargetAudience TargetAudience { get; protected set; }

        [DefaultValue(null)]
        protected internal Exception InnerException { get; protected set; }

        protected internal string Section { get; protected set; }
        /// <summary>
        /// Set only by the parameterless Log on this same instance; the Log overloads that take
        /// overrides set it on a copy instead.
        /// </summary>
        protected bool hasBeenLogged;

        /// <summary>
        /// Example: code 300, section "FileSystem", name "FailedToCalculateChecksum", params {
        /// "a.txt" } gives "300\tFileSystem\tFailedToCalculateChecksum\tFailed to calculate file
        /// checksum for file a.txt".
        /// </summary>
        public string FormattedMessage
        {
            get
            {
                var formattedMessage = string.Format("{0}\t{1}\t{2}\t", Code, Section, Name);

                if (Params == null) formattedMessage += MessagePattern;
                else formattedMessage += string.Format(MessagePattern, Params);

                return formattedMessage;
            }
        }

        /// <summary>
        /// True if this context was logged or if its inner exception is a CommonException whose
        /// context reports true; that check repeats down the chain and stops at the first inner
        /// exception that is not a CommonException.
        /// </summary>
        public bool HasBeenLogged
        {
            get
            {
                return
                    hasBeenLogged
                    ||
                    (
                        InnerException != null
                        &&
                        InnerException is CommonException
                        &&
                        ((CommonException) InnerException).Context.HasBeenLogged
                    );
            }
        }

        /// <summary>
        /// Values are stored as given with no checks; a null pattern or section is only noticed
        /// later when the message is formatted.
        /// </summary>
        public Context(
            int code,
            string section,
            string name,
            string messagePattern,
            object[] parameters = null,
            Severity defaultSeverity = Severity.Debug,
            TargetAudience defaultTargetAudience = TargetAudience.Dev,
            Exception innerException = null
            )
        {
            Code = code;
            Section = section;
            Name = name;
            MessagePattern = messagePattern;
            Params = parameters;
            Severity = defaultSeverity;
            TargetAudience = defaultTargetAudience;
            InnerException = innerException;
        }

        /// <summary>
        /// Keeps the current audience and replaces only the severity, through the two-argument
        /// overload.
        /// </summary>
        public Context Log(Severity severityOverride)
        {
            return Log(severityOverride, TargetAudience);
        }

        /// <summary>
        /// Keeps the current severity and replaces only the audience.
        /// </summary>
        public Context Log(TargetAudience targetAudienceOverride)
        {
            return Log(Severity, targetAudienceOverride);

        }

        /// <summary>
        /// Logs a copy carrying the overrides and returns that copy, so this instance's own flag
        /// stays false and a later ToException with no override will still log this context.
        /// </summary>
        public Context Log(Severity severityOverride, TargetAudience targetAudienceOverride)
        {
            var newContext = new Context(Code, Section, Name, MessagePattern, Params, severityOverride, targetAudienceOverride, InnerException);
            return newContext.Log();
        }

        /// <summary>
        /// Logger.Log returns quietly when logging is disabled and catches its own failures, so the
        /// flag is set even when nothing was written.
        /// </summary>
        public Context Log()
        {
            Logger.Log(this);
            hasBeenLogged = true;
            return this;
        }

        /// <summary>
        /// Uses the implicit string conversion below, so the result is the bare message without the
        /// code, section and name columns.
        /// </summary>
        public override string ToString()
        {
            return this;
        }

        // logOverride forces or prevents the original logging.  Not setting it means it depends on whether it has already been logged.
        public CommonException ToException( bool? logOverride = null )
        {
            // True logs even when the context was already logged, giving a duplicate entry; null
            // logs only when neither this context nor any CommonException in its inner chain has
            // been logged.
            if( logOverride == true || ( logOverride == null && !HasBeenLogged ) )
            {
                Log();
            }
            return new CommonException(this, InnerException);
        }

        /// <summary>
        /// Prints the full FormattedMessage, including the code, section and name columns, and
        /// returns this for chaining.
        /// </summary>
        public Context WriteToConsole()
        {
            Console.WriteLine(FormattedMessage);
            return this;
        }

        /// <summary>
        /// Example: pattern "Starting {0} worker thread" with params { "Mailer" } gives "Starting
        /// Mailer worker thread"; a null context throws on the first member access.
        /// </summary>
        public static implicit operator string(Context context)
        {
            if (context.Params == null) return context.MessagePattern;
            return string.Format(context.MessagePattern, context.Params);

        }


        /// <summary>
        /// Any failure is swallowed; the Logger instance is replaced only after its constructor
        /// succeeds, so on failure the previous instance stays in place.
        /// </summary>
        public static void SetLogFile(string logFilePath)
        {
            try
            {
                Logger.SetLogFile(logFilePath);
            }
            catch
            {
                // ignored
            }
        }

        /// <summary>
        /// Logs at Debug with code 0 and an empty section; the message is the object name and the
        /// quoted dump separated by a tab. A null object still dumps, as "&lt;null&gt;", because
        /// DebugDump is an extension method.
        /// </summary>
        public static void ObjectDump(object @object, string objectName = null, string logEntryTitle = null, int depth = 1)
        {

            var context = new Context(0, "", logEntryTitle ?? "ObjectDump", "{0}\t{1}", new object[] { @objectName ?? "", @object.DebugDump(depth) }, Severity.Debug);
            context.Log();
        }

        /// <summary>
        /// Logs the message, the immediate caller as Class.Method(parameter names), and up to five
        /// frames from the caller outward as "Type.Method" joined by "/", for example
        /// "Worker.Run/Program.Main".
        /// </summary>
        public static void Trace(string message = "", Severity severity = Severity.Debug, Exception exception = null)
        {
            var layer0Frame = "";
            var stackTrace = "";

            try
            {
                var currentTrace = new StackTrace();
                layer0Frame = GetFrameString(currentTrace.GetFrame(1)); // 1 skips the frame of this method itself
                stackTrace =
                    currentTrace.GetFrames()
                        .Where( (fr, index) => index > 0 && index < 6 )
                        .Select(fr =>
                        {
                            try
                            {
                                var tr = fr.GetMethod();
                                var s = tr.DeclaringType;
                                // Climbs to the outermost declaring type so that a method in a
                                // nested class is reported under the class that contains it.
                                while (s != null && s.DeclaringType != null)
                                {
                                    s = s.DeclaringType;
                                }
                                return s != null ? s.Name + "." + fr.GetMethod().Name : "";
                            }
                            catch (Exception exp2)
                            {
                                // Logger.W goes through GenericContext rather than Trace, so a
                                // failing frame cannot make this method call itself again.
                                Logger.W("Failed to read stack frame for trace: " + exp2.Message);
                                return "[frame load error in debugger trace]";
                            }
                        })
                        .Aggregate((accu, item) => accu + "/" + item);
            }
            catch (Exception exp)
            {
                // For example, Aggregate throws on an empty sequence; the entry is still written,
                // with the error text in the frame column and its severity raised to Error.
                layer0Frame = "Context.Trace Error:" + exp.Message;
                severity = Severity.Error;
            }

            var context = new Context(0, "", "Trace", "{0}\t{1}\t{2}",
                                      new object[] { message, layer0Frame, stackTrace }, severity, TargetAudience.Dev,
                                      exception);
            context.Log();
        }


        /// <summary>
        /// Example: a method Run(int id, string name) on class Worker gives "Worker.Run(id name)";
        /// a method with no declaring type gives ".Run()".
        /// </summary>
        private static string GetFrameString(StackFrame stackFrame)
        {
            try
            {
                var method = stackFrame.GetMethod();
                var className = method.DeclaringType != null ? method.DeclaringType.Name : "";
                var parameters = method.GetParameters();
                string parameterString = parameters.Count() > 0 ? "" + parameters.Select(para => para.Name).Aggregate((accu, pName) => accu + " " + pName) : "";
                return className + "." + method.Name + "(" + parameterString + ")";
            }
            catch (Exception exp2)
            {
                Logger.W("Failed to read stack frame for trace: " + exp2.Message);
                return "[frame error in debugger trace]";
            }
        }

        /// <summary>
        /// The message is passed as an argument to "{0}" rather than as the pattern, so braces
        /// inside it are printed as they are and never read as placeholders.
        /// </summary>
        public static Context GenericContext(string message, Exception innerException = null)
        {
            return new Context(0, "", "GenericContext", "{0}", new object[] { message }, Severity.Debug, TargetAudience.Dev, innerException);
        }

        /// <summary>
        /// Same log decision as ToException, then wraps the context in the matching subclass; the
        /// trailing comparison with true does not change the result. The methods down to
        /// ToChronJobException follow this form.
        /// </summary>
        public WorkerThreadException ToWorkerThreadException(bool? logOverride = null)
        {
            if ((logOverride == true || (logOverride == null && !HasBeenLogged)) == true)
            {
                Log();
            }
            return new WorkerThreadException(this, InnerException);
        }

        public CustomIOException ToCustomIOException(bool? logOverride = null)
        {
            if ((logOverride == true || (logOverride == null && !HasBeenLogged)) == true)
            {
                Log();
            };
            return new CustomIOException(this, InnerException);
        }

        public FileSystemException ToFileSystemException(bool? logOverride = null)
        {
            if ((logOverride == true || (logOverride == null && !HasBeenLogged)) == true)
            {
                Log();
            }
            return new FileSystemException(this, InnerException);
        }

        public DataAccessException ToDataAccessException(bool? logOverride = null)
        {
            if ((logOverride == true || (logOverride == null && !HasBeenLogged)) == true)
            {
                Log();
            }
            return new DataAccessException(this, InnerException);
        }

        public EmailSenderException ToEmailSenderException(bool? logOverride = null)
        {
            if ((logOverride == true || (logOverride == null && !HasBeenLogged)) == true)
            {
                Log();
            }
            return new EmailSenderException(this, InnerException);
        }

        public ChronJobException ToChronJobException(bool? logOverride = null)
        {
            if ((logOverride == true || (logOverride == null && !HasBeenLogged)) == true)
            {
                Log();
            }
            return new ChronJobException(this, InnerException);
        }

        /// <summary>
        /// Codes 100 to 106 in section "WorkerThread"; each factory returns an unlogged context, so
        /// the caller chooses between Log and a ToXxxException method.
        /// </summary>
        public class ForWorkerThread
        {
            public static Context CreatingWorkerThreadFor(string workerName, Exception innerException = null)
            {
                return new Context(100, "WorkerThread", "CreatingWorkerThreadFor", "Creating worker thread for {0}",
                                   new object[] {workerName}, Severity.Info, TargetAudience.Dev, innerException);
            }
            public static Context StartingWorker(string workerName, Exception innerException = null)
            {
                return new Context(101, "WorkerThread", "StartingWorker", "Starting {0} worker thread",
                                   new object[] {workerName}, Severity.Info, TargetAudience.Dev, innerException);
            }

            public static Context StoppingWorker(string workerName, Exception innerException = null)
            {
                return new Context(102, "WorkerThread", "StoppingWorker", "Stopping {0} worker thread",
                                   new object[] {workerName}, Severity.Info, TargetAudience.Dev, innerException);
            }

            public static Context AttemptingToStopWorker(string workerName, Exception innerException = null)
            {
                return new Context(103, "WorkerThread", "AttemptingToStopWorker",
                                   "Attempting to stop {0} worker thread", new object[] {workerName}, Severity.Info,
                                   TargetAudience.Dev, innerException);
            }

            public static Context StartingWorkerInNewThread(string workerName, Exception innerException = null)
            {
                return new Context(104, "WorkerThread", "StartingWorkerInNewThread",
                                   "Starting {0} worker in new thread", new object[] {workerName}, Severity.Info,
                                   TargetAudience.Dev, innerException);
            }

            public static Context AbortingWorker(string workerName, Exception innerException = null)
            {
                return new Context(105, "WorkerThread", "AbortingWorker", "worker {0} won't stop; aborting worker",
                                   new object[] {workerName}, Severity.Info, TargetAudience.Dev, innerException);
            }

            /// <summary>
            /// The thread state fills {1} through its ToString, and the entry is written at Fatal.
            /// </summary>
            public static Context AbortingWorkerFailed(string workerName, System.Threading.ThreadState threadState, Exception innerException = null)
            {
                return new Context(106, "WorkerThread", "AbortingWorkerFailed",
                                   "Aborting {0} worker failed; the thread is now {1} and can hang around indefinitely, possibly affecting the application behaviour",
                                   new object[] {workerName, threadState}, Severity.Fatal, TargetAudience.Dev,
                                   innerException);
            }
        }

        /// <summary>
        /// Code 200 in section "CustomIO"; the argument fills the text after "IOException:".
        /// </summary>
        public class ForCustomIO
        {
            public static Context IOException(string whileTryingTo, Exception innerException = null)
            {
                return new Context(200, "CustomIO", "IOException", "IOException: {0}", new object[] {whileTryingTo},
                                   Severity.Error, TargetAudience.Dev, innerException);
            }
        }

#region FileSystem
        /// <summary>
        /// Codes 300 and 301 in section "FileSystem".
        /// </summary>
        public class ForFileSystem
        {
            public static Context FailedToCalculateChecksum(string filePath, Exception innerException = null)
            {
                return new Context(300, "FileSystem", "FailedToCalculateChecksum", "Failed to calculate file checksum for file {0}", new object[] {filePath}, Severity.Error, TargetAudience.Dev, innerException);
            }
            public static Context CannotChangePathOfOpenFile(string originalPath, string newPath, Exception innerException = null)
            {
                return new Context(301, "FileSystem", "CannotChangePathOfOpenFile", "Cannot change file path from {0} to {1} while the file is open", new object[] { originalPath, newPath }, Severity.Debug, TargetAudience.Dev, innerException);
            }
        }
#endregion

#region DataAccess
        /// <summary>
        /// Codes 400 to 403 in section "DataAccess"; the factories without arguments pass an empty
        /// array, which string.Format leaves unchanged because their patterns have no placeholders.
        /// </summary>
        public class ForDataAccess
        {

            public static Context ConnectorNotSupported(string connectorName, Exception innerException = null)
            {
                return new Context(400, "DataAccess", "ConnectorNotSupported", "{0} data connector is not supported", new object[] { connectorName }, Severity.Fatal, TargetAudience.Dev, innerException);
            }

            public static Context UnableToCast(string sourceType, string destinationType, Exception innerException = null)
            {
                return new Context(401, "DataAccess", "UnableToCast", "Unable to cast {0} to {1}", new object[] { sourceType, destinationType }, Severity.Error, TargetAudience.Dev, innerException);
            }

            public static Context UnableToExecuteSql(Exception innerException = null)
            {
                return new Context(402, "DataAccess", "UnableToExecuteSql", "Unable to execute sql", new object[] { }, Severity.Error, TargetAudience.Dev, innerException);
            }

            public static Context StoredProcedureReturnedNoRowsInsteadOfOne(Exception innerException = null)
            {
                return new Context(403, "DataAccess", "StoredProcedureReturnedNoRowsInsteadOfOne", "Stored procedure returned no rows. One row expected", new object[] { }, Severity.Error, TargetAudience.Dev, innerException);
            }
        }
#endregion

#region EmailSender
        /// <summary>
        /// Code 500 in section "EmailSender".
        /// </summary>
        public class ForEmailSender
        {

            public static Context CannotModifyMessageBecauseItWasAlreadySent(Exception innerException = null)
            {
                return new Context(500, "EmailSender", "CannotModifyMessageBecauseItWasAlreadySent", "You cannot modify this message because it was already sent", new object[] { }, Severity.Error, TargetAudience.Dev, innerException);
            }

        }
#endregion

#region ChronJob
        /// <summary>
        /// Codes 600 to 603 in section "ChronJob".
        /// </summary>
        public class ForChronJob
        {


            public static Context StartingToListenForNewJobs(string workerName, Exception innerException = null)
            {
                return new Context(600, "ChronJob", "StartingToListenForNewJobs", "Chron job {0} is starting to listen for new jobs", new object[] { workerName }, Severity.Info, TargetAudience.Dev, innerException);
            }

            public static Context NewJobsFound(string workerName, int count, Exception innerException = null)
            {
                // Example: "Mailer" with count 3 gives "Chron job Mailer found 3 new job(s)".
                return new Context(601, "ChronJob", "NewJobsFound", "Chron job {0} found {1} new job(s)", new object[] { workerName, count }, Severity.Info, TargetAudience.Dev, innerException);
            }

            public static Context FailedToRunJob(Exception innerException = null)
            {
                return new Context(602, "ChronJob", "FailedToRunJob", "Failed to run job", new object[] { }, Severity.Error, TargetAudience.Dev, innerException);
            }

            public static Context FailedToGetJobs(string workerName, Exception innerException = null)
            {
                return new Context(603, "ChronJob", "FailedToGetJobs", "Chron job {0} failed to get job list", new object[] { workerName }, Severity.Error, TargetAudience.Dev, innerException);
            }
        }
#endregion

    }


}
