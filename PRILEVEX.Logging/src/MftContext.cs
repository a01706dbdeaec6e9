/*
 * Builds the log and message contexts the program uses through static factory methods. Each
 * factory fixes a numeric code, a section label, a name, a message pattern, the values that fill
 * the pattern's placeholders and a default severity, then hands them all to the Context base
 * constructor. Nested classes group the factories by section, and the codes run in blocks: 10000s
 * at top level, 10100s e-mail sender, 10200s data layer, 10300s upload manager and so on, through
 * 11000–11187 for the web UI, 15000–16535 for the agent and 17000–17189 for enum texts. Instance
 * methods turn a built context into one of several exception types, first logging it depending on
 * an optional override and on whether it has been logged already. ForEnum maps an enum value's
 * text to a display context, trying a type-prefixed key before the bare one.
 */
namespace PRILEVEX.Logging
{
    using ObdeRen.LoggingAndExceptions;
    using PRILEVEX.Localization;
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using System.Reflection;

    /// <summary>
    /// Every factory in this class ends in the public constructor further down, so a context's
    /// code, section, name, pattern, arguments and severity are fixed when it is created. The
    /// nested For* classes declare no fields; they only group static factories, which are reached
    /// as MftContext.ForWebUi.Login(), MftContext.ForAgent.OpeningWcf() and so on.
    /// </summary>
    public class MftContext : Context
    {
        /// <summary>
        /// Top-level catch-all under code 10000 with an empty section string. The pattern is just
        /// "{0}", so the whole message is the caller's text: "disk full" yields "disk full".
        /// Severity is Hint, the same value the constructor uses when none is given.
        /// </summary>
        public static MftContext GenericContext(string message, Exception innerException = null)
        {
            return new MftContext(10000, "", "GenericContext", "{0}", new object[] { message }, Severity.Hint, innerException: innerException);
        }

        /// <summary>
        /// Code 10001 at Critical severity. The pattern has no placeholders, so an empty parameters
        /// array is all it needs. The exception that revealed the missing setting can only travel
        /// as innerException, because the text carries no detail.
        /// </summary>
        public static MftContext MissingConnectionString(Exception innerException = null)
        {
            return new MftContext(10001, "", "MissingConnectionString", "Connection string is missing", new object[] { }, Severity.Critical, innerException: innerException);
        }

        /// <summary>
        /// Code 10002 follows the same shape as 10001 for a missing driver: Critical severity,
        /// empty section and fixed text with nothing to fill in.
        /// </summary>
        public static MftContext MissingDriver(Exception innerException = null)
        {
            return new MftContext(10002, "", "MissingDriver", "Connection driver is missing", new object[] { }, Severity.Critical, innerException: innerException);
        }
        /// <summary>
        /// Code 10003 at Error severity. errorLocation fills {0}, so "ImportJob.Run" gives
        /// "Unexpected error in ImportJob.Run". ForWebUi.UnexpectedErrorIn uses the same pattern
        /// under 11157, so only the code and the section tell the two apart.
        /// </summary>
        public static MftContext UnexpectedErrorIn(string errorLocation, Exception innerException = null)
        {
            return new MftContext(10003, "", "UnexpectedErrorIn", "Unexpected error in {0}", new object[] { errorLocation }, Severity.Error, innerException: innerException);
        }

        /// <summary>
        /// Every To*Exception method takes the same two steps: it may log this context, then it
        /// returns a new exception that carries this context and its InnerException. Nothing is
        /// thrown here; returning the exception leaves the throw to the caller, which can also keep
        /// it or inspect it first.
        /// </summary>
        public MftEmailSenderException ToMftEmailSenderException(bool? logOverride = null)
        {
            // How logging is decided: logOverride true always logs, even when the context has been
            // logged before; false never logs; null, the default, logs only while HasBeenLogged is
            // false. With no override, a context whose HasBeenLogged is already true is therefore
            // not logged a second time.
            if ((logOverride.HasValue && logOverride.Value) || (!logOverride.HasValue && !HasBeenLogged))
            {
                Log();
            }
            // The context itself becomes the exception's payload. InnerException is passed on as
            // well, so the original cause stays reachable from the new exception instead of being
            // lost in the wrapping.
            return new MftEmailSenderException(this, InnerException);
        }

        /// <summary>
        /// Same log-then-wrap steps as ToMftEmailSenderException, returning a DataLayerException.
        /// Pass false to skip logging when the caller writes its own entry, or true to force an
        /// entry even if HasBeenLogged is already set.
        /// </summary>
        public DataLayerException ToDataLayerException(bool? logOverride = null)
        {
            if ((logOverride.HasValue && logOverride.Value) || (!logOverride.HasValue && !HasBeenLogged))
            {
                Log();
            }
            return new DataLayerException(this, InnerException);
        }
        /// <summary>
        /// Upload manager version of the conversion. With logOverride left null, a context whose
        /// HasBeenLogged is false is logged here and one whose flag is true is not. The returned
        /// exception gets this context and the same InnerException.
        /// </summary>
        public UploadManagerException ToUploadManagerException(bool? logOverride = null)
        {
            if ((logOverride.HasValue && logOverride.Value) || (!logOverride.HasValue && !HasBeenLogged))
            {
                Log();
            }
            return new UploadManagerException(this, InnerException);
        }

        /// <summary>
        /// File server version. The three-way choice on logOverride (true logs, false skips, null
        /// checks HasBeenLogged) is the same as in the other conversions; only the returned
        /// exception type differs.
        /// </summary>
        public FileServerException ToFileServerException(bool? logOverride = null)
        {
            if ((logOverride.HasValue && logOverride.Value) || (!logOverride.HasValue && !HasBeenLogged))
            {
                Log();
            }
            return new FileServerException(this, InnerException);
        }

        /// <summary>
        /// Data-layer-rule version, a separate exception type from ToDataLayerException even though
        /// both are built from the same two values, this context and InnerException.
        /// </summary>
        public DataLayerRuleException ToDataLayerRuleException(bool? logOverride = null)
        {
            if ((logOverride.HasValue && logOverride.Value) || (!logOverride.HasValue && !HasBeenLogged))
            {
                Log();
            }
            return new DataLayerRuleException(this, InnerException);
        }

        /// <summary>
        /// Installer version. ToInstallerException(true) logs even when HasBeenLogged is true,
        /// ToInstallerException(false) returns the exception without logging, and the parameterless
        /// call logs only a context not yet marked as logged.
        /// </summary>
        public InstallerException ToInstallerException(bool? logOverride = null)
        {
            if ((logOverride.HasValue && logOverride.Value) || (!logOverride.HasValue && !HasBeenLogged))
            {
                Log();
            }
            return new InstallerException(this, InnerException);
        }

        /// <summary>
        /// WCF version of the log-then-wrap conversion. The context, not a copy of its message, is
        /// handed to WcfException along with InnerException.
        /// </summary>
        public WcfException ToWcfException(bool? logOverride = null)
        {
            if ((logOverride.HasValue && logOverride.Value) || (!logOverride.HasValue && !HasBeenLogged))
            {
                Log();
            }
            return new WcfException(this, InnerException);
        }

        /// <summary>
        /// Conditions version. The logging check runs before construction, so the log entry exists
        /// even if the caller never throws the returned exception.
        /// </summary>
        public ConditionsException ToConditionsException(bool? logOverride = null)
        {
            if ((logOverride.HasValue && logOverride.Value) || (!logOverride.HasValue && !HasBeenLogged))
            {
                Log();
            }
            return new ConditionsException(this, InnerException);
        }

        /// <summary>
        /// Web UI version. The same context can be converted more than once; with no override, the
        /// second call skips logging if the first left HasBeenLogged true.
        /// </summary>
        public WebUiException ToWebUiException(bool? logOverride = null)
        {
            if ((logOverride.HasValue && logOverride.Value) || (!logOverride.HasValue && !HasBeenLogged))
            {
                Log();
            }
            return new WebUiException(this, InnerException);
        }

        /// <summary>
        /// Agent version. The nullable bool gives three behaviours: forced logging, suppressed
        /// logging, or logging decided by HasBeenLogged.
        /// </summary>
        public AgentException ToAgentException(bool? logOverride = null)
        {
            if ((logOverride.HasValue && logOverride.Value) || (!logOverride.HasValue && !HasBeenLogged))
            {
                Log();
            }

            return new AgentException(this, InnerException);
        }

        /// <summary>
        /// Enum version, the last of the conversions. Like the others, it passes InnerException on
        /// unchanged, so a null inner exception stays null in the result.
        /// </summary>
        public EnumException ToEnumException(bool? logOverride = null)
        {
            if ((logOverride.HasValue && logOverride.Value) || (!logOverride.HasValue && !HasBeenLogged))
            {
                Log();
            }
            return new EnumException(this, InnerException);
        }


        /// <summary>
        /// Every factory routes through this constructor, and it forwards each argument to the base
        /// constructor unchanged. parameters defaults to null, severity to Hint and audience to
        /// Everyone, but every factory in this class passes an explicit array, often empty. Only
        /// the unmatched branch of ForEnum.Enum(string) chooses an audience other than Everyone.
        /// </summary>
        public MftContext(int code, string section, string name, string messagePattern, object[] parameters = null, Severity defaultSeverity = Severity.Hint, TargetAudience defaultTargetAudience = TargetAudience.Everyone, Exception innerException = null)
            : base(code, section, name, messagePattern, parameters, defaultSeverity, defaultTargetAudience, innerException) { }

        /// <summary>
        /// E-mail sender contexts, codes 10100–10102, all in section "MftEmailSender".
        /// </summary>
        public class ForMftEmailSender
        {
            /// <summary>
            /// Info-level marker under code 10100. It carries no details about the message;
            /// SendingEmailMessageDetailed (10102) is the variant that names subject, sender and
            /// recipient.
            /// </summary>
            public static MftContext SendingEmailMessage(Exception innerException = null)
            {
                return new MftContext(10100, "MftEmailSender", "SendingEmailMessage", "Sending email message", new object[] { }, Severity.Info, innerException: innerException);
            }

            /// <summary>
            /// Error counterpart of 10100, under code 10101. The text has no placeholder, so the
            /// cause of the failed send can only be attached as innerException.
            /// </summary>
            public static MftContext ErrorSendingEmailMessage(Exception innerException = null)
            {
                return new MftContext(10101, "MftEmailSender", "ErrorSendingEmailMessage", "Error sending email message", new object[] { }, Severity.Error, innerException: innerException);
            }

            /// <summary>
            /// The arguments fill the pattern in the order subject, from, to: ("Report", "sender",
            /// "recipient") gives "Sending email message 'Report' from sender to recipient". Only
            /// the subject is wrapped in quotes, so an empty subject still shows as ''.
            /// </summary>
            public static MftContext SendingEmailMessageDetailed(string subject, string from, string to, Exception innerException = null)
            {
                return new MftContext(10102, "MftEmailSender", "SendingEmailMessageDetailed", "Sending email message '{0}' from {1} to {2}", new object[] { subject, from, to }, Severity.Info, innerException: innerException);
            }
        }

        /// <summary>
        /// Data layer contexts, codes 10200–10216, in section "DataLayer". Severities differ from
        /// entry to entry: Hint for some failures, Info for state changes and taken usernames,
        /// Error and Critical for others.
        /// </summary>
        public class ForDataLayer
        {
            #region Generic
            /// <summary>
            /// Copy of the top-level GenericContext scoped to this section: the same "{0}" pattern
            /// and Hint severity, but code 10200 and section "DataLayer", so the section field sets
            /// it apart from 10000.
            /// </summary>
            public static MftContext GenericContext(string message, Exception innerException = null)
            {
                return new MftContext(10200, "DataLayer", "GenericContext", "{0}", new object[] { message }, Severity.Hint, innerException: innerException);
            }
            #endregion

            /// <summary>
            /// Code 10201; the procedure name fills {0}, so "SaveUser" gives "Exception executing
            /// stored procedure SaveUser". Severity is Hint although the text reports a failure, so
            /// the severity alone will not mark this entry as an error.
            /// </summary>
            public static MftContext FailedToExecuteStoredProcedure(string storedProcedureName, Exception innerException = null)
            {
                return new MftContext(10201, "DataLayer", "FailedToExecuteStoredProcedure", "Exception executing stored procedure {0}", new object[] { storedProcedureName }, Severity.Hint, innerException: innerException);
            }

            /// <summary>
            /// Both arguments fill the pattern: ("SaveUser", 0) gives "Stored procedure SaveUser
            /// affected 0 rows instead of 1". The expected count of 1 is fixed in the text, so this
            /// entry only reads correctly for calls that must touch exactly one row.
            /// </summary>
            public static MftContext WrongNumberOfRowsAffectedByStoredProcedure(string storedProcedureName, int affectedRowsCount, Exception innerException = null)
            {
                return new MftContext(10202, "DataLayer", "WrongNumberOfRowsAffectedByStoredProcedure", "Stored procedure {0} affected {1} rows instead of 1", new object[] { storedProcedureName, affectedRowsCount }, Severity.Hint, innerException: innerException);
            }

            /// <summary>
            /// Error severity, code 10203. schemaName fills {0}, naming the result set whose column
            /// names did not match what the reader expected.
            /// </summary>
            public static MftContext UnexpectedColumnNameFromStoredProcedure(string schemaName, Exception innerException = null)
            {
                return new MftContext(10203, "DataLayer", "UnexpectedColumnNameFromStoredProcedure", "Unexpected column name from stored procedure execute reader for {0}", new object[] { schemaName }, Severity.Error, innerException: innerException);
            }

            /// <summary>
            /// Critical severity, code 10204, with no placeholders. The cause of the failed
            /// initialisation can travel only in innerException.
            /// </summary>
            public static MftContext FailedToInitializeDataLayerProvider(Exception innerException = null)
            {
                return new MftContext(10204, "DataLayer", "FailedToInitializeDataLayerProvider", "Failed to initialize data layer provider", new object[] { }, Severity.Critical, innerException: innerException);
            }

            /// <summary>
            /// agentType then storageCount: ("Mail", 3) produces text naming Mail as the agent type
            /// and ending "not 3". The count is boxed into the object array as an int, so it is
            /// formatted as a plain number.
            /// </summary>
            public static MftContext AgentDoesntHaveExactlyOneStorage(string agentType, int storageCount, Exception innerException = null)
            {
                return new MftContext(10205, "DataLayer", "AgentDoesntHaveExactlyOneStorage", "{0} agent was expected to have have 1 storage defined, not {1}", new object[] { agentType, storageCount }, Severity.Hint, innerException: innerException);
            }

            /// <summary>
            /// Hint severity, code 10206. typeName fills {0}: "Color" gives "Type Color must be an
            /// enum". The caller passes the name, not the Type itself, so any formatting of the
            /// name is up to the caller.
            /// </summary>
            public static MftContext TypeMustBeAnEnum(string typeName, Exception innerException = null)
            {
                return new MftContext(10206, "DataLayer", "TypeMustBeAnEnum", "Type {0} must be an enum", new object[] { typeName }, Severity.Hint, innerException: innerException);
            }

            /// <summary>
            /// Both counts are taken as strings rather than ints, so the caller formats them:
            /// ("Users", "5", "4") gives "...for Users. Expected 5, but got only 4". Swapping the
            /// second and third arguments swaps the numbers in the sentence.
            /// </summary>
            public static MftContext UnexpectedColumnCountFromStoredProcedure(string schemaName, string goodCount, string wrongCount, Exception innerException = null)
            {
                return new MftContext(10207, "DataLayer", "UnexpectedColumnCountFromStoredProcedure", "Unexpected column count from stored procedure execute reader for {0}. Expected {1}, but got only {2}", new object[] { schemaName, goodCount, wrongCount }, Severity.Error, innerException: innerException);
            }

            /// <summary>
            /// Error severity, code 10208, with fixed text and no arguments. The factory takes no
            /// detail about which call was made, so any such detail has to be in innerException.
            /// </summary>
            public static MftContext UnauthorizedCallException(Exception innerException = null)
            {
                return new MftContext(10208, "DataLayer", "UnauthorizedCallException", "This should not be called (by design)", new object[] { }, Severity.Error, innerException: innerException);
            }

            /// <summary>
            /// Error severity, code 10209, with no placeholders. The text names no user, so the
            /// affected account has to be identified some other way, for example through
            /// innerException.
            /// </summary>
            public static MftContext UserIsNotInvitation(Exception innerException = null)
            {
                return new MftContext(10209, "DataLayer", "UserIsNotInvitation", "User is not invitation", new object[] { }, Severity.Error, innerException: innerException);
            }

            /// <summary>
            /// Info rather than Error for a username that is already taken on create (10210). The
            /// update-side entry is CannotUpdateTakenUser at 10213, with the same severity.
            /// </summary>
            public static MftContext CannotCreateTakenUser(Exception innerException = null)
            {
                return new MftContext(10210, "DataLayer", "CannotCreateTakenUser", "Cannot create user because username is taken", new object[] { }, Severity.Info, innerException: innerException);
            }

            /// <summary>
            /// templateType fills {0}: "Invitation" gives "Missing template for Invitation".
            /// MissingTemplateId reports by id instead of by type.
            /// </summary>
            public static MftContext MissingTemplate(string templateType, Exception innerException = null)
            {
                return new MftContext(10211, "DataLayer", "MissingTemplate", "Missing template for {0}", new object[] { templateType }, Severity.Error, innerException: innerException);
            }

            /// <summary>
            /// The id is taken as a string, so a numeric id must be converted first: 42 passed as
            /// "42" gives "Template with id=42 does not exist". ForWebUi.TemplateDoesNotExist uses
            /// the same pattern under 11158.
            /// </summary>
            public static MftContext MissingTemplateId(string templateId, Exception innerException = null)
            {
                return new MftContext(10212, "DataLayer", "MissingTemplateId", "Template with id={0} does not exist", new object[] { templateId }, Severity.Error, innerException: innerException);
            }

            /// <summary>
            /// Update-side counterpart of CannotCreateTakenUser, with Info severity and code 10213.
            /// </summary>
            public static MftContext CannotUpdateTakenUser(Exception innerException = null)
            {
                return new MftContext(10213, "DataLayer", "CannotUpdateTakenUser", "Cannot update user because username is taken", new object[] { }, Severity.Info, innerException: innerException);
            }

            /// <summary>
            /// Error severity, code 10214. The pattern has no placeholder, so the connection string
            /// itself never becomes part of the message text; only innerException can carry detail.
            /// </summary>
            public static MftContext ConnectionStringDecryptionFailed(Exception innerException = null)
            {
                return new MftContext(10214, "DataLayer", "ConnectionStringDecryptionFailed", "Unable to decrypt connectionString", new object[] { }, Severity.Error, innerException: innerException);
            }

            /// <summary>
            /// Info severity, code 10215. fileName comes first and processingState second:
            /// ("a.zip", "Scanning") gives "File a.zip changed status to Scanning".
            /// </summary>
            public static MftContext NewFileProcessingState(string fileName, string processingState, Exception innerException = null)
            {
                return new MftContext(10215, "DataLayer", "NewFileProcessingState", "File {0} changed status to {1}", new object[] { fileName, processingState }, Severity.Info, innerException: innerException);
            }

            /// <summary>
            /// Error severity, code 10216. typeName fills {0} with the condition type that could
            /// not be resolved, e.g. "Size" gives "Failed to get condition type Size".
            /// </summary>
            public static MftContext FailedToGetConditionType(string typeName, Exception innerException = null)
            {
                return new MftContext(10216, "DataLayer", "FailedToGetConditionType", "Failed to get condition type {0}", new object[] { typeName }, Severity.Error, innerException: innerException);
            }
        }

        /// <summary>
        /// Upload manager contexts, in section "UploadManager", with codes from 10300. The Generic
        /// region encloses every factory in this class, not only GenericContext.
        /// </summary>
        public class ForUploadManager
        {
            #region Generic
            /// <summary>
            /// Info startup marker, code 10300, with no arguments. The matching shutdown entry by
            /// name is ClosedUploadManager at 10302.
            /// </summary>
            public static MftContext PrepairingToStartUploadManager(Exception innerException = null)
            {
                return new MftContext(10300, "UploadManager", "PrepairingToStartUploadManager", "Prepairing to start UploadManager Application", new object[] { }, Severity.Info, innerException: innerException);
            }

            /// <summary>
            /// ipAddress fills {0} and is inserted exactly as given; nothing here checks that it is
            /// an address. Info severity, code 10301.
            /// </summary>
            public static MftContext UsingIpForEndPoint(string ipAddress, Exception innerException = null)
            {
                return new MftContext(10301, "UploadManager", "UsingIpForEndPoint", "Using {0} for WebService endpoint", new object[] { ipAddress }, Severity.Info, innerException: innerException);
            }

            /// <summary>
            /// Info severity, code 10302, with no placeholders and no exit reason. A forced exit
            /// after a fatal error uses UnableToRecoverFromFatalErrorAndClosing instead, at
            /// Critical severity.
            /// </summary>
            public static MftContext ClosedUploadManager(Exception innerException = null)
            {
                return new MftContext(10302, "UploadManager", "ClosedUploadManager", "Closed UploadManager Application", new object[] { }, Severity.Info, innerException: innerException);
            }

            /// <summary>
            /// Error severity, code 10303; workerName fills {0}. The text announces a restart
            /// attempt, so the entry records the worker's death before the outcome of the restart
            /// is known.
            /// </summary>
            public static MftContext WorkerThreadDiedAttemptingWorkerRestart(string workerName, Exception innerException = null)
            {
                return new MftContext(10303, "UploadManager", "WorkerThreadDiedAttemptingWorkerRestart", "Worker thread {0} died. Attempting to restart the worker in a new thread", new object[] { workerName }, Severity.Error, innerException: innerException);
            }

            /// <summary>
            /// Info severity, code 10304, with no arguments. It announces that stopping has begun;
            /// WorkerStopped (10307) reports each worker separately by name.
            /// </summary>
            public static MftContext StoppingAllWorkerThreads(Exception innerException = null)
            {
                return new MftContext(10304, "UploadManager", "StoppingAllWorkerThreads", "Stopping all worker threads", new object[] { }, Severity.Info, innerException: innerException);
            }

            /// <summary>
            /// Critical severity. innerMessage is placed after "Error was:", so the caught
            /// exception's message text goes there, while the exception object itself can also be
            /// passed as innerException.
            /// </summary>
            public static MftContext UnableToRecoverFromFatalErrorAndClosing(string innerMessage, Exception innerException = null)
            {
                return new MftContext(10304, "UploadManager", "UnableToRecoverFromFatalErrorAndClosing", "UploadManager could not recover from a fatal error and is now closing. Error was: {0}", new object[] { innerMessage }, Severity.Critical, innerException: innerException);
            }

            /// <summary>
            /// Info severity, code 10305: "Uploader-1" gives "Worker Uploader-1 started". The stop
            /// entry for the same worker is WorkerStopped at 10307.
            /// </summary>
            public static MftContext WorkerStarted(string workerName, Exception innerException = null)
            {
                return new MftContext(10305, "UploadManager", "WorkerStarted", "Worker {0} started", new object[] { workerName }, Severity.Info, innerException: innerException);
            }

            /// <summary>
            /// Error severity, code 10306. workerName fills {0} in a text that says the worker is
            /// ending and a new one should be created, which matches
            /// WorkerThreadDiedAttemptingWorkerRestart on the manager side.
            /// </summary>
            public static MftContext ExceptionInWorker(string workerName, Exception innerException = null)
            {
                return new MftContext(10306, "UploadManager", "ExceptionInWorker", "Unexpectd exception occured in {0}. This worker is now dying. The UploadManager should create a new worker.", new object[] { workerName }, Severity.Error, innerException: innerException);
            }

            /// <summary>
            /// Info severity, code 10307. The worker's name is the only argument, so "W1" gives
            /// "Worker W1 stopped".
            /// </summary>
            public static MftContext WorkerStopped(string workerName, Exception innerException = null)
            {
                return new MftContext(10307, "UploadManager", "WorkerStopped", "Worker {0} stopped", new object[] { workerName }, Severity.Info, innerException: innerException);
            }

            /// <summary>
            /// Info severity, code 10308, naming the worker as it starts listening for jobs.
            /// </summary>
            public static MftContext StartingToListenForNewJobs(string workerName, Exception innerException = null)
            {
                return new MftContext(10308, "UploadManager", "StartingToListenForNewJobs", "Worker {0} is starting to listen for new jobs", new object[] { workerName }, Severity.Info, innerException: innerException);
            }

            /// <summary>
            /// jobCount is boxed as an int: ("W1", 3) gives "Worker W1 found 3 new job(s)". The
            /// fixed "(s)" avoids choosing between singular and plural, so counts of 1 and 0 format
            /// the same way.
            /// </summary>
            public static MftContext NewJobsFound(string workerName, int jobCount, Exception innerException = null)
            {
                return new MftContext(10309, "UploadManager", "NewJobsFound", "Worker {0} found {1} new job(s)", new object[] { workerName, jobCount }, Severity.Info, innerException: innerException);
            }

            /// <summary>
            /// jobId is a long and processingState a string: ("W1", 1234567890123, "Done") gives
            /// "Worker W1 - job 1234567890123 is now Done". The long type leaves room for ids
            /// beyond the int range.
            /// </summary>
            public static MftContext JobProcessingStateChanged(string workerName, long jobId, string processingState, Exception innerException = null)
            {
                return new MftContext(10310, "UploadManager", "JobProcessingStateChanged", "Worker {0} - job {1} is now {2}", new object[] { workerName, jobId, processingState }, Severity.Info, innerException: innerException);
            }

            /// <summary>
            /// Error-level counterpart of JobProcessingStateChanged: the same worker and job
            /// arguments, with failReason placed after "because:", so ("W1", 7, "timeout") ends
            /// "failed because: timeout".
            /// </summary>
            public static MftContext JobProcessingFailed(string workerName, long jobId, string failReason, Exception innerException = null)
            {
                return new MftContext(10311, "UploadManager", "JobProcessingFailed", "Worker {0} - job {1} failed because: {2}", new object[] { workerName, jobId, failReason }, Severity.Error, innerException: innerException);
            }

            /// <summary>
            /// Info severity, code 10312. jobCount is the number of unfinished jobs being cleaned
            /// up, and a count of 0 still produces an entry: ("W2", 0) gives "...cleanup on 0
            /// unfinished job(s)".
            /// </summary>
            public static MftContext RunningCleanupOnJobs(string workerName, int jobCount, Exception innerException = null)
            {
                return new MftContext(10312, "UploadManager", "RunningCleanupOnJobs", "Worker {0} is running cleanup on {1} unfinished job(s)", new object[] { workerName, jobCount }, Severity.Info, innerException: innerException);
            }

            /// <summary>
            /// Error severity, code 10313, with no arguments. The exception raised while loading
            /// the settings goes in innerException.
            /// </summary>
            public static MftContext FailedToLoadConfigSettings(Exception innerException = null)
            {
                return new MftContext(10313, "UploadManager", "FailedToLoadConfigSettings", "Failed to load config settings", new object[] { }, Severity.Error, innerException: innerException);
            }

            /// <summary>
            /// Generic entry scoped to the upload manager: code 10314, Hint severity, with the
            /// caller's message as the whole text.
            /// </summary>
            public static MftContext GenericContext(string message, Exception innerException = null)
            {
                return new MftContext(10314, "UploadManager", "GenericContext", "{0}", new object[] { message }, Severity.Hint, innerException: innerException);
            }

            /// <summary>
            /// The pattern wraps settingValue in square brackets, so leading or trailing spaces
            /// stay visible: "rw " gives "Invalid value [rw ] for file access mode". Error
            /// severity, code 10315.
            /// </summary>
            public static MftContext InvalidAccessSetting(string settingValue, Exception innerException = null)
            {
                return new MftContext(10315, "UploadManager", "InvalidAccessSetting", "Invalid value [{0}] for file access mode", new object[] { settingValue }, Severity.Error, innerException: innerException);
            }

            /// <summary>
            /// Info severity, code 10316. ForAgent.StartingWcfService (15001) has the same text
            /// under section "Agent", so only the section and code tell the two apart.
            /// </summary>
            public static MftContext StartingWcfService(Exception innerException = null)
            {
                return new MftContext(10316, "UploadManager", "StartingWcfService", "Starting WCF service", new object[] { }, Severity.Info, innerException: innerException);
            }

            /// <summary>
            /// currentState fills {0}. When a service host fails to open, passing its state name,
            /// e.g. "Faulted", gives "Failed to start WCF service; service is now Faulted".
            /// </summary>
            public static MftContext FailedToStartWcfAndIsNow(string currentState, Exception innerException = null)
            {
                return new MftContext(10317, "UploadManager", "FailedToStartWcfAndIsNow", "Failed to start WCF service; service is now {0}", new object[] { currentState }, Severity.Error, innerException: innerException);
            }

            /// <summary>
            /// Variant of 10317 without a state, under code 10318, for when there is no state to
            /// report.
            /// </summary>
            public static MftContext FailedToStartWcf(Exception innerException = null)
            {
                return new MftContext(10318, "UploadManager", "FailedToStartWcf", "Failed to start WCF service", new object[] { }, Severity.Error, innerException: innerException);
            }

            /// <summary>
            /// Info severity, code 10319, with no arguments. The failure entry for the same step is
            /// UploadManagerStopFailed at 10320, whose text ends with an abort notice.
            /// </summary>
            public static MftContext ClosingUploadManagerWcf(Exception innerException = null)
            {
                return new MftContext(10319, "UploadManager", "ClosingUploadManagerWcf", "Closing UploadManager WCF", new object[] { }, Severity.Info, innerException: innerException);
            }

            /// <summary>
            /// Error severity, code 10320. The text says the service is being aborted, so this
            /// entry reports the fallback taken after a normal stop failed.
            /// </summary>
            public static MftContext UploadManagerStopFailed(Exception innerException = null)
            {
                return new MftContext(10320, "UploadManager", "UploadManagerStopFailed", "UploadManager stop failed. Aborting…", new object[] { }, Severity.Error, innerException: innerException);
            }

            /// <summary>
            /// Error severity, code 10321, with fixed text for an agent that hands back a null
            /// package.
            /// </summary>
            public static MftContext ExchangeAgentReturnedNullPackage(Exception innerException = null)
            {
                return new MftContext(10321, "UploadManager", "ExchangeAgentReturnedNullPackage", "Exchange agent returned null package", new object[] { }, Severity.Error, innerException: innerException);
            }

            /// <summary>
            /// Error severity, code 10322, with no placeholders. Neither the agent nor the job is
            /// named in the text, so any detail comes from innerException.
            /// </summary>
            public static MftContext FailedToLoadExchangeAgentJobs(Exception innerException = null)
            {
                return new MftContext(10322, "UploadManager", "FailedToLoadExchangeAgentJobs", "Failed to load Exchange agent jobs", new object[] { }, Severity.Error, innerException: innerException);
            }

            /// <summary>
            /// Error severity, code 10323. Fixed text about a files-transfer package from an agent
            /// that could not be processed.
            /// </summary>
            public static MftContext FailedToProcessFtPackageFromAgent(Exception innerException = null)
            {
                return new MftContext(10323, "UploadManager", "FailedToProcessFtPackageFromAgent", "Failed to process filesTransfer package from Exchange agent", new object[] { }, Severity.Error, innerException: innerException);
            }

            /// <summary>
            /// Error severity, code 10324. The text names no package, so the failing package has to
            /// be identified through innerException or a separate entry.
            /// </summary>
            public static MftContext PackageCleanupFailed(Exception innerException = null)
            {
                return new MftContext(10324, "UploadManager", "PackageCleanupFailed", "Failed to run cleanup on filesTransfer package", new object[] { }, Severity.Error, innerException: innerException);
            }

            /// <summary>
            /// Error severity, code 10325. A general failure while uploading from an agent, with no
            /// arguments.
            /// </summary>
            public static MftContext ErrorUploadingFromAgent(Exception innerException = null)
            {
                return new MftContext(10325, "UploadManager", "ErrorUploadingFromAgent", "Error while trying to upload from agent", new object[] { }, Severity.Error, innerException: innerException);
            }
            /// <summary>
            /// Error severity, code 10326, the last code in this group. The exception thrown by the
            /// service operation belongs in innerException, because the text does not say which
            /// operation failed.
            /// </summary>
            public static MftContext ErrorExecutingWcfOperationContract(Exception innerException = null)
            {
                return new MftContext(10326, "UploadManager", "ErrorExecutingWcfOperationContract", "Error executing WCF operation contract", new object[] { }, Severity.Error, innerException: innerException);
            }


            #endregion

        }

        /// <summary>
        /// File server contexts, codes 10400–10409, in section "FileServer". They come in five
        /// pairs keyed by the same fileName argument: an Info "serving" entry and an Error entry
        /// for the same operation.
        /// </summary>
        public class ForFileServer
        {
            /// <summary>
            /// Error severity, code 10400. The failure entry matching ServingStream (10404).
            /// </summary>
            public static MftContext UnableToServeStream(string fileName, Exception innerException = null)
            {
                return new MftContext(10400, "FileServer", "UnableToServeStream", "FileServer was unable to serve stream for {0}", new object[] { fileName }, Severity.Error, innerException: innerException);
            }

            /// <summary>
            /// Error severity, code 10401: "a.bin" gives "FileServer was unable to determine file
            /// existence for a.bin". The failure entry matching ServingFileExists (10405).
            /// </summary>
            public static MftContext UnableToDetermineFileExistence(string fileName, Exception innerException = null)
            {
                return new MftContext(10401, "FileServer", "UnableToDetermineFileExistence", "FileServer was unable to determine file existence for {0}", new object[] { fileName }, Severity.Error, innerException: innerException);
            }

            /// <summary>
            /// Error severity, code 10402. The failure entry matching ServingFileDelete (10406).
            /// </summary>
            public static MftContext FileDeleteFailed(string fileName, Exception innerException = null)
            {
                return new MftContext(10402, "FileServer", "FileDeleteFailed", "FileServer failed to delete file {0}", new object[] { fileName }, Severity.Error, innerException: innerException);
            }

            /// <summary>
            /// Error severity, code 10403. The failure entry matching ServingCalculateChecksum
            /// (10407).
            /// </summary>
            public static MftContext FailedToCalculateChecksum(string fileName, Exception innerException = null)
            {
                return new MftContext(10403, "FileServer", "FailedToCalculateChecksum", "FileServer failed to caclulate checksum for {0}", new object[] { fileName }, Severity.Error, innerException: innerException);
            }

            /// <summary>
            /// Info severity, code 10404. Announces that a stream is being served for the named
            /// file; the failure entry is UnableToServeStream at 10400.
            /// </summary>
            public static MftContext ServingStream(string fileName, Exception innerException = null)
            {
                return new MftContext(10404, "FileServer", "ServingStream", "FileServer is serving stream for {0}", new object[] { fileName }, Severity.Info, innerException: innerException);
            }

            /// <summary>
            /// Info severity, code 10405. Announces an existence check for the named file; the
            /// failure entry is 10401.
            /// </summary>
            public static MftContext ServingFileExists(string fileName, Exception innerException = null)
            {
                return new MftContext(10405, "FileServer", "ServingFileExists", "FileServer is serving file exists for {0}", new object[] { fileName }, Severity.Info, innerException: innerException);
            }

            /// <summary>
            /// Info severity, code 10406. Announces a delete request for the named file; the
            /// failure entry is 10402.
            /// </summary>
            public static MftContext ServingFileDelete(string fileName, Exception innerException = null)
            {
                return new MftContext(10406, "FileServer", "ServingFileDelete", "FileServer is serving file delete for {0}", new object[] { fileName }, Severity.Info, innerException: innerException);
            }

            /// <summary>
            /// Info severity, code 10407. Announces a checksum request for the named file; the
            /// failure entry is 10403.
            /// </summary>
            public static MftContext ServingCalculateChecksum(string fileName, Exception innerException = null)
            {
                return new MftContext(10407, "FileServer", "ServingCalculateChecksum", "FileServer is serving calculate checksum for {0}", new object[] { fileName }, Severity.Info, innerException: innerException);
            }

            /// <summary>
            /// Info severity, code 10408. Announces that a block of the named file is being served;
            /// the failure entry is 10409.
            /// </summary>
            public static MftContext ServingFileBlock(string fileName, Exception innerException = null)
            {
                return new MftContext(10408, "FileServer", "ServingFileBlock", "FileServer is serving file block for {0}", new object[] { fileName }, Severity.Info, innerException: innerException);
            }

            /// <summary>
            /// Error severity, code 10409, the last code in this group. The failure entry matching
            /// ServingFileBlock (10408).
            /// </summary>
            public static MftContext UnableToServeFileBlock(string fileName, Exception innerException = null)
            {
                return new MftContext(10409, "FileServer", "UnableToServeFileBlock", "FileServer was unable to serve file block for {0}", new object[] { fileName }, Severity.Error, innerException: innerException);
            }
        }

        /// <summary>
        /// Holds a single generic entry under code 10500, in section "DataLayerRule".
        /// </summary>
        public class ForDataLayerRule
        {
            #region Generic
            /// <summary>
            /// Same "{0}" pass-through pattern and Hint severity as the other GenericContext
            /// factories; only the code and the section differ.
            /// </summary>
            public static MftContext GenericContext(string message, Exception innerException = null)
            {
                return new MftContext(10500, "DataLayerRule", "GenericContext", "{0}", new object[] { message }, Severity.Hint, innerException: innerException);
            }
            #endregion

        }

        /// <summary>
        /// Installer contexts, in section "Installer", codes 10600–10601.
        /// </summary>
        public class ForInstaller
        {
            #region Generic
            /// <summary>
            /// Generic installer entry: the caller's message is the whole text, at Hint severity,
            /// under code 10600.
            /// </summary>
            public static MftContext GenericContext(string message, Exception innerException = null)
            {
                return new MftContext(10600, "Installer", "GenericContext", "{0}", new object[] { message }, Severity.Hint, innerException: innerException);
            }
            #endregion
            /// <summary>
            /// Error severity, code 10601. resourcePath fills {0}: "setup/config.xml" gives
            /// "Missing Installer resource: setup/config.xml".
            /// </summary>
            public static MftContext MissingResource(string resourcePath, Exception innerException = null)
            {
                return new MftContext(10601, "Installer", "MissingResource", "Missing Installer resource: {0}", new object[] { resourcePath }, Severity.Error, innerException: innerException);
            }
        }

        /// <summary>
        /// WCF contexts, in section "Wcf", codes 10700–10703.
        /// </summary>
        public class ForWcf
        {
            #region Generic
            /// <summary>
            /// Generic entry for the WCF section under code 10700, at Hint severity, with the
            /// caller's message as the whole text.
            /// </summary>
            public static MftContext GenericContext(string message, Exception innerException = null)
            {
                return new MftContext(10700, "Wcf", "GenericContext", "{0}", new object[] { message }, Severity.Hint, innerException: innerException);
            }
            #endregion

            /// <summary>
            /// Hint severity rather than Error for an invalid package (10701), while the decryption
            /// and encryption exceptions that follow use Error.
            /// </summary>
            public static MftContext InvalidPackage(Exception innerException = null)
            {
                return new MftContext(10701, "Wcf", "InvalidPackage", "WCF decryption invalid package error", new object[] { }, Severity.Hint, innerException: innerException);
            }

            /// <summary>
            /// Error severity, code 10702, with no placeholder, so the detail of the decryption
            /// failure travels in innerException.
            /// </summary>
            public static MftContext DecryptionException(Exception innerException = null)
            {
                return new MftContext(10702, "Wcf", "DecryptionException", "WCF decryption exception", new object[] { }, Severity.Error, innerException: innerException);
            }

            /// <summary>
            /// Error severity, code 10703. The encryption-side counterpart of 10702, also with
            /// fixed text.
            /// </summary>
            public static MftContext EncryptionException(Exception innerException = null)
            {
                return new MftContext(10703, "Wcf", "EncryptionException", "WCF encryption exception", new object[] { }, Severity.Error, innerException: innerException);
            }

        }

        /// <summary>
        /// Logging Contexts for Conditions class
        /// </summary>
        public class ForConditions
        {
            /// <summary>
            /// Generic
            /// </summary>
            /// <param name="message">Message</param>
            /// <param name="innerException">Inner exception</param>
            public static MftContext GenericContext(string message, Exception innerException = null)
            {
                // Code 10800 opens the conditions range. The message passes through the "{0}"
                // pattern whole, at Hint severity.
                return new MftContext(10800, "Conditions", "GenericContext", "{0}", new object[] { message }, Severity.Hint, innerException: innerException);
            }

            /// <summary>
            /// Error severity, code 10801. Fixed text for a size-mode condition type that is not
            /// recognised; the offending value is not part of the text.
            /// </summary>
            public static MftContext InvalidSizeMode(Exception innerException = null)
            {
                return new MftContext(10801, "Conditions", "InvalidSizeMode", "Invalid SizeMode condition type", new object[] { }, Severity.Error, innerException: innerException);
            }

            /// <summary>
            /// Error severity, code 10802. conditionValue is inserted as given: "abc" gives "Failed
            /// to set value abc for condition".
            /// </summary>
            public static MftContext FailedToSetConditionValue(string conditionValue, Exception innerException = null)
            {
                return new MftContext(10802, "Conditions", "FailedToSetConditionValue", "Failed to set value {0} for condition", new object[] { conditionValue }, Severity.Error, innerException: innerException);
            }
        }

        /// <summary>
        /// Logging Contexts for WebUi class
        /// </summary>
        public class ForWebUi
        {
            /// <summary>
            /// Generic
            /// </summary>
            /// <param name="message">Message</param>
            /// <param name="innerException">Inner exception</param>
            public static MftContext GenericContext(string message, Exception innerException = null)
            {
                // Code 11000 opens the web UI range, which runs to 11187. Most entries after this
                // one have no placeholders and fixed texts that read as page labels, titles and
                // prompts, next to a smaller set of Error entries for failures.
                return new MftContext(11000, "WebUi", "GenericContext", "{0}", new object[] { message }, Severity.Hint, innerException: innerException);
            }

            /// <summary>
            /// Info severity, code 11001. The text begins with the HTTP status 404; it is the only
            /// factory in this class that puts a status code in its text.
            /// </summary>
            public static MftContext PageNotFound(Exception innerException = null)
            {
                return new MftContext(11001, "WebUi", "PageNotFound", "404 - Page not found", new object[] { }, Severity.Info, innerException: innerException);
            }

            /// <summary>
            /// Info severity, code 11002. A full-sentence notice, while FileNotAvailableShort
            /// (11004) carries the brief form of the same notice.
            /// </summary>
            public static MftContext FileNotAvailableYet(Exception innerException = null)
            {
                return new MftContext(11002, "WebUi", "FileNotAvailableYet", "The file you are trying to access is not available yet", new object[] { }, Severity.Info, innerException: innerException);
            }

            /// <summary>
            /// Info severity, code 11003. Fixed text with no placeholder, so it cannot say when to
            /// try again.
            /// </summary>
            public static MftContext TryLater(Exception innerException = null)
            {
                return new MftContext(11003, "WebUi", "TryLater", "Please try again later", new object[] { }, Severity.Info, innerException: innerException);
            }

            /// <summary>
            /// Info severity, code 11004. The short form of the notice in FileNotAvailableYet
            /// (11002).
            /// </summary>
            public static MftContext FileNotAvailableShort(Exception innerException = null)
            {
                return new MftContext(11004, "WebUi", "FileNotAvailableShort", "File not available", new object[] { }, Severity.Info, innerException: innerException);
            }

            /// <summary>
            /// Info severity, code 11005, one of the plain labels whose text differs from the name
            /// only by spacing.
            /// </summary>
            public static MftContext HomePage(Exception innerException = null)
            {
                return new MftContext(11005, "WebUi", "HomePage", "Home Page", new object[] { }, Severity.Info, innerException: innerException);
            }
            /// <summary>
            /// Info severity, code 11006. The text, "Upload Files", differs from the name
            /// DraftListTitle, so searching for the visible label finds this entry by its text, not
            /// its name.
            /// </summary>
            public static MftContext DraftListTitle(Exception innerException = null)
            {
                return new MftContext(11006, "WebUi", "DraftListTitle", "Upload Files", new object[] { }, Severity.Info, innerException: innerException);
            }
            /// <summary>
            /// Info severity, code 11007. The visible text is "New FilesTransfer", not the method
            /// name.
            /// </summary>
            public static MftContext CreateFilesTransfer(Exception innerException = null)
            {
                return new MftContext(11007, "WebUi", "CreateFilesTransfer", "New FilesTransfer", new object[] { }, Severity.Info, innerException: innerException);
            }

            /// <summary>
            /// Error severity for the log, code 11008. LoginFailedNiceMessage (11012) holds the
            /// Info-level text about wrong credentials.
            /// </summary>
            public static MftContext LoginFailed(Exception innerException = null)
            {
                return new MftContext(11008, "WebUi", "LoginFailed", "User login failed", new object[] { }, Severity.Error, innerException: innerException);
            }
            /// <summary>
            /// Info severity, code 11009. One of three required-field prompts, with
            /// PasswordRequired (11010) and CompanyRequired (11011).
            /// </summary>
            public static MftContext UsernameRequired(Exception innerException = null)
            {
                return new MftContext(11009, "WebUi", "UsernameRequired", "You must specify a username", new object[] { }, Severity.Info, innerException: innerException);
            }
            /// <summary>
            /// Info severity, code 11010. Password counterpart of UsernameRequired;
            /// UsernameAndPasswordRequired (11140) covers both fields in one sentence.
            /// </summary>
            public static MftContext PasswordRequired(Exception innerException = null)
            {
                return new MftContext(11010, "WebUi", "PasswordRequired", "You must specify a password", new object[] { }, Severity.Info, innerException: innerException);
            }
            /// <summary>
            /// Info severity, code 11011. The third required-field prompt, for the company field.
            /// </summary>
            public static MftContext CompanyRequired(Exception innerException = null)
            {
                return new MftContext(11011, "WebUi", "CompanyRequired", "You must specify the company", new object[] { }, Severity.Info, innerException: innerException);
            }
            /// <summary>
            /// Info severity, code 11012. The text does not say whether the username or the
            /// password was wrong, only that one of the two is incorrect.
            /// </summary>
            public static MftContext LoginFailedNiceMessage(Exception innerException = null)
            {
                return new MftContext(11012, "WebUi", "LoginFailedNiceMessage", "The username or password provided is incorrect", new object[] { }, Severity.Info, innerException: innerException);
            }
            /// <summary>
            /// Info severity, code 11013. Paired with LogOff at 11014; Login (11115) is a separate
            /// label with different text.
            /// </summary>
            public static MftContext LogOn(Exception innerException = null)
            {
                return new MftContext(11013, "WebUi", "LogOn", "Log On", new object[] { }, Severity.Info, innerException: innerException);
            }
            /// <summary>
            /// Info severity, code 11014. The sign-out label matching LogOn (11013).
            /// </summary>
            public static MftContext LogOff(Exception innerException = null)
            {
                return new MftContext(11014, "WebUi", "LogOff", "Log Off", new object[] { }, Severity.Info, innerException: innerException);
            }
            /// <summary>
            /// Info severity, code 11015. Fixed text with no placeholder, so the rejected
            /// identifier itself is not shown.
            /// </summary>
            public static MftContext InvalidIdentifier(Exception innerException = null)
            {
                return new MftContext(11015, "WebUi", "InvalidIdentifier", "Invalid identifier", new object[] { }, Severity.Info, innerException: innerException);
            }
            /// <summary>
            /// Info severity, code 11016. The text reports that sign-in was cancelled at the
            /// external provider.
            /// </summary>
            public static MftContext OpenIdCanceled(Exception innerException = null)
            {
                return new MftContext(11016, "WebUi", "OpenIdCanceled", "Canceled at provider", new object[] { }, Severity.Info, innerException: innerException);
            }
            /// <summary>
            /// Info severity, code 11017. fileName fills {0}: "a.pdf" gives "a.pdf added
            /// successfully".
            /// </summary>
            public static MftContext FileUploadSuccess(string fileName, Exception innerException = null)
            {
                return new MftContext(11017, "WebUi", "FileUploadSuccess", "{0} added successfully", new object[] { fileName }, Severity.Info, innerException: innerException);
            }
            /// <summary>
            /// Error severity, code 11018. Unlike FileUploadSuccess, the text names no file.
            /// </summary>
            public static MftContext FileUploadFail(Exception innerException = null)
            {
                return new MftContext(11018, "WebUi", "FileUploadFail", "No file uploaded", new object[] { }, Severity.Error, innerException: innerException);
            }
            /// <summary>
            /// Error severity, code 11019. Unlike FileRemoveSuccess (11020), the text names no
            /// file.
            /// </summary>
            public static MftContext FileRemoveFail(Exception innerException = null)
            {
                return new MftContext(11019, "WebUi", "FileRemoveFail", "Failed to remove file", new object[] { }, Severity.Error, innerException: innerException);
            }
            /// <summary>
            /// Info severity, code 11020: "a.pdf" gives "a.pdf removed successfully".
            /// </summary>
            public static MftContext FileRemoveSuccess(string fileName, Exception innerException = null)
            {
                return new MftContext(11020, "WebUi", "FileRemoveSuccess", "{0} removed successfully", new object[] { fileName }, Severity.Info, innerException: innerException);
            }
            /// <summary>
            /// Codes 11021–11032 are short column-style labels, each with Info severity and an
            /// empty parameters array; the text matches the name except where spacing is added, as
            /// in FileName and "File Name".
            /// </summary>
            public static MftContext Sender(Exception innerException = null)
            {
                return new MftContext(11021, "WebUi", "Sender", "Sender", new object[] { }, Severity.Info, innerException: innerException);
            }
            /// <summary>
            /// Info severity, code 11022. Its text matches the name exactly.
            /// </summary>
            public static MftContext Subject(Exception innerException = null)
            {
                return new MftContext(11022, "WebUi", "Subject", "Subject", new object[] { }, Severity.Info, innerException: innerException);
            }
            /// <summary>
            /// Info severity, code 11023. RecipientRequired (11061) is the prompt shown for the
            /// same field.
            /// </summary>
            public static MftContext Recipient(Exception innerException = null)
            {
                return new MftContext(11023, "WebUi", "Recipient", "Recipient", new object[] { }, Severity.Info, innerException: innerException);
            }
            /// <summary>
            /// Info severity, code 11024. Its text matches the name exactly.
            /// </summary>
            public static MftContext Received(Exception innerException = null)
            {
                return new MftContext(11024, "WebUi", "Received", "Received", new object[] { }, Severity.Info, innerException: innerException);
            }
            /// <summary>
            /// Info severity, code 11025. Attachments (11178) is a separate label with different
            /// text.
            /// </summary>
            public static MftContext Files(Exception innerException = null)
            {
                return new MftContext(11025, "WebUi", "Files", "Files", new object[] { }, Severity.Info, innerException: innerException);
            }
            /// <summary>
            /// Info severity, code 11026. Its text matches the name exactly.
            /// </summary>
            public static MftContext Source(Exception innerException = null)
            {
                return new MftContext(11026, "WebUi", "Source", "Source", new object[] { }, Severity.Info, innerException: innerException);
            }
            /// <summary>
            /// Info severity, code 11027. The text adds a space, "File Name", to the name FileName.
            /// </summary>
            public static MftContext FileName(Exception innerException = null)
            {
                return new MftContext(11027, "WebUi", "FileName", "File Name", new object[] { }, Severity.Info, innerException: innerException);
            }
            /// <summary>
            /// Info severity, code 11028. Holds no size value; the value is placed beside this
            /// label outside the pattern.
            /// </summary>
            public static MftContext Size(Exception innerException = null)
            {
                return new MftContext(11028, "WebUi", "Size", "Size", new object[] { }, Severity.Info, innerException: innerException);
            }
            /// <summary>
            /// Info severity, code 11029. The text spaces the name as "Expire Date".
            /// </summary>
            public static MftContext ExpireDate(Exception innerException = null)
            {
                return new MftContext(11029, "WebUi", "ExpireDate", "Expire Date", new object[] { }, Severity.Info, innerException: innerException);
            }
            /// <summary>
            /// Info severity, code 11030. AvailableDownloads (11164) is a separately coded label
            /// with similar meaning.
            /// </summary>
            public static MftContext RemainingDownloads(Exception innerException = null)
            {
                return new MftContext(11030, "WebUi", "RemainingDownloads", "Remaining Downloads", new object[] { }, Severity.Info, innerException: innerException);
            }
            /// <summary>
            /// Info severity, code 11031. The text starts with a lower-case letter, the only one in
            /// the 11021–11032 run to do so.
            /// </summary>
            public static MftContext Download(Exception innerException = null)
            {
                return new MftContext(11031, "WebUi", "Download", "download", new object[] { }, Severity.Info, innerException: innerException);
            }
            /// <summary>
            /// Info severity, code 11032, the last of the short column labels.
            /// </summary>
            public static MftContext Inbox(Exception innerException = null)
            {
                return new MftContext(11032, "WebUi", "Inbox", "Inbox", new object[] { }, Severity.Info, innerException: innerException);
            }

            /// <summary>
            /// Info severity, code 11033. The alternative sign-in label next to
            /// UseDatabaseAuthentication (11114).
            /// </summary>
            public static MftContext UseOpenId(Exception innerException = null)
            {
                return new MftContext(11033, "WebUi", "UseOpenId", "Use OpenId authentication", new object[] { }, Severity.Info, innerException: innerException);
            }
            /// <summary>
            /// Info severity, code 11034. The field label that goes with the CompanyRequired prompt
            /// (11011).
            /// </summary>
            public static MftContext Company(Exception innerException = null)
            {
                return new MftContext(11034, "WebUi", "Company", "Company", new object[] { }, Severity.Info, innerException: innerException);
            }
            /// <summary>
            /// Info severity, code 11035. EmailAddress (11108) is a longer label with its own code.
            /// </summary>
            public static MftContext Email(Exception innerException = null)
            {
                return new MftContext(11035, "WebUi", "Email", "Email", new object[] { }, Severity.Info, innerException: innerException);
            }
            /// <summary>
            /// Info severity, code 11036. The field label that goes with PasswordRequired (11010).
            /// </summary>
            public static MftContext Password(Exception innerException = null)
            {
                return new MftContext(11036, "WebUi", "Password", "Password", new object[] { }, Severity.Info, innerException: innerException);
            }
            /// <summary>
            /// Info severity, code 11037. Its text is "Create Widget", while CreateWidgetLink
            /// (11041) is just "Create".
            /// </summary>
            public static MftContext CreateWidget(Exception innerException = null)
            {
                return new MftContext(11037, "WebUi", "CreateWidget", "Create Widget", new object[] { }, Severity.Info, innerException: innerException);
            }
            /// <summary>
            /// Info severity, code 11038. Navigation label with fixed text.
            /// </summary>
            public static MftContext BackToList(Exception innerException = null)
            {
                return new MftContext(11038, "WebUi", "BackToList", "Back to List", new object[] { }, Severity.Info, innerException: innerException);
            }
            /// <summary>
            /// Info severity, code 11039. The edit-side counterpart of CreateWidget (11037).
            /// </summary>
            public static MftContext EditWidget(Exception innerException = null)
            {
                return new MftContext(11039, "WebUi", "EditWidget", "Edit Widget", new object[] { }, Severity.Info, innerException: innerException);
            }
            /// <summary>
            /// Info severity, code 11040. The list title for widgets.
            /// </summary>
            public static MftContext WidgetListing(Exception innerException = null)
            {
                return new MftContext(11040, "WebUi", "WidgetListing", "Widget Listing", new object[] { }, Severity.Info, innerException: innerException);
            }
            /// <summary>
            /// Info severity, code 11041. The shorter link form of CreateWidget; Create (11087) has
            /// the same text under a different code and name.
            /// </summary>
            public static MftContext CreateWidgetLink(Exception innerException = null)
            {
                return new MftContext(11041, "WebUi", "CreateWidgetLink", "Create", new object[] { }, Severity.Info, innerException: innerException);
            }
            /// <summary>
            /// Info severity, code 11042. Its text matches the name exactly.
            /// </summary>
            public static MftContext Name(Exception innerException = null)
            {
                return new MftContext(11042, "WebUi", "Name", "Name", new object[] { }, Severity.Info, innerException: innerException);
            }
            /// <summary>
            /// Info severity, code 11043. A plain label; the state value itself is shown outside
            /// this pattern.
            /// </summary>
            public static MftContext State(Exception innerException = null)
            {
                return new MftContext(11043, "WebUi", "State", "State", new object[] { }, Severity.Info, innerException: innerException);
            }
            /// <summary>
            /// Info severity, code 11044. Its text matches the name exactly.
            /// </summary>
            public static MftContext Domain(Exception innerException = null)
            {
                return new MftContext(11044, "WebUi", "Domain", "Domain", new object[] { }, Severity.Info, innerException: innerException);
            }
            /// <summary>
            /// Info severity, code 11045. The text is "Expire after", the same wording as the enum
            /// entry DefaultExpireDurationUi (17166).
            /// </summary>
            public static MftContext ExpireAfter(Exception innerException = null)
            {
                return new MftContext(11045, "WebUi", "ExpireAfter", "Expire after", new object[] { }, Severity.Info, innerException: innerException);
            }
            /// <summary>
            /// Info severity, code 11046. Settings label; DownloadsPerRecipient (11181) is the unit
            /// text shown beside a value.
            /// </summary>
            public static MftContext MaxDownloads(Exception innerException = null)
            {
                return new MftContext(11046, "WebUi", "MaxDownloads", "Max downloads", new object[] { }, Severity.Info, innerException: innerException);
            }
            /// <summary>
            /// Info severity, code 11047. A settings label, not a success notice; it is a different
            /// entry from the enum key UploadSuccess (17158).
            /// </summary>
            public static MftContext UploadSuccess(Exception innerException = null)
            {
                return new MftContext(11047, "WebUi", "UploadSuccess", "Upload success", new object[] { }, Severity.Info, innerException: innerException);
            }
            /// <summary>
            /// Info severity, code 11048. The enum key DownloadNotice (17128) gives "Download
            /// Notice" under a separate code.
            /// </summary>
            public static MftContext DownloadNotice(Exception innerException = null)
            {
                return new MftContext(11048, "WebUi", "DownloadNotice", "Download notice", new object[] { }, Severity.Info, innerException: innerException);
            }
            /// <summary>
            /// Info severity, code 11049. The text spells the name out as "HTML snippet".
            /// </summary>
            public static MftContext HtmlSnippet(Exception innerException = null)
            {
                return new MftContext(11049, "WebUi", "HtmlSnippet", "HTML snippet", new object[] { }, Severity.Info, innerException: innerException);
            }
            /// <summary>
            /// Info severity, code 11050. The enum key AuthenticationMode (17106) gives a
            /// capitalised form of the same label.
            /// </summary>
            public static MftContext AuthenticationMode(Exception innerException = null)
            {
                return new MftContext(11050, "WebUi", "AuthenticationMode", "Authentication mode", new object[] { }, Severity.Info, innerException: innerException);
            }
            /// <summary>
            /// Info severity, code 11051. Its text is the name with a space.
            /// </summary>
            public static MftContext CreationDate(Exception innerException = null)
            {
                return new MftContext(11051, "WebUi", "CreationDate", "Creation date", new object[] { }, Severity.Info, innerException: innerException);
            }
            /// <summary>
            /// Info severity, code 11052. The enum key AvailabilityState (17163) carries the
            /// capitalised form.
            /// </summary>
            public static MftContext AvailabilityState(Exception innerException = null)
            {
                return new MftContext(11052, "WebUi", "AvailabilityState", "Availability state", new object[] { }, Severity.Info, innerException: innerException);
            }
            /// <summary>
            /// Info severity, code 11053. An action label with fixed text.
            /// </summary>
            public static MftContext Edit(Exception innerException = null)
            {
                return new MftContext(11053, "WebUi", "Edit", "Edit", new object[] { }, Severity.Info, innerException: innerException);
            }
            /// <summary>
            /// Info severity, code 11054. An action label; ConfirmDeleteWidget (11142) holds the
            /// confirmation question.
            /// </summary>
            public static MftContext Delete(Exception innerException = null)
            {
                return new MftContext(11054, "WebUi", "Delete", "Delete", new object[] { }, Severity.Info, innerException: innerException);
            }
            /// <summary>
            /// Info severity, code 11055. The text, "Main settings", drops the widget prefix of the
            /// name.
            /// </summary>
            public static MftContext WidgetMainSettings(Exception innerException = null)
            {
                return new MftContext(11055, "WebUi", "WidgetMainSettings", "Main settings", new object[] { }, Severity.Info, innerException: innerException);
            }
            /// <summary>
            /// Info severity, code 11056. The text is "Options", not a literal rendering of the
            /// name.
            /// </summary>
            public static MftContext WidgetSecondarySettings(Exception innerException = null)
            {
                return new MftContext(11056, "WebUi", "WidgetSecondarySettings", "Options", new object[] { }, Severity.Info, innerException: innerException);
            }
            /// <summary>
            /// Info severity, code 11057. Same text as the enum key StandardAuthentication (17051),
            /// under a different code.
            /// </summary>
            public static MftContext StandardAuthentication(Exception innerException = null)
            {
                return new MftContext(11057, "WebUi", "StandardAuthentication", "Standard authentication", new object[] { }, Severity.Info, innerException: innerException);
            }
            /// <summary>
            /// Info severity, code 11058. Same text as the enum key AdvancedAuthentication (17004),
            /// under a different code.
            /// </summary>
            public static MftContext AdvancedAuthentication(Exception innerException = null)
            {
                return new MftContext(11058, "WebUi", "AdvancedAuthentication", "Advanced authentication", new object[] { }, Severity.Info, innerException: innerException);
            }
            /// <summary>
            /// Info severity, code 11059. Same text as the enum key Enabled (17019).
            /// </summary>
            public static MftContext Enabled(Exception innerException = null)
            {
                return new MftContext(11059, "WebUi", "Enabled", "Enabled", new object[] { }, Severity.Info, innerException: innerException);
            }
            /// <summary>
            /// Info severity, code 11060. Same text as the enum key Disabled (17017).
            /// </summary>
            public static MftContext Disabled(Exception innerException = null)
            {
                return new MftContext(11060, "WebUi", "Disabled", "Disabled", new object[] { }, Severity.Info, innerException: innerException);
            }
            /// <summary>
            /// Info severity, code 11061. A required-field prompt for the recipient.
            /// </summary>
            public static MftContext RecipientRequired(Exception innerException = null)
            {
                return new MftContext(11061, "WebUi", "RecipientRequired", "Recipient required", new object[] { }, Severity.Info, innerException: innerException);
            }
            /// <summary>
            /// Info severity, code 11062. Its lower-case text fits as the reason argument of
            /// Because (11090): together they give "because we cannot contact the email agent".
            /// </summary>
            public static MftContext CannotContactSmtp(Exception innerException = null)
            {
                return new MftContext(11062, "WebUi", "CannotContactSmtp", "we cannot contact the email agent", new object[] { }, Severity.Info, innerException: innerException);
            }
            /// <summary>
            /// Info severity, code 11063. emailAddress fills {0} at the very start of the sentence,
            /// before "is your email address".
            /// </summary>
            public static MftContext CannotInviteSelf(string emailAddress, Exception innerException = null)
            {
                return new MftContext(11063, "WebUi", "CannotInviteSelf", "{0} is your email address and you cannot send an invitation to yourself", new object[] { emailAddress }, Severity.Info, innerException: innerException);
            }
            /// <summary>
            /// Info severity, code 11064. The text starts in lower case and emailAddress fills {0}
            /// at the end, so passed to Because it reads "because an internal user already exists
            /// with email address ...".
            /// </summary>
            public static MftContext InternalUserExistsWithThisEmail(string emailAddress, Exception innerException = null)
            {
                return new MftContext(11064, "WebUi", "InternalUserExistsWithThisEmail", "an internal user already exists with email address {0}", new object[] { emailAddress }, Severity.Info, innerException: innerException);
            }
            /// <summary>
            /// Info severity, code 11065. The same sentence shape as 11064, for an existing contact
            /// instead of an internal user.
            /// </summary>
            public static MftContext ContactExistsWithThisEmail(string emailAddress, Exception innerException = null)
            {
                return new MftContext(11065, "WebUi", "ContactExistsWithThisEmail", "a contact already exists with email address {0}", new object[] { emailAddress }, Severity.Info, innerException: innerException);
            }
            /// <summary>
            /// Info severity, code 11066. A lower-case fragment with no placeholder, made to follow
            /// another sentence such as ContactExistsWithThisEmail.
            /// </summary>
            public static MftContext YouAreTheManagerOfIt(Exception innerException = null)
            {
                return new MftContext(11066, "WebUi", "YouAreTheManagerOfIt", "and you are managing it", new object[] { }, Severity.Info, innerException: innerException);
            }
            /// <summary>
            /// Info severity, code 11067. A lower-case fragment; on its own it starts mid-sentence.
            /// </summary>
            public static MftContext YouCanBecomeTheManagerOfContactInFuture(Exception innerException = null)
            {
                return new MftContext(11067, "WebUi", "YouCanBecomeTheManagerOfContactInFuture", "you can become the manager of this contact once the other manager(s) decide to cease communication with this contact", new object[] { }, Severity.Info, innerException: innerException);
            }
            /// <summary>
            /// Info severity, code 11068. The user-facing text, while the data layer's
            /// CannotCreateTakenUser and CannotUpdateTakenUser (10210 and 10213) report the same
            /// condition in the log.
            /// </summary>
            public static MftContext UsernameTaken(Exception innerException = null)
            {
                return new MftContext(11068, "WebUi", "UsernameTaken", "Username is already taken. Please choose another", new object[] { }, Severity.Info, innerException: innerException);
            }
            /// <summary>
            /// Info severity, code 11069. userType fills {0}: "contact" gives "you are already
            /// registered as a contact".
            /// </summary>
            public static MftContext YouAreRegisteredAlready(string userType, Exception innerException = null)
            {
                return new MftContext(11069, "WebUi", "YouAreRegisteredAlready", "you are already registered as a {0}", new object[] { userType }, Severity.Info, innerException: innerException);
            }
            /// <summary>
            /// Info severity, code 11070. The title matching the body text AccountActivated
            /// (11071).
            /// </summary>
            public static MftContext AccountActivatedTitle(Exception innerException = null)
            {
                return new MftContext(11070, "WebUi", "AccountActivatedTitle", "Account activated", new object[] { }, Severity.Info, innerException: innerException);
            }
            /// <summary>
            /// Info severity, code 11071. The body text under AccountActivatedTitle.
            /// </summary>
            public static MftContext AccountActivated(Exception innerException = null)
            {
                return new MftContext(11071, "WebUi", "AccountActivated", "Your account has been activated", new object[] { }, Severity.Info, innerException: innerException);
            }
            /// <summary>
            /// Info severity, code 11072. A one-word fragment to be joined with other text.
            /// </summary>
            public static MftContext Please(Exception innerException = null)
            {
                return new MftContext(11072, "WebUi", "Please", "Please", new object[] { }, Severity.Info, innerException: innerException);
            }
            /// <summary>
            /// Info severity, code 11073. The title matching AlreadyActivated (11074).
            /// </summary>
            public static MftContext AlreadyActivatedTitle(Exception innerException = null)
            {
                return new MftContext(11073, "WebUi", "AlreadyActivatedTitle", "Already Activated", new object[] { }, Severity.Info, innerException: innerException);
            }
            /// <summary>
            /// Info severity, code 11074. The body text under AlreadyActivatedTitle.
            /// </summary>
            public static MftContext AlreadyActivated(Exception innerException = null)
            {
                return new MftContext(11074, "WebUi", "AlreadyActivated", "Your account is already active", new object[] { }, Severity.Info, innerException: innerException);
            }
            /// <summary>
            /// Info severity, code 11075. The title matching CannotActivate (11076).
            /// </summary>
            public static MftContext CannotActivateTitle(Exception innerException = null)
            {
                return new MftContext(11075, "WebUi", "CannotActivateTitle", "Cannot Activate", new object[] { }, Severity.Info, innerException: innerException);
            }
            /// <summary>
            /// Info severity, code 11076. The body text; a reason can follow from Because (11090)
            /// or AndIsNow (11077).
            /// </summary>
            public static MftContext CannotActivate(Exception innerException = null)
            {
                return new MftContext(11076, "WebUi", "CannotActivate", "Your account cannot be activated", new object[] { }, Severity.Info, innerException: innerException);
            }
            /// <summary>
            /// Info severity, code 11077. state fills {0} in a lower-case fragment: "suspended"
            /// gives "and is now suspended".
            /// </summary>
            public static MftContext AndIsNow(string state, Exception innerException = null)
            {
                return new MftContext(11077, "WebUi", "AndIsNow", "and is now {0}", new object[] { state }, Severity.Info, innerException: innerException);
            }
            /// <summary>
            /// Info severity, code 11078. The title matching ContactAlreadyCreated (11079).
            /// </summary>
            public static MftContext ContactAlreadyCreatedTitle(Exception innerException = null)
            {
                return new MftContext(11078, "WebUi", "ContactAlreadyCreatedTitle", "Contact Already Created", new object[] { }, Severity.Info, innerException: innerException);
            }
            /// <summary>
            /// Info severity, code 11079. The body text under ContactAlreadyCreatedTitle.
            /// </summary>
            public static MftContext ContactAlreadyCreated(Exception innerException = null)
            {
                return new MftContext(11079, "WebUi", "ContactAlreadyCreated", "You are registered as a contact", new object[] { }, Severity.Info, innerException: innerException);
            }
            /// <summary>
            /// Info severity, code 11080. state fills {0}: "Suspended" gives "Your account is now
            /// Suspended". The state is inserted as given, including its case.
            /// </summary>
            public static MftContext YourAccountIsNow(string state, Exception innerException = null)
            {
                return new MftContext(11080, "WebUi", "YourAccountIsNow", "Your account is now {0}", new object[] { state }, Severity.Info, innerException: innerException);
            }
            /// <summary>
            /// Info severity, code 11081. The title that goes with AccountWasSetUp (11082).
            /// </summary>
            public static MftContext ContactCreatedTitle(Exception innerException = null)
            {
                return new MftContext(11081, "WebUi", "ContactCreatedTitle", "Contact Created", new object[] { }, Severity.Info, innerException: innerException);
            }
            /// <summary>
            /// Info severity, code 11082. The body text under ContactCreatedTitle.
            /// </summary>
            public static MftContext AccountWasSetUp(Exception innerException = null)
            {
                return new MftContext(11082, "WebUi", "AccountWasSetUp", "Your account has been set up", new object[] { }, Severity.Info, innerException: innerException);
            }
            /// <summary>
            /// Info severity, code 11083. ActivationResent (11098) has exactly the same text under
            /// a different code.
            /// </summary>
            public static MftContext ActivationLinkSent(Exception innerException = null)
            {
                return new MftContext(11083, "WebUi", "ActivationLinkSent", "An activation link was sent to your email address", new object[] { }, Severity.Info, innerException: innerException);
            }
            /// <summary>
            /// Info severity, code 11084. Fixed instructions with no placeholder.
            /// </summary>
            public static MftContext CheckEmailForActivation(Exception innerException = null)
            {
                return new MftContext(11084, "WebUi", "CheckEmailForActivation", "Please check your mailbox for the activation email and follow the activation instructions", new object[] { }, Severity.Info, innerException: innerException);
            }
            /// <summary>
            /// Info severity, code 11085. The link label; ResendActivationTitle (11097) is the
            /// title of the page it leads to.
            /// </summary>
            public static MftContext ResendActivationLink(Exception innerException = null)
            {
                return new MftContext(11085, "WebUi", "ResendActivationLink", "Resend activation link", new object[] { }, Severity.Info, innerException: innerException);
            }
            /// <summary>
            /// Info severity, code 11086. A page heading; Create (11087) is the button label.
            /// </summary>
            public static MftContext CreateContactAccount(Exception innerException = null)
            {
                return new MftContext(11086, "WebUi", "CreateContactAccount", "Create Contact Account", new object[] { }, Severity.Info, innerException: innerException);
            }
            /// <summary>
            /// Info severity, code 11087. Same text as CreateWidgetLink (11041) under a different
            /// code.
            /// </summary>
            public static MftContext Create(Exception innerException = null)
            {
                return new MftContext(11087, "WebUi", "Create", "Create", new object[] { }, Severity.Info, innerException: innerException);
            }
            /// <summary>
            /// Info severity, code 11088. The text, "Creation not Possible", differs from the name.
            /// </summary>
            public static MftContext CannotCreateTitle(Exception innerException = null)
            {
                return new MftContext(11088, "WebUi", "CannotCreateTitle", "Creation not Possible", new object[] { }, Severity.Info, innerException: innerException);
            }
            /// <summary>
            /// Info severity, code 11089. The body text under CannotCreateTitle; a reason can
            /// follow from Because.
            /// </summary>
            public static MftContext CannotRegisterContact(Exception innerException = null)
            {
                return new MftContext(11089, "WebUi", "CannotRegisterContact", "You cannot register as a contact", new object[] { }, Severity.Info, innerException: innerException);
            }
            /// <summary>
            /// Info severity, code 11090. reason fills {0} after a lower-case "because": "the link
            /// expired" gives "because the link expired".
            /// </summary>
            public static MftContext Because(string reason, Exception innerException = null)
            {
                return new MftContext(11090, "WebUi", "Because", "because {0}", new object[] { reason }, Severity.Info, innerException: innerException);
            }
            /// <summary>
            /// Info severity, code 11091. A page or button label with fixed text.
            /// </summary>
            public static MftContext InviteContact(Exception innerException = null)
            {
                return new MftContext(11091, "WebUi", "InviteContact", "Invite Contact", new object[] { }, Severity.Info, innerException: innerException);
            }
            /// <summary>
            /// Info severity, code 11092. The title matching CannotInvite (11093).
            /// </summary>
            public static MftContext CannotInviteTitle(Exception innerException = null)
            {
                return new MftContext(11092, "WebUi", "CannotInviteTitle", "Invite not Possible", new object[] { }, Severity.Info, innerException: innerException);
            }
            /// <summary>
            /// Info severity, code 11093. The body text under CannotInviteTitle.
            /// </summary>
            public static MftContext CannotInvite(Exception innerException = null)
            {
                return new MftContext(11093, "WebUi", "CannotInvite", "You cannot send this invitation", new object[] { }, Severity.Info, innerException: innerException);
            }
            /// <summary>
            /// Info severity, code 11094. A one-word connector to be joined with other text.
            /// </summary>
            public static MftContext However(Exception innerException = null)
            {
                return new MftContext(11094, "WebUi", "However", "However", new object[] { }, Severity.Info, innerException: innerException);
            }
            /// <summary>
            /// Info severity, code 11095. The title matching InvitationHasBeenSent (11096).
            /// </summary>
            public static MftContext InviteSuccessTitle(Exception innerException = null)
            {
                return new MftContext(11095, "WebUi", "InviteSuccessTitle", "Invite Success", new object[] { }, Severity.Info, innerException: innerException);
            }
            /// <summary>
            /// Info severity, code 11096. The body text under InviteSuccessTitle.
            /// </summary>
            public static MftContext InvitationHasBeenSent(Exception innerException = null)
            {
                return new MftContext(11096, "WebUi", "InvitationHasBeenSent", "The invitation has been sent", new object[] { }, Severity.Info, innerException: innerException);
            }
            /// <summary>
            /// Info severity, code 11097. The title that goes with ActivationResent (11098).
            /// </summary>
            public static MftContext ResendActivationTitle(Exception innerException = null)
            {
                return new MftContext(11097, "WebUi", "ResendActivationTitle", "Resend Activation", new object[] { }, Severity.Info, innerException: innerException);
            }
            /// <summary>
            /// Info severity, code 11098. Same text as ActivationLinkSent (11083); the code and
            /// name are the only difference.
            /// </summary>
            public static MftContext ActivationResent(Exception innerException = null)
            {
                return new MftContext(11098, "WebUi", "ActivationResent", "An activation link was sent to your email address", new object[] { }, Severity.Info, innerException: innerException);
            }
            /// <summary>
            /// Info severity, code 11099. A button label; the enum key UserActionSave (17098) reads
            /// "Save as Draft" instead.
            /// </summary>
            public static MftContext Save(Exception innerException = null)
            {
                return new MftContext(11099, "WebUi", "Save", "Save", new object[] { }, Severity.Info, innerException: innerException);
            }
            /// <summary>
            /// Info severity, code 11100. A politer prompt than UsernameRequired (11009) for the
            /// same missing field.
            /// </summary>
            public static MftContext UsernameRequiredPlease(Exception innerException = null)
            {
                return new MftContext(11100, "WebUi", "UsernameRequiredPlease", "Please enter your user name", new object[] { }, Severity.Info, innerException: innerException);
            }
            /// <summary>
            /// Info severity, code 11101. Fixed text that does not repeat the name that was
            /// entered.
            /// </summary>
            public static MftContext UsernameDoesNotExist(Exception innerException = null)
            {
                return new MftContext(11101, "WebUi", "UsernameDoesNotExist", "The user name you provided does not exist", new object[] { }, Severity.Info, innerException: innerException);
            }
            /// <summary>
            /// Info severity, code 11102. Explains why a reset is refused for accounts whose
            /// password is kept by an outside party.
            /// </summary>
            public static MftContext CannotResetPasswordForThirdParty(Exception innerException = null)
            {
                return new MftContext(11102, "WebUi", "CannotResetPasswordForThirdParty", "We cannot reset your password because your password is managed by a third party", new object[] { }, Severity.Info, innerException: innerException);
            }
            /// <summary>
            /// Info severity, code 11103. Security-answer feedback with no placeholder.
            /// </summary>
            public static MftContext IncorrectAnswer(Exception innerException = null)
            {
                return new MftContext(11103, "WebUi", "IncorrectAnswer", "Your answer is incorrect", new object[] { }, Severity.Info, innerException: innerException);
            }
            /// <summary>
            /// Info severity, code 11104. emailAddress is wrapped in square brackets: "ext" gives
            /// "You cannot send to [ext]; you can only send to internal users".
            /// </summary>
            public static MftContext YouCannotSendToExternalEmails(string emailAddress, Exception innerException = null)
            {
                return new MftContext(11104, "WebUi", "YouCannotSendToExternalEmails", "You cannot send to [{0}]; you can only send to internal users", new object[] { emailAddress }, Severity.Info, innerException: innerException);
            }
            /// <summary>
            /// Info severity, code 11105. A short status text.
            /// </summary>
            public static MftContext ContactNotActiveYet(Exception innerException = null)
            {
                return new MftContext(11105, "WebUi", "ContactNotActiveYet", "Contact not yet active", new object[] { }, Severity.Info, innerException: innerException);
            }
            /// <summary>
            /// Info severity, code 11106. A long fixed instruction with no placeholder for the
            /// address.
            /// </summary>
            public static MftContext RegisteredButNotActive(Exception innerException = null)
            {
                return new MftContext(11106, "WebUi", "RegisteredButNotActive", "You have been registered but your account was not activated yet. Please check your inbox for account activation and click the activation link", new object[] { }, Severity.Info, innerException: innerException);
            }
            /// <summary>
            /// Info severity, code 11107. The text, "Contact Listing", differs from the name
            /// ListAllContacts.
            /// </summary>
            public static MftContext ListAllContacts(Exception innerException = null)
            {
                return new MftContext(11107, "WebUi", "ListAllContacts", "Contact Listing", new object[] { }, Severity.Info, innerException: innerException);
            }
            /// <summary>
            /// Info severity, code 11108. The enum key EmailAddress (17129) gives "Email Address"
            /// under its own code.
            /// </summary>
            public static MftContext EmailAddress(Exception innerException = null)
            {
                return new MftContext(11108, "WebUi", "EmailAddress", "Email address", new object[] { }, Severity.Info, innerException: innerException);
            }
            /// <summary>
            /// Info severity, code 11109. Its text matches the name exactly.
            /// </summary>
            public static MftContext Owned(Exception innerException = null)
            {
                return new MftContext(11109, "WebUi", "Owned", "Owned", new object[] { }, Severity.Info, innerException: innerException);
            }
            /// <summary>
            /// Info severity, code 11110. The link label referred to by ResetExpired's text
            /// (11122).
            /// </summary>
            public static MftContext ForgotPassword(Exception innerException = null)
            {
                return new MftContext(11110, "WebUi", "ForgotPassword", "Forgot Password", new object[] { }, Severity.Info, innerException: innerException);
            }
            /// <summary>
            /// Info severity, code 11111. The text is "User name"; the enum key UserName (17159)
            /// gives "Username" instead.
            /// </summary>
            public static MftContext Username(Exception innerException = null)
            {
                return new MftContext(11111, "WebUi", "Username", "User name", new object[] { }, Severity.Info, innerException: innerException);
            }
            /// <summary>
            /// Info severity, code 11112. A label for the external-provider sign-in choice.
            /// </summary>
            public static MftContext OpenIdAuthentication(Exception innerException = null)
            {
                return new MftContext(11112, "WebUi", "OpenIdAuthentication", "OpenId authentication", new object[] { }, Severity.Info, innerException: innerException);
            }
            /// <summary>
            /// Info severity, code 11113. The title matching PasswordChanged (11116).
            /// </summary>
            public static MftContext PasswordChangedTitle(Exception innerException = null)
            {
                return new MftContext(11113, "WebUi", "PasswordChangedTitle", "Password Changed", new object[] { }, Severity.Info, innerException: innerException);
            }
            /// <summary>
            /// Info severity, code 11114. The alternative to UseOpenId (11033).
            /// </summary>
            public static MftContext UseDatabaseAuthentication(Exception innerException = null)
            {
                return new MftContext(11114, "WebUi", "UseDatabaseAuthentication", "Use database authentication", new object[] { }, Severity.Info, innerException: innerException);
            }
            /// <summary>
            /// Info severity, code 11115. A separate label from LogOn (11013), with different text.
            /// </summary>
            public static MftContext Login(Exception innerException = null)
            {
                return new MftContext(11115, "WebUi", "Login", "Login", new object[] { }, Severity.Info, innerException: innerException);
            }
            /// <summary>
            /// Info severity, code 11116. The body text under PasswordChangedTitle.
            /// </summary>
            public static MftContext PasswordChanged(Exception innerException = null)
            {
                return new MftContext(11116, "WebUi", "PasswordChanged", "Your password has been changed", new object[] { }, Severity.Info, innerException: innerException);
            }
            /// <summary>
            /// Info severity, code 11117. A title; the enum key PasswordReset (17036) gives a
            /// lower-case variant.
            /// </summary>
            public static MftContext PasswordReset(Exception innerException = null)
            {
                return new MftContext(11117, "WebUi", "PasswordReset", "Password Reset", new object[] { }, Severity.Info, innerException: innerException);
            }
            /// <summary>
            /// Info severity, code 11118. A confirmation with no placeholder for the address.
            /// </summary>
            public static MftContext ResetLinkSentToYou(Exception innerException = null)
            {
                return new MftContext(11118, "WebUi", "ResetLinkSentToYou", "A password reset link was sent to your email address.", new object[] { }, Severity.Info, innerException: innerException);
            }
            /// <summary>
            /// Info severity, code 11119. An action label.
            /// </summary>
            public static MftContext ResetPassword(Exception innerException = null)
            {
                return new MftContext(11119, "WebUi", "ResetPassword", "Reset password", new object[] { }, Severity.Info, innerException: innerException);
            }
            /// <summary>
            /// Info severity, code 11120. An action label.
            /// </summary>
            public static MftContext ChangePassword(Exception innerException = null)
            {
                return new MftContext(11120, "WebUi", "ChangePassword", "Change password", new object[] { }, Severity.Info, innerException: innerException);
            }
            /// <summary>
            /// Info severity, code 11121. The title matching ResetExpired (11122).
            /// </summary>
            public static MftContext ResetExpiredTitle(Exception innerException = null)
            {
                return new MftContext(11121, "WebUi", "ResetExpiredTitle", "Reset Expired", new object[] { }, Severity.Info, innerException: innerException);
            }
            /// <summary>
            /// Info severity, code 11122. The body text; it tells the reader to use the link
            /// labelled by ForgotPassword.
            /// </summary>
            public static MftContext ResetExpired(Exception innerException = null)
            {
                return new MftContext(11122, "WebUi", "ResetExpired", "This page has expired. In order to reset your password please go to login page and click forgot password", new object[] { }, Severity.Info, innerException: innerException);
            }
            /// <summary>
            /// Info severity, code 11123. A heading for the question step.
            /// </summary>
            public static MftContext SecurityQuestion(Exception innerException = null)
            {
                return new MftContext(11123, "WebUi", "SecurityQuestion", "Security Question", new object[] { }, Severity.Info, innerException: innerException);
            }
            /// <summary>
            /// Info severity, code 11124. Fixed instruction text; the question itself is shown
            /// separately.
            /// </summary>
            public static MftContext AnswerTheQuestion(Exception innerException = null)
            {
                return new MftContext(11124, "WebUi", "AnswerTheQuestion", "In order to reset your password please answer the security question below", new object[] { }, Severity.Info, innerException: innerException);
            }
            /// <summary>
            /// Info severity, code 11125. A field label; IncorrectAnswer (11103) is the feedback
            /// for it.
            /// </summary>
            public static MftContext YourAnswer(Exception innerException = null)
            {
                return new MftContext(11125, "WebUi", "YourAnswer", "Your answer", new object[] { }, Severity.Info, innerException: innerException);
            }
            /// <summary>
            /// Info severity, code 11126. A navigation label.
            /// </summary>
            public static MftContext Next(Exception innerException = null)
            {
                return new MftContext(11126, "WebUi", "Next", "Next", new object[] { }, Severity.Info, innerException: innerException);
            }
            /// <summary>
            /// Info severity, code 11127. An action label.
            /// </summary>
            public static MftContext Upload(Exception innerException = null)
            {
                return new MftContext(11127, "WebUi", "Upload", "Upload", new object[] { }, Severity.Info, innerException: innerException);
            }
            /// <summary>
            /// Info severity, code 11128. Progress text: "Attaching file", not a literal rendering
            /// of the name.
            /// </summary>
            public static MftContext UploadingFile(Exception innerException = null)
            {
                return new MftContext(11128, "WebUi", "UploadingFile", "Attaching file", new object[] { }, Severity.Info, innerException: innerException);
            }
            /// <summary>
            /// Info severity, code 11129. An action label.
            /// </summary>
            public static MftContext Submit(Exception innerException = null)
            {
                return new MftContext(11129, "WebUi", "Submit", "Submit", new object[] { }, Severity.Info, innerException: innerException);
            }
            /// <summary>
            /// Info severity, code 11130. Progress text matching UploadingFile (11128).
            /// </summary>
            public static MftContext RemovingFile(Exception innerException = null)
            {
                return new MftContext(11130, "WebUi", "RemovingFile", "Removing file", new object[] { }, Severity.Info, innerException: innerException);
            }
            /// <summary>
            /// Info severity, code 11131. An action label.
            /// </summary>
            public static MftContext Remove(Exception innerException = null)
            {
                return new MftContext(11131, "WebUi", "Remove", "Remove", new object[] { }, Severity.Info, innerException: innerException);
            }
            /// <summary>
            /// Info severity, code 11132. Info severity although the text reports an error; the
            /// Error-level log entries are the separate 11145 and 11146 factories.
            /// </summary>
            public static MftContext ErrorUploadingFile(Exception innerException = null)
            {
                return new MftContext(11132, "WebUi", "ErrorUploadingFile", "Error uploading file", new object[] { }, Severity.Info, innerException: innerException);
            }
            /// <summary>
            /// Info severity, code 11133. The removal counterpart of ErrorUploadingFile, also at
            /// Info.
            /// </summary>
            public static MftContext ErrorRemovingFile(Exception innerException = null)
            {
                return new MftContext(11133, "WebUi", "ErrorRemovingFile", "Error removing file", new object[] { }, Severity.Info, innerException: innerException);
            }
            /// <summary>
            /// Info severity, code 11134. A prompt label.
            /// </summary>
            public static MftContext AttachAFile(Exception innerException = null)
            {
                return new MftContext(11134, "WebUi", "AttachAFile", "Attach a file", new object[] { }, Severity.Info, innerException: innerException);
            }
            /// <summary>
            /// Info severity, code 11135. A bare label; UseOpenId and OpenIdAuthentication are
            /// longer forms.
            /// </summary>
            public static MftContext OpenId(Exception innerException = null)
            {
                return new MftContext(11135, "WebUi", "OpenId", "OpenId", new object[] { }, Severity.Info, innerException: innerException);
            }
            /// <summary>
            /// Info severity, code 11136. The enum key UserActionSend (17099) gives the same text
            /// under a different code.
            /// </summary>
            public static MftContext Send(Exception innerException = null)
            {
                return new MftContext(11136, "WebUi", "Send", "Send", new object[] { }, Severity.Info, innerException: innerException);
            }
            /// <summary>
            /// Info severity, code 11137. The enum key UserActionDiscard shows "Reset" instead.
            /// </summary>
            public static MftContext Discard(Exception innerException = null)
            {
                return new MftContext(11137, "WebUi", "Discard", "Discard", new object[] { }, Severity.Info, innerException: innerException);
            }
            /// <summary>
            /// Info severity, code 11138. The text is "Log in"; DatabaseAuthenticationWithCompany
            /// (11139) appends a company name: "Sales" gives "Log in to Sales".
            /// </summary>
            public static MftContext DatabaseAuthentication(Exception innerException = null)
            {
                return new MftContext(11138, "WebUi", "DatabaseAuthentication", "Log in", new object[] { }, Severity.Info, innerException: innerException);
            }
            /// <summary>
            /// Info severity, code 11139. companyName fills {0}; the shorter form without a company
            /// is DatabaseAuthentication (11138).
            /// </summary>
            public static MftContext DatabaseAuthenticationWithCompany(string companyName, Exception innerException = null)
            {
                return new MftContext(11139, "WebUi", "DatabaseAuthenticationWithCompany", "Log in to {0}", new object[] { companyName }, Severity.Info, innerException: innerException);
            }
            /// <summary>
            /// Info severity, code 11140. Covers both fields at once, unlike the separate 11009 and
            /// 11010 prompts.
            /// </summary>
            public static MftContext UsernameAndPasswordRequired(Exception innerException = null)
            {
                return new MftContext(11140, "WebUi", "UsernameAndPasswordRequired", "Please enter your username and password", new object[] { }, Severity.Info, innerException: innerException);
            }
            /// <summary>
            /// Info severity, code 11141. A label; the enum key UploadFailure (17157) holds a
            /// longer setting text.
            /// </summary>
            public static MftContext UploadFailure(Exception innerException = null)
            {
                return new MftContext(11141, "WebUi", "UploadFailure", "Upload failure", new object[] { }, Severity.Info, innerException: innerException);
            }
            /// <summary>
            /// Info severity, code 11142. A confirmation question for the Delete label (11054).
            /// </summary>
            public static MftContext ConfirmDeleteWidget(Exception innerException = null)
            {
                return new MftContext(11142, "WebUi", "ConfirmDeleteWidget", "Are you sure you want to delete this widget?", new object[] { }, Severity.Info, innerException: innerException);
            }
            /// <summary>
            /// Info severity, code 11143. An action label.
            /// </summary>
            public static MftContext ResendInvitation(Exception innerException = null)
            {
                return new MftContext(11143, "WebUi", "ResendInvitation", "Resend Invitation", new object[] { }, Severity.Info, innerException: innerException);
            }
            /// <summary>
            /// Two overloads share the name FailedToDeleteFile, and C# picks one by its arguments:
            /// (name, id) gets 11144 with a transfer id in the text, while (path) or (path, ex)
            /// with ex an Exception binds to the one-string overload at 11146, because an Exception
            /// cannot fill the string transferId.
            /// </summary>
            public static MftContext FailedToDeleteFile(string fileName, string transferId, Exception innerException = null)
            {
                return new MftContext(11144, "WebUi", "FailedToDeleteFile", "Failed to delete physical file {0} for transfer id {1}", new object[] { fileName, transferId }, Severity.Error, innerException: innerException);
            }
            /// <summary>
            /// Error severity, code 11145, with fixed text. The exception caught while saving the
            /// file is passed as innerException.
            /// </summary>
            public static MftContext UnexpectedErrorWhileSavingFileToDiskAndToTransfer(Exception innerException = null)
            {
                return new MftContext(11145, "WebUi", "UnexpectedErrorWhileSavingFileToDiskAndToTransfer", "Unexpected exception caught while saving file to disk and adding it to FT", new object[] { }, Severity.Error, innerException: innerException);
            }
            /// <summary>
            /// Error severity, code 11146. filePath fills {0}: "/tmp/a.bin" gives "Unable to delete
            /// physical file /tmp/a.bin".
            /// </summary>
            public static MftContext FailedToDeleteFile(string filePath, Exception innerException = null)
            {
                return new MftContext(11146, "WebUi", "FailedToDeleteFile", "Unable to delete physical file {0}", new object[] { filePath }, Severity.Error, innerException: innerException);
            }
            /// <summary>
            /// Error severity, code 11147. The general form for a delete that failed unexpectedly,
            /// with no file named.
            /// </summary>
            public static MftContext UnexpectedErrorWhileDeletingFile(Exception innerException = null)
            {
                return new MftContext(11147, "WebUi", "UnexpectedErrorWhileDeletingFile", "Unexpected exception caught while attempting to delete physical file", new object[] { }, Severity.Error, innerException: innerException);
            }
            /// <summary>
            /// Error severity, code 11148, with fixed text; which action failed is not part of the
            /// message.
            /// </summary>
            public static MftContext ExchangeActionFailed(Exception innerException = null)
            {
                return new MftContext(11148, "WebUi", "ExchangeActionFailed", "Exchange action failed", new object[] { }, Severity.Error, innerException: innerException);
            }
            /// <summary>
            /// Error severity, code 11149. The exception from the state change goes in
            /// innerException.
            /// </summary>
            public static MftContext UnexpectedErrorWhileChangingAgentState(Exception innerException = null)
            {
                return new MftContext(11149, "WebUi", "UnexpectedErrorWhileChangingAgentState", "Exception while executing Exchange Agent state change", new object[] { }, Severity.Error, innerException: innerException);
            }
            /// <summary>
            /// One of two UnexpectedErrorInAction overloads. This one takes only the action name,
            /// under 11150: "Save" gives "...while executing Save action". A call with ("Save", ex)
            /// binds here, because an Exception cannot fill the string controller.
            /// </summary>
            public static MftContext UnexpectedErrorInAction(string actionName, Exception innerException = null)
            {
                return new MftContext(11150, "WebUi", "UnexpectedErrorInAction", "Unexpected exception caught while executing {0} action", new object[] { actionName }, Severity.Error, innerException: innerException);
            }
            /// <summary>
            /// The pattern places controller before action even though actionName comes first in
            /// the array: ("Save", "Home") gives "...executing action Home.Save". Code 11151.
            /// </summary>
            public static MftContext UnexpectedErrorInAction(string actionName, string controller, Exception innerException = null)
            {
                return new MftContext(11151, "WebUi", "UnexpectedErrorInAction", "Unexpected exception caught while executing action {1}.{0}", new object[] { actionName, controller }, Severity.Error, innerException: innerException);
            }

            /// <summary>
            /// Error severity, code 11152. whatIsNull fills {0}: "request" gives "request is null".
            /// </summary>
            public static MftContext NullException(string whatIsNull, Exception innerException = null)
            {
                return new MftContext(11152, "WebUi", "NullException", "{0} is null", new object[] { whatIsNull }, Severity.Error, innerException: innerException);
            }

            /// <summary>
            /// Error severity, code 11153, with fixed text; the file is not named.
            /// </summary>
            public static MftContext FailedToServeFileStream(Exception innerException = null)
            {
                return new MftContext(11153, "WebUi", "FailedToServeFileStream", "Failed to serve file stream", new object[] { }, Severity.Error, innerException: innerException);
            }

            /// <summary>
            /// Error severity, code 11154. Fixed text that names neither the user nor the message.
            /// </summary>
            public static MftContext UserHasNoRightsOverMessage(Exception innerException = null)
            {
                return new MftContext(11154, "WebUi", "UserHasNoRightsOverMessage", "User has no rights over this message", new object[] { }, Severity.Error, innerException: innerException);
            }

            /// <summary>
            /// Error severity, code 11155. OutOfMemoryIn (11156) adds a location.
            /// </summary>
            public static MftContext OutOfMemory(Exception innerException = null)
            {
                return new MftContext(11155, "WebUi", "OutOfMemory", "Out of memory", new object[] { }, Severity.Error, innerException: innerException);
            }

            /// <summary>
            /// Error severity, code 11156. location fills {0}: "Upload" gives "Out of memory in
            /// Upload".
            /// </summary>
            public static MftContext OutOfMemoryIn(string location, Exception innerException = null)
            {
                return new MftContext(11156, "WebUi", "OutOfMemoryIn", "Out of memory in {0}", new object[] { location }, Severity.Error, innerException: innerException);
            }

            /// <summary>
            /// Error severity, code 11157. Same pattern as the top-level UnexpectedErrorIn (10003)
            /// but in section "WebUi".
            /// </summary>
            public static MftContext UnexpectedErrorIn(string location, Exception innerException = null)
            {
                return new MftContext(11157, "WebUi", "UnexpectedErrorIn", "Unexpected error in {0}", new object[] { location }, Severity.Error, innerException: innerException);
            }
            /// <summary>
            /// Error severity, code 11158. Same pattern as ForDataLayer.MissingTemplateId (10212);
            /// the id is taken as a string.
            /// </summary>
            public static MftContext TemplateDoesNotExist(string templateId, Exception innerException = null)
            {
                return new MftContext(11158, "WebUi", "TemplateDoesNotExist", "Template with id={0} does not exist", new object[] { templateId }, Severity.Error, innerException: innerException);
            }

            /// <summary>
            /// fileName is quoted and path is in parentheses: ("a.pdf", "/data/a.pdf") gives
            /// "Failed to physically remove file 'a.pdf' (/data/a.pdf)". Error severity, code
            /// 11159.
            /// </summary>
            public static MftContext PhysicalFileRemovalFailed(string fileName, string path, Exception innerException = null)
            {
                return new MftContext(11159, "WebUi", "PhysicalFileRemovalFailed", "Failed to physically remove file '{0}' ({1})", new object[] { fileName, path }, Severity.Error, innerException: innerException);
            }

            /// <summary>
            /// From 11160 to 11182 the labels use Hint severity instead of Info; 11183 and later
            /// return to Info or Error.
            /// </summary>
            public static MftContext ExpirationTab(Exception innerException = null)
            {
                return new MftContext(11160, "WebUi", "ExpirationTab", "Expiration", new object[] { }, Severity.Hint, innerException: innerException);
            }

            /// <summary>
            /// Hint severity, code 11161. Its text matches the name exactly.
            /// </summary>
            public static MftContext Details(Exception innerException = null)
            {
                return new MftContext(11161, "WebUi", "Details", "Details", new object[] { }, Severity.Hint, innerException: innerException);
            }

            /// <summary>
            /// Hint severity, code 11162. A label; the remaining time itself is shown outside this
            /// pattern.
            /// </summary>
            public static MftContext RemainingTime(Exception innerException = null)
            {
                return new MftContext(11162, "WebUi", "RemainingTime", "Remaining Time", new object[] { }, Severity.Hint, innerException: innerException);
            }

            /// <summary>
            /// Hint severity, code 11163. The enum key Expired (17022) has the same text.
            /// </summary>
            public static MftContext Expired(Exception innerException = null)
            {
                return new MftContext(11163, "WebUi", "Expired", "Expired", new object[] { }, Severity.Hint, innerException: innerException);
            }

            /// <summary>
            /// Hint severity, code 11164. A label next to RemainingDownloads (11030).
            /// </summary>
            public static MftContext AvailableDownloads(Exception innerException = null)
            {
                return new MftContext(11164, "WebUi", "AvailableDownloads", "Available Downloads", new object[] { }, Severity.Hint, innerException: innerException);
            }

            /// <summary>
            /// Hint severity, code 11165. A lower-case fragment that follows a number shown outside
            /// the pattern.
            /// </summary>
            public static MftContext PerRecipientEstimated(Exception innerException = null)
            {
                return new MftContext(11165, "WebUi", "PerRecipientEstimated", "per recipient (estimated)", new object[] { }, Severity.Hint, innerException: innerException);
            }

            /// <summary>
            /// Hint severity, code 11166. A notice for an empty selection.
            /// </summary>
            public static MftContext NoItemsSelected(Exception innerException = null)
            {
                return new MftContext(11166, "WebUi", "NoItemsSelected", "No items selected", new object[] { }, Severity.Hint, innerException: innerException);
            }

            /// <summary>
            /// Hint severity, code 11167. A section heading; ExpirationTab (11160) is the shorter
            /// tab label.
            /// </summary>
            public static MftContext ExpirationSettings(Exception innerException = null)
            {
                return new MftContext(11167, "WebUi", "ExpirationSettings", "Expiration Settings", new object[] { }, Severity.Hint, innerException: innerException);
            }

            /// <summary>
            /// Hint severity, code 11168. A fixed confirmation question with no count of the
            /// selected items.
            /// </summary>
            public static MftContext OutboxDeleteConfirmationMessage(Exception innerException = null)
            {
                return new MftContext(11168, "WebUi", "OutboxDeleteConfirmationMessage", "Are you sure you want to delete selected items? All recipients will be denied access to them", new object[] { }, Severity.Hint, innerException: innerException);
            }

            /// <summary>
            /// Hint severity, code 11169. ThankYou (11171) is a separate, longer form.
            /// </summary>
            public static MftContext Thanks(Exception innerException = null)
            {
                return new MftContext(11169, "WebUi", "Thanks", "Thanks", new object[] { }, Severity.Hint, innerException: innerException);
            }

            /// <summary>
            /// Hint severity, code 11170. A confirmation with no placeholder.
            /// </summary>
            public static MftContext YourMessageSent(Exception innerException = null)
            {
                return new MftContext(11170, "WebUi", "YourMessageSent", "Your message has been sent", new object[] { }, Severity.Hint, innerException: innerException);
            }

            /// <summary>
            /// Hint severity, code 11171. A variant of Thanks (11169).
            /// </summary>
            public static MftContext ThankYou(Exception innerException = null)
            {
                return new MftContext(11171, "WebUi", "ThankYou", "Thank you", new object[] { }, Severity.Hint, innerException: innerException);
            }

            /// <summary>
            /// Hint severity, code 11172. A link label.
            /// </summary>
            public static MftContext SendNewMessage(Exception innerException = null)
            {
                return new MftContext(11172, "WebUi", "SendNewMessage", "Send a new message", new object[] { }, Severity.Hint, innerException: innerException);
            }

            /// <summary>
            /// Hint severity, code 11173. The short title matching SessionExpiredDetailed (11174).
            /// </summary>
            public static MftContext SessionExpired(Exception innerException = null)
            {
                return new MftContext(11173, "WebUi", "SessionExpired", "Session expired", new object[] { }, Severity.Hint, innerException: innerException);
            }

            /// <summary>
            /// Hint severity, code 11174. The body text under SessionExpired.
            /// </summary>
            public static MftContext SessionExpiredDetailed(Exception innerException = null)
            {
                return new MftContext(11174, "WebUi", "SessionExpiredDetailed", "We are sorry but your session has expired", new object[] { }, Severity.Hint, innerException: innerException);
            }

            /// <summary>
            /// Hint severity, code 11175. A section heading.
            /// </summary>
            public static MftContext MessageDetails(Exception innerException = null)
            {
                return new MftContext(11175, "WebUi", "MessageDetails", "Message details", new object[] { }, Severity.Hint, innerException: innerException);
            }

            /// <summary>
            /// Hint severity, code 11176. The enum key FromName (17028) gives "From name" under its
            /// own code.
            /// </summary>
            public static MftContext FromName(Exception innerException = null)
            {
                return new MftContext(11176, "WebUi", "FromName", "From (name)", new object[] { }, Severity.Hint, innerException: innerException);
            }

            /// <summary>
            /// Hint severity, code 11177. The enum key FromEmail (17027) gives "From email" under
            /// its own code.
            /// </summary>
            public static MftContext FromEmail(Exception innerException = null)
            {
                return new MftContext(11177, "WebUi", "FromEmail", "From (email)", new object[] { }, Severity.Hint, innerException: innerException);
            }

            /// <summary>
            /// Hint severity, code 11178. A heading; Files (11025) is a separate label.
            /// </summary>
            public static MftContext Attachments(Exception innerException = null)
            {
                return new MftContext(11178, "WebUi", "Attachments", "Attachments", new object[] { }, Severity.Hint, innerException: innerException);
            }

            /// <summary>
            /// Hint severity, code 11179. The 1GB figure appears only as literal text, so any
            /// change to a size limit must also be made here for the message to match.
            /// </summary>
            public static MftContext AttachUpToFileLimit(Exception innerException = null)
            {
                return new MftContext(11179, "WebUi", "AttachUpToFileLimit", "Please attach files up to 1GB each", new object[] { }, Severity.Hint, innerException: innerException);
            }

            /// <summary>
            /// Hint severity, code 11180. A lower-case unit text without a number placeholder, so
            /// the count is placed beside it outside this pattern.
            /// </summary>
            public static MftContext Days(Exception innerException = null)
            {
                return new MftContext(11180, "WebUi", "Days", "days", new object[] { }, Severity.Hint, innerException: innerException);
            }

            /// <summary>
            /// Hint severity, code 11181. A unit text like Days, again without a placeholder for
            /// the count.
            /// </summary>
            public static MftContext DownloadsPerRecipient(Exception innerException = null)
            {
                return new MftContext(11181, "WebUi", "DownloadsPerRecipient", "downloads/recipient", new object[] { }, Severity.Hint, innerException: innerException);
            }
            /// <summary>
            /// Hint severity, code 11182, the last Hint label in this run.
            /// </summary>
            public static MftContext SendUploadNotification(Exception innerException = null)
            {
                return new MftContext(11182, "WebUi", "SendUploadNotification", "Send upload notification", new object[] { }, Severity.Hint, innerException: innerException);
            }

            /// <summary>
            /// Info severity, code 11183. A refusal notice with no rule name in the text.
            /// </summary>
            public static MftContext UnableToDuplicateTempRule(Exception innerException = null)
            {
                return new MftContext(11183, "WebUi", "UnableToDuplicateTempRule", "Unable to duplicate a temporary rule", new object[] { }, Severity.Info, innerException: innerException);
            }

            /// <summary>
            /// Info severity, code 11184. The web application's startup marker.
            /// </summary>
            public static MftContext StartingApplication(Exception innerException = null)
            {
                return new MftContext(11184, "WebUi", "StartingApplication", "Starting Web Application", new object[] { }, Severity.Info, innerException: innerException);
            }

            /// <summary>
            /// Error severity, code 11185. recipientId is a string: "17" gives "Unexpected null
            /// download for recipient Id 17".
            /// </summary>
            public static MftContext MissingDownloadRecordForRecipient(string recipientId, Exception innerException = null)
            {
                return new MftContext(11185, "WebUi", "MissingDownloadRecordForRecipient", "Unexpected null download for recipient Id {0}", new object[] { recipientId }, Severity.Error, innerException: innerException);
            }
            /// <summary>
            /// Info severity, code 11186. The text ends with "is" and has no placeholder, so the
            /// count is added outside the pattern.
            /// </summary>
            public static MftContext TotalAttachmentCountIs(Exception innerException = null)
            {
                return new MftContext(11186, "WebUi", "TotalAttachmentCountIs", "Total attachment count is", new object[] { }, Severity.Info, innerException: innerException);
            }
            /// <summary>
            /// Info severity, code 11187, the last web UI code. Like 11186, the size value is added
            /// outside the pattern.
            /// </summary>
            public static MftContext AttachmentSizeIs(Exception innerException = null)
            {
                return new MftContext(11187, "WebUi", "AttachmentSizeIs", "Attachment size is", new object[] { }, Severity.Info, innerException: innerException);
            }
        }

        /// <summary>
        /// Agent contexts in section "Agent". The codes come in bands: 15000–15004 for the WCF
        /// service, 16000s for the service itself, 16100 for the database instance, 16200 for named
        /// pipes, 16300 for client requests and 16500–16535 for mail processing and notifications.
        /// </summary>
        public class ForAgent
        {
            /// <summary>
            /// Generic agent entry under 15000, at Hint severity, with the caller's message as the
            /// whole text.
            /// </summary>
            public static MftContext GenericContext(string message, Exception innerException = null)
            {
                return new MftContext(15000, "Agent", "GenericContext", "{0}", new object[] { message }, Severity.Hint, innerException: innerException);
            }

            /// <summary>
            /// Info severity, code 15001. Same text as ForUploadManager.StartingWcfService, but in
            /// section "Agent".
            /// </summary>
            public static MftContext StartingWcfService(Exception innerException = null)
            {
                return new MftContext(15001, "Agent", "StartingWcfService", "Starting WCF service", new object[] { }, Severity.Info, innerException: innerException);
            }

            /// <summary>
            /// Error severity. A call with only an exception, or with none, binds to this overload,
            /// because an Exception cannot fill the string currentState of the next one.
            /// </summary>
            public static MftContext StartingWcfServiceFailed(Exception innerException = null)
            {
                return new MftContext(15002, "Agent", "StartingWcfServiceFailed", "Starting WCF service failed", new object[] { }, Severity.Error, innerException: innerException);
            }

            /// <summary>
            /// Has the same code and name as the overload above and adds the state to the text:
            /// "Faulted" gives "Starting WCF service failed. The service is now Faulted".
            /// </summary>
            public static MftContext StartingWcfServiceFailed(string currentState, Exception innerException = null)
            {
                return new MftContext(15002, "Agent", "StartingWcfServiceFailed", "Starting WCF service failed. The service is now {0}", new object[] { currentState }, Severity.Error, innerException: innerException);
            }

            /// <summary>
            /// Info severity, code 15003. The failure entry for the same step is
            /// StoppingWcfServiceFailed (15004).
            /// </summary>
            public static MftContext StoppingWcfService(Exception innerException = null)
            {
                return new MftContext(15003, "Agent", "StoppingWcfService", "Stopping WCF service", new object[] { }, Severity.Info, innerException: innerException);
            }

            /// <summary>
            /// Error severity, code 15004, the last code in the WCF band.
            /// </summary>
            public static MftContext StoppingWcfServiceFailed(Exception innerException = null)
            {
                return new MftContext(15004, "Agent", "StoppingWcfServiceFailed", "Stopping WCF service failed", new object[] { }, Severity.Error, innerException: innerException);
            }
            #region Agent Service

            /// <summary>
            /// Code 16000 opens the service band, at Info severity; the failure entry is
            /// StartingAgentServiceFailed (16001).
            /// </summary>
            public static MftContext StartingAgentService(Exception innerException = null)
            {
                return new MftContext(16000, "Agent", "StartingAgentService", "Starting Agent service", new object[] { }, Severity.Info, innerException: innerException);
            }

            /// <summary>
            /// Error severity, code 16001, with fixed text; the cause travels in innerException.
            /// </summary>
            public static MftContext StartingAgentServiceFailed(Exception innerException = null)
            {
                return new MftContext(16001, "Agent", "StartingAgentServiceFailed", "Failed to start Agent Service", new object[] { }, Severity.Error, innerException: innerException);
            }

            /// <summary>
            /// Info severity, code 16002. The failure entry is StoppingAgentServiceFailed (16003).
            /// </summary>
            public static MftContext StoppingAgentService(Exception innerException = null)
            {
                return new MftContext(16002, "Agent", "StoppingAgentService", "Stopping Agent Service", new object[] { }, Severity.Info, innerException: innerException);
            }

            /// <summary>
            /// Error severity, code 16003.
            /// </summary>
            public static MftContext StoppingAgentServiceFailed(Exception innerException = null)
            {
                return new MftContext(16003, "Agent", "StoppingAgentServiceFailed", "Failed to stop Agent Service", new object[] { }, Severity.Error, innerException: innerException);
            }
            /// <summary>
            /// Error severity, code 16004. Fixed text saying the database path is missing from the
            /// registry; the registry key itself is not named.
            /// </summary>
            public static MftContext AgentESENTDataPathNotSet(Exception innerException = null)
            {
                return new MftContext(16004, "Agent", "AgentESENTDataPathNotSet", "ESENT Database path not set in registry", new object[] { }, Severity.Error, innerException: innerException);
            }
            #endregion

            #region ESENT database layer

            /// <summary>
            /// Info severity, code 16100. instanceName fills {0}: "Main" gives a line ending with
            /// "instance Main".
            /// </summary>
            public static MftContext InitESENTInstance(string instanceName, Exception innerException = null)
            {
                return new MftContext(16100, "Agent", "InitESENTInstance", "Initalizing ESENT database instance {0}", new object[] { instanceName }, Severity.Info, innerException: innerException);
            }

            /// <summary>
            /// Error severity, code 16101. The failure entry matching InitESENTInstance, with the
            /// same instanceName argument.
            /// </summary>
            public static MftContext InitESENTInstanceFailed(string instanceName, Exception innerException = null)
            {
                return new MftContext(16101, "Agent", "InitESENTInstanceFailed", "Failed to initalize ESENT database instance  {0}", new object[] { instanceName }, Severity.Error, innerException: innerException);
            }

            /// <summary>
            /// Info severity, code 16200. name fills {0} with the pipe being created.
            /// </summary>
            public static MftContext InitNamedPipe(string name, Exception innerException = null)
            {
                return new MftContext(16200, "Agent", "InitNamedPipe", "Creating Named Pipe instance  {0}", new object[] { name }, Severity.Info, innerException: innerException);
            }

            /// <summary>
            /// Error severity, code 16201. The failure entry matching InitNamedPipe.
            /// </summary>
            public static MftContext InitNamedPipeFailed(string name, Exception innerException = null)
            {
                return new MftContext(16201, "Agent", "InitNamedPipeFailed", "Failed to create Named Pipe instance  {0}", new object[] { name }, Severity.Error, innerException: innerException);
            }

            /// <summary>
            /// type and totalMilliseconds are both strings, so the caller chooses the number
            /// format: ("Upload", "12.5") gives "Client request Upload processed. Processing time:
            /// 12.5 ms".
            /// </summary>
            public static MftContext ClientRequestProcessed(string type, string totalMilliseconds, Exception innerException = null)
            {
                return new MftContext(16300, "Agent", "ClientRequestProcessed", "Client request {0} processed. Processing time: {1} ms", new object[] { type, totalMilliseconds }, Severity.Info, innerException: innerException);
            }

            /// <summary>
            /// Error severity, code 16301. The request type is not named in the text.
            /// </summary>
            public static MftContext ClientRequestProcessedFailed(Exception innerException = null)
            {
                return new MftContext(16301, "Agent", "ClientRequestProcessedFailed", "Client request failed", new object[] { }, Severity.Error, innerException: innerException);
            }

            #endregion

            /// <summary>
            /// Error severity, code 16500. Fixed text about the SMTP sink class that could not be
            /// created.
            /// </summary>
            public static MftContext AgentSinkCreateFailed(Exception innerException = null)
            {
                return new MftContext(16500, "Agent", "AgentSinkCreateFailed", "Failed to create SMTP sink class", new object[] { }, Severity.Error, innerException: innerException);
            }

            /// <summary>
            /// Error severity, code 16501. Loading the sink properties failed; the cause goes in
            /// innerException.
            /// </summary>
            public static MftContext AgentSinkLoadFailed(Exception innerException = null)
            {
                return new MftContext(16501, "Agent", "AgentSinkLoadFailed", "Failed to load SMTP sink properties", new object[] { }, Severity.Error, innerException: innerException);
            }

            /// <summary>
            /// Three arguments in order id, sender, subject: ("42", "sender", "Hi") gives
            /// "Processing email message (ID:42, Sender:sender, Subject:Hi)".
            /// </summary>
            public static MftContext AgentSinkProcess(string messageId, string sender, string subject, Exception innerException = null)
            {
                return new MftContext(16510, "Agent", "AgentSinkProcess", "Processing email message (ID:{0}, Sender:{1}, Subject:{2})", new object[] { messageId, sender, subject }, Severity.Info, innerException: innerException);
            }

            /// <summary>
            /// Info severity, not Error, code 16511. messagestatus fills {0} and the text ends with
            /// "Skipping", so the message is passed over rather than treated as a failure.
            /// </summary>
            public static MftContext AgentSinkProcessInvalidMsgStatus(string messagestatus, Exception innerException = null)
            {
                return new MftContext(16511, "Agent", "AgentSinkProcessInvalidMsgStatus", "Email message has an invalid status ({0}). Skipping", new object[] { messagestatus }, Severity.Info, innerException: innerException);
            }

            /// <summary>
            /// Info severity, code 16512. pickupFilename fills {0} to show which earlier pickup
            /// file already covered the message.
            /// </summary>
            public static MftContext AgentSinkAlreadyProcessed(string pickupFilename, Exception innerException = null)
            {
                return new MftContext(16512, "Agent", "AgentSinkAlreadyProcessed", "Email message has already been processed ({0}). Skipping", new object[] { pickupFilename }, Severity.Info, innerException: innerException);
            }

            /// <summary>
            /// Info severity, code 16513. recipient fills {0} with the journaling address that
            /// caused the skip.
            /// </summary>
            public static MftContext AgentSinkJournalingMessage(string recipient, Exception innerException = null)
            {
                return new MftContext(16513, "Agent", "AgentSinkJournalingMessage", "Email message has journaling recipient ({0}). Skipping", new object[] { recipient }, Severity.Info, innerException: innerException);
            }

            /// <summary>
            /// The C# literal "\\" yields one backslash, so ("HOST", "pipe1", "30") gives "Sending
            /// email message for processing to HOST\pipe1 (Timeout: 30 s)". All three arguments are
            /// strings.
            /// </summary>
            public static MftContext AgentSinkSendingRequest(string computerName, string pipeName, string timeoutSeconds, Exception innerException = null)
            {
                return new MftContext(16514, "Agent", "AgentSinkSendingRequest", "Sending email message for processing to {0}\\{1} (Timeout: {2} s)", new object[] { computerName, pipeName, timeoutSeconds }, Severity.Info, innerException: innerException);
            }

            /// <summary>
            /// Info severity, code 16515. numberOfCopies is a string: "3" gives "Forking email
            /// message into 3 copies".
            /// </summary>
            public static MftContext AgentSinkForkingMessage(string numberOfCopies, Exception innerException = null)
            {
                return new MftContext(16515, "Agent", "AgentSinkForkingMessage", "Forking email message into {0} copies", new object[] { numberOfCopies }, Severity.Info, innerException: innerException);
            }

            /// <summary>
            /// Info severity, code 16516. Reports that the message is left as it was.
            /// </summary>
            public static MftContext AgentSinkNoModification(Exception innerException = null)
            {
                return new MftContext(16516, "Agent", "AgentSinkNoModification", "No email message modifications. Skipping", new object[] { }, Severity.Info, innerException: innerException);
            }

            /// <summary>
            /// Error severity, code 16517, although the text also says "Skipping". The timeout
            /// value itself is given in AgentSinkSendingRequest.
            /// </summary>
            public static MftContext AgentSinkProcessTimeout(Exception innerException = null)
            {
                return new MftContext(16517, "Agent", "AgentSinkProcessTimeout", "Timeout while waiting for email message processing result. Skipping", new object[] { }, Severity.Error, innerException: innerException);
            }

            /// <summary>
            /// Error severity, code 16518, with fixed text; the message being processed is not
            /// named.
            /// </summary>
            public static MftContext AgentSinkOutOfMemory(Exception innerException = null)
            {
                return new MftContext(16518, "Agent", "AgentSinkOutOfMemory", "Out of memory while processing email message. Skipping", new object[] { }, Severity.Error, innerException: innerException);
            }

            /// <summary>
            /// Error severity, code 16519. The general failure entry for mail processing.
            /// </summary>
            public static MftContext AgentSinkGenericError(Exception innerException = null)
            {
                return new MftContext(16519, "Agent", "AgentSinkGenericError", "Error occured while processing email message", new object[] { }, Severity.Error, innerException: innerException);
            }
            /// <summary>
            /// Info severity, code 16520. totalMilliseconds is a string: "85" gives "Email message
            /// processed in 85 ms".
            /// </summary>
            public static MftContext AgentSinkProcessed(string totalMilliseconds, Exception innerException = null)
            {
                return new MftContext(16520, "Agent", "AgentSinkProcessed", "Email message processed in {0} ms", new object[] { totalMilliseconds }, Severity.Info, innerException: innerException);
            }

            /// <summary>
            /// Info severity, code 16521. recipients fills {0} and fileName fills {1}; both are
            /// strings, so a list of recipients must be joined by the caller.
            /// </summary>
            public static MftContext AgentSinkResubmit(string recipients, string fileName, Exception innerException = null)
            {
                return new MftContext(16521, "Agent", "AgentSinkResubmit", "Resubmitting email message to {0} via pickup file ({1}.", new object[] { recipients, fileName }, Severity.Info, innerException: innerException);
            }

            /// <summary>
            /// Info severity, code 16522. recipients fills {0} for a message passed on unchanged.
            /// </summary>
            public static MftContext AgentSinkSubmit(string recipients, Exception innerException = null)
            {
                return new MftContext(16522, "Agent", "AgentSinkSubmit", "Submitted unmodified email message to {0}", new object[] { recipients }, Severity.Info, innerException: innerException);
            }

            /// <summary>
            /// Error severity, code 16523. The pickup path setting was not found.
            /// </summary>
            public static MftContext AgentSinkNoPickupFolder(Exception innerException = null)
            {
                return new MftContext(16523, "Agent", "AgentSinkNoPickupFolder", "Pickup Path property not configured", new object[] { }, Severity.Error, innerException: innerException);
            }

            /// <summary>
            /// Error severity, code 16524. Fixed text for a missing client response.
            /// </summary>
            public static MftContext AgentSinkClientResponseNull(Exception innerException = null)
            {
                return new MftContext(16524, "Agent", "AgentSinkClientResponseNull", "Client response is null", new object[] { }, Severity.Error, innerException: innerException);
            }

            /// <summary>
            /// Info severity, code 16525. ClosingAgentWcf (16532) is the entry for the closing
            /// step.
            /// </summary>
            public static MftContext OpeningWcf(Exception innerException = null)
            {
                return new MftContext(16525, "Agent", "OpeningWcf", "Opening WCF", new object[] { }, Severity.Info, innerException: innerException);
            }

            /// <summary>
            /// Info severity, code 16526.
            /// </summary>
            public static MftContext InitializingAgent(Exception innerException = null)
            {
                return new MftContext(16526, "Agent", "InitializingAgent", "Initializing agent", new object[] { }, Severity.Info, innerException: innerException);
            }

            /// <summary>
            /// Info severity, code 16527. Comes before SendingNotificationToServer (16528) in its
            /// text's order of events.
            /// </summary>
            public static MftContext PrepairingToSendNotificationToServer(Exception innerException = null)
            {
                return new MftContext(16527, "Agent", "PrepairingToSendNotificationToServer", "Prepairing thread to send notification to server", new object[] { }, Severity.Info, innerException: innerException);
            }

            /// <summary>
            /// Info severity, code 16528. Failure entries for this step are ServerNotAlive (16530)
            /// and UnableToSendNotificationToServer (16531).
            /// </summary>
            public static MftContext SendingNotificationToServer(Exception innerException = null)
            {
                return new MftContext(16528, "Agent", "SendingNotificationToServer", "Sending notification to server", new object[] { }, Severity.Info, innerException: innerException);
            }

            /// <summary>
            /// Info severity, code 16529. values is a single preformatted string: "id=7" gives
            /// "Notification info: id=7".
            /// </summary>
            public static MftContext NotificationInfo(string values, Exception innerException = null)
            {
                return new MftContext(16529, "Agent", "NotificationInfo", "Notification info: {0}", new object[] { values }, Severity.Info, innerException: innerException);
            }

            /// <summary>
            /// Error severity, code 16530. Fixed text naming no server.
            /// </summary>
            public static MftContext ServerNotAlive(Exception innerException = null)
            {
                return new MftContext(16530, "Agent", "ServerNotAlive", "Server is not alive", new object[] { }, Severity.Error, innerException: innerException);
            }

            /// <summary>
            /// Error severity, code 16531. The cause travels in innerException.
            /// </summary>
            public static MftContext UnableToSendNotificationToServer(Exception innerException = null)
            {
                return new MftContext(16531, "Agent", "UnableToSendNotificationToServer", "Unable to send notification to server", new object[] { }, Severity.Error, innerException: innerException);
            }

            /// <summary>
            /// Info severity, code 16532. The failure entry for the same step is AgentWcfStopFailed
            /// (16533).
            /// </summary>
            public static MftContext ClosingAgentWcf(Exception innerException = null)
            {
                return new MftContext(16532, "Agent", "ClosingAgentWcf", "Closing agent WCF", new object[] { }, Severity.Info, innerException: innerException);
            }

            /// <summary>
            /// Error severity, code 16533. The text announces that the service is being aborted
            /// after the normal stop failed.
            /// </summary>
            public static MftContext AgentWcfStopFailed(Exception innerException = null)
            {
                return new MftContext(16533, "Agent", "AgentWcfStopFailed", "Failed to stop agent WCF. Aborting…", new object[] { }, Severity.Error, innerException: innerException);
            }
            /// <summary>
            /// Error severity, code 16534. The offending template type is not included in the text.
            /// </summary>
            public static MftContext InvalidTemplateType(Exception innerException = null)
            {
                return new MftContext(16534, "Agent", "InvalidTemplateType", "Invalid template type", new object[] { }, Severity.Error, innerException: innerException);
            }

            /// <summary>
            /// Hint severity, code 16535. subject and output fill {0} and {1}: ("Report", "a.pdf,
            /// b.pdf") gives "Rendering file list for message Report: a.pdf, b.pdf".
            /// </summary>
            public static MftContext RenderFileList(string subject, string output, Exception innerException = null)
            {
                return new MftContext(16535, "Agent", "RenderFileList", "Rendering file list for message {0}: {1}", new object[] { subject, output }, Severity.Hint, innerException: innerException);
            }


        }

        /// <summary>
        /// Display texts for enum values under section "Enum", codes 17000–17189, plus a code-0
        /// fallback for values with no entry.
        /// </summary>
        public class ForEnum
        {
            /// <summary>
            /// Looks up a display context for any value. It first tries the key prefix plus value
            /// text, then the bare value text. For example, an enum type named ConditionType with
            /// the value AttachmentCount first tries "ConditionTypeAttachmentCount" and gets 17121.
            /// enumVal must not be null, because its GetType is called when no prefix is given and
            /// its ToString is always called.
            /// </summary>
            public static MftContext Enum(object enumVal, string prefix = null)
            {
                MftContext result = null;

                // With no prefix given, the runtime type's short name is used, without its
                // namespace. Passing "RuleDirection" as the prefix with a value ExternallySent
                // builds the key "RuleDirectionExternallySent" (17149) whatever the value's type
                // is called.
                prefix = prefix ?? enumVal.GetType().Name;

                // First lookup, with the key built from prefix and value. Enum(string) returns a
                // context in every branch, so the fallback below is decided by the code.
                result = Enum(prefix + enumVal.ToString());
                // Code 0 is what the default branch of Enum(string) produces, so this test detects
                // that the prefixed key matched no case.
                if (result == null || result.Code == 0)
                {
                    // Second lookup, with the bare value. A value Expired of a type whose prefixed
                    // key has no case falls back to "Expired" and gets 17022. If the bare text
                    // also has no case, the result is the default context with code 0 and the bare
                    // text as both name and pattern.
                    result = Enum(enumVal.ToString());
                }
                // The returned context is never null: it is either the matched entry or the code-0
                // default from the second lookup.
                return result;
            }

            /// <summary>
            /// Matches val against a fixed set of string keys, using exact, case-sensitive
            /// comparison, so "username" or "Username" miss the "UserName" case and reach the
            /// default. Each call builds a new context, and every matched entry has Hint severity,
            /// no parameters and the default audience.
            /// </summary>
            public static MftContext Enum(string val)
            {
                // Kept null so that every entry created below carries no inner exception; this
                // method has no parameter for one.
                Exception innerException = null;
                // A null val matches no case and reaches the default branch, which then passes
                // null as both name and pattern.
                switch (val)
                {
                    // Keys are mostly in alphabetical order up to Widget (17067); the entries
                    // added after it continue the code sequence without keeping that order.
                    case "AcceptedInvitation":
                        return new MftContext(17000, "Enum", "AcceptedInvitation", "Accepted invitation", new object[] { }, Severity.Hint, innerException: innerException);
                    case "Activation":
                        return new MftContext(17001, "Enum", "Activation", "Activation", new object[] { }, Severity.Hint, innerException: innerException);
                    case "ActivationLink":
                        return new MftContext(17002, "Enum", "ActivationLink", "Activation link", new object[] { }, Severity.Hint, innerException: innerException);
                    case "Administrator":
                        return new MftContext(17003, "Enum", "Administrator", "Administrator", new object[] { }, Severity.Hint, innerException: innerException);
                    case "AdvancedAuthentication":
                        return new MftContext(17004, "Enum", "AdvancedAuthentication", "Advanced authentication", new object[] { }, Severity.Hint, innerException: innerException);
                    case "AttemptingClean":
                        return new MftContext(17005, "Enum", "AttemptingClean", "Attempting clean", new object[] { }, Severity.Hint, innerException: innerException);
                    case "Available":
                        return new MftContext(17006, "Enum", "Available", "Available", new object[] { }, Severity.Hint, innerException: innerException);
                    case "BeingProcessed":
                        return new MftContext(17007, "Enum", "BeingProcessed", "Being processed", new object[] { }, Severity.Hint, innerException: innerException);
                    case "CalculatingChecksum":
                        return new MftContext(17008, "Enum", "CalculatingChecksum", "Calculating checksum", new object[] { }, Severity.Hint, innerException: innerException);
                    case "ChecksumFailed":
                        return new MftContext(17009, "Enum", "ChecksumFailed", "Checksum failed", new object[] { }, Severity.Hint, innerException: innerException);
                    case "CleanFailed":
                        return new MftContext(17010, "Enum", "CleanFailed", "Clean failed", new object[] { }, Severity.Hint, innerException: innerException);
                    case "ComplianceOfficer":
                        return new MftContext(17011, "Enum", "ComplianceOfficer", "Compliance Officer", new object[] { }, Severity.Hint, innerException: innerException);
                    case "Composing":
                        return new MftContext(17012, "Enum", "Composing", "Composing", new object[] { }, Severity.Hint, innerException: innerException);
                    case "Contact":
                        return new MftContext(17013, "Enum", "Contact", "Contact", new object[] { }, Severity.Hint, innerException: innerException);
                    case "CreateAccountLink":
                        return new MftContext(17014, "Enum", "CreateAccountLink", "Create account link", new object[] { }, Severity.Hint, innerException: innerException);
                    // "DateAndTime" and "MergeFieldDateAndTime" (17138) give the same text under
                    // different codes. The same holds for several pairs of a merge-field key and
                    // its bare form, such as FileList and MergeFieldFileList.
                    case "DateAndTime":
                        return new MftContext(17015, "Enum", "DateAndTime", "Date and time", new object[] { }, Severity.Hint, innerException: innerException);
                    case "Deleted":
                        return new MftContext(17016, "Enum", "Deleted", "Deleted", new object[] { }, Severity.Hint, innerException: innerException);
                    case "Disabled":
                        return new MftContext(17017, "Enum", "Disabled", "Disabled", new object[] { }, Severity.Hint, innerException: innerException);
                    case "DownloadedByName":
                        return new MftContext(17018, "Enum", "DownloadedByName", "Downloaded by name", new object[] { }, Severity.Hint, innerException: innerException);
                    case "Enabled":
                        return new MftContext(17019, "Enum", "Enabled", "Enabled", new object[] { }, Severity.Hint, innerException: innerException);
                    case "EveryDownload":
                        return new MftContext(17020, "Enum", "EveryDownload", "Every download", new object[] { }, Severity.Hint, innerException: innerException);
                    case "ExchangeAgent":
                        return new MftContext(17021, "Enum", "ExchangeAgent", "Exchange Agent", new object[] { }, Severity.Hint, innerException: innerException);
                    case "Expired":
                        return new MftContext(17022, "Enum", "Expired", "Expired", new object[] { }, Severity.Hint, innerException: innerException);
                    case "FailedUpload":
                        return new MftContext(17023, "Enum", "FailedUpload", "Failed upload", new object[] { }, Severity.Hint, innerException: innerException);
                    case "FileList":
                        return new MftContext(17024, "Enum", "FileList", "File list", new object[] { }, Severity.Hint, innerException: innerException);
                    case "FileName":
                        return new MftContext(17025, "Enum", "FileName", "File name", new object[] { }, Severity.Hint, innerException: innerException);
                    case "FirstDownload":
                        return new MftContext(17026, "Enum", "FirstDownload", "First download", new object[] { }, Severity.Hint, innerException: innerException);
                    case "FromEmail":
                        return new MftContext(17027, "Enum", "FromEmail", "From email", new object[] { }, Severity.Hint, innerException: innerException);
                    case "FromName":
                        return new MftContext(17028, "Enum", "FromName", "From name", new object[] { }, Severity.Hint, innerException: innerException);
                    case "InitialSenderName":
                        return new MftContext(17029, "Enum", "InitialSenderName", "Initial sender name", new object[] { }, Severity.Hint, innerException: innerException);
                    case "Invitation":
                        return new MftContext(17030, "Enum", "Invitation", "Invitation", new object[] { }, Severity.Hint, innerException: innerException);
                    case "IpAddress":
                        return new MftContext(17031, "Enum", "IpAddress", "IP address", new object[] { }, Severity.Hint, innerException: innerException);
                    case "Message":
                        return new MftContext(17032, "Enum", "Message", "Message", new object[] { }, Severity.Hint, innerException: innerException);
                    // "New" and "None" are short keys, so a prefixed lookup that misses falls back
                    // to them for any type whose value text is New or None.
                    case "New":
                        return new MftContext(17033, "Enum", "New", "New", new object[] { }, Severity.Hint, innerException: innerException);
                    case "None":
                        return new MftContext(17034, "Enum", "None", "None", new object[] { }, Severity.Hint, innerException: innerException);
                    case "OtherError":
                        return new MftContext(17035, "Enum", "OtherError", "Other error", new object[] { }, Severity.Hint, innerException: innerException);
                    case "PasswordReset":
                        return new MftContext(17036, "Enum", "PasswordReset", "Password reset", new object[] { }, Severity.Hint, innerException: innerException);
                    case "PendingActivation":
                        return new MftContext(17037, "Enum", "PendingActivation", "Pending activation", new object[] { }, Severity.Hint, innerException: innerException);
                    case "PermanentStorage":
                        return new MftContext(17038, "Enum", "PermanentStorage", "Permanent Storage", new object[] { }, Severity.Hint, innerException: innerException);
                    case "PetName":
                        return new MftContext(17039, "Enum", "PetName", "Pet name", new object[] { }, Severity.Hint, innerException: innerException);
                    case "PrivatePlanetName":
                        return new MftContext(17040, "Enum", "PrivatePlanetName", "Private planet name", new object[] { }, Severity.Hint, innerException: innerException);
                    case "ProcessingFailed":
                        return new MftContext(17041, "Enum", "ProcessingFailed", "Processing failed", new object[] { }, Severity.Hint, innerException: innerException);
                    case "Public":
                        return new MftContext(17042, "Enum", "Public", "Public", new object[] { }, Severity.Hint, innerException: innerException);
                    case "QueuedForProcessing":
                        return new MftContext(17043, "Enum", "QueuedForProcessing", "Queued for processing", new object[] { }, Severity.Hint, innerException: innerException);
                    case "QueuedForTransferToFileStorage":
                        return new MftContext(17044, "Enum", "QueuedForTransferToFileStorage", "Queued for transfer to file storage", new object[] { }, Severity.Hint, innerException: innerException);
                    case "QueuedForTransferToServer":
                        return new MftContext(17045, "Enum", "QueuedForTransferToServer", "Queued for transfer to server", new object[] { }, Severity.Hint, innerException: innerException);
                    case "ReceiveFiles":
                        return new MftContext(17046, "Enum", "ReceiveFiles", "Receive files", new object[] { }, Severity.Hint, innerException: innerException);
                    case "ResetPasswordLink":
                        return new MftContext(17047, "Enum", "ResetPasswordLink", "Reset password link", new object[] { }, Severity.Hint, innerException: innerException);
                    case "ScanFailed":
                        return new MftContext(17048, "Enum", "ScanFailed", "Scan failed", new object[] { }, Severity.Hint, innerException: innerException);
                    case "Scanning":
                        return new MftContext(17049, "Enum", "Scanning", "Scanning", new object[] { }, Severity.Hint, innerException: innerException);
                    case "SimpleRecipient":
                        return new MftContext(17050, "Enum", "SimpleRecipient", "Simple recipient", new object[] { }, Severity.Hint, innerException: innerException);
                    case "StandardAuthentication":
                        return new MftContext(17051, "Enum", "StandardAuthentication", "Standard authentication", new object[] { }, Severity.Hint, innerException: innerException);
                    case "SuccessfulDownload":
                        return new MftContext(17052, "Enum", "SuccessfulDownload", "Successful download", new object[] { }, Severity.Hint, innerException: innerException);
                    case "SuccessfulDownloadAnonymous":
                        return new MftContext(17053, "Enum", "SuccessfulDownloadAnonymous", "Anonymous successful download", new object[] { }, Severity.Hint, innerException: innerException);
                    case "SuccessfulUpload":
                        return new MftContext(17054, "Enum", "SuccessfulUpload", "Successful upload", new object[] { }, Severity.Hint, innerException: innerException);
                    case "Suspended":
                        return new MftContext(17055, "Enum", "Suspended", "Suspended", new object[] { }, Severity.Hint, innerException: innerException);
                    case "ToName":
                        return new MftContext(17056, "Enum", "ToName", "To name", new object[] { }, Severity.Hint, innerException: innerException);
                    case "ToNameGeneric":
                        return new MftContext(17057, "Enum", "ToNameGeneric", "To name generic", new object[] { }, Severity.Hint, innerException: innerException);
                    case "TransferringToFileStorage":
                        return new MftContext(17058, "Enum", "TransferringToFileStorage", "Transferring to file storage", new object[] { }, Severity.Hint, innerException: innerException);
                    case "TransferringToServer":
                        return new MftContext(17059, "Enum", "TransferringToServer", "Transferring to server", new object[] { }, Severity.Hint, innerException: innerException);
                    case "TransferSubject":
                        return new MftContext(17060, "Enum", "TransferSubject", "Transfer subject", new object[] { }, Severity.Hint, innerException: innerException);
                    case "TransferToFileStorageFailed":
                        return new MftContext(17061, "Enum", "TransferToFileStorageFailed", "Transfer to file storage failed", new object[] { }, Severity.Hint, innerException: innerException);
                    case "TransferToServerFailed":
                        return new MftContext(17062, "Enum", "TransferToServerFailed", "Transfer to server failed", new object[] { }, Severity.Hint, innerException: innerException);
                    case "UploadManager":
                        return new MftContext(17063, "Enum", "UploadManager", "Upload Manager", new object[] { }, Severity.Hint, innerException: innerException);
                    case "User":
                        return new MftContext(17064, "Enum", "User", "User", new object[] { }, Severity.Hint, innerException: innerException);
                    case "WaitingForScan":
                        return new MftContext(17065, "Enum", "WaitingForScan", "Waiting for scan", new object[] { }, Severity.Hint, innerException: innerException);
                    case "WebUi":
                        return new MftContext(17066, "Enum", "WebUi", "Web UI", new object[] { }, Severity.Hint, innerException: innerException);
                    case "Widget":
                        return new MftContext(17067, "Enum", "Widget", "Widget", new object[] { }, Severity.Hint, innerException: innerException);
                    // The ellipsis texts for ExpireDate* and DownloadChange* (17068–17073) are
                    // fragments with "…" on both sides, made to sit between other words rather
                    // than to stand alone.
                    case "ExpireDateOn":
                        return new MftContext(17068, "Enum", "ExpireDateOn", "… expire on …", new object[] { }, Severity.Hint, innerException: innerException);
                    case "ExpireDateIn":
                        return new MftContext(17069, "Enum", "ExpireDateIn", "… expire in …", new object[] { }, Severity.Hint, innerException: innerException);
                    case "ExpireDateExtendBy":
                        return new MftContext(17070, "Enum", "ExpireDateExtendBy", "… extend by …", new object[] { }, Severity.Hint, innerException: innerException);
                    case "DownloadChangeExactly":
                        return new MftContext(17071, "Enum", "DownloadChangeExactly", "… exactly …", new object[] { }, Severity.Hint, innerException: innerException);
                    case "DownloadChangeAtLeast":
                        return new MftContext(17072, "Enum", "DownloadChangeAtLeast", "… at least …", new object[] { }, Severity.Hint, innerException: innerException);
                    case "DownloadChangeAdd":
                        return new MftContext(17073, "Enum", "DownloadChangeAdd", "… add …", new object[] { }, Severity.Hint, innerException: innerException);
                    case "InternallySent":
                        return new MftContext(17074, "Enum", "InternallySent", "Internally Sent", new object[] { }, Severity.Hint, innerException: innerException);
                    case "InternallyReceived":
                        return new MftContext(17075, "Enum", "InternallyReceived", "Internally Received", new object[] { }, Severity.Hint, innerException: innerException);
                    case "ExternallySent":
                        return new MftContext(17076, "Enum", "ExternallySent", "Externally Sent", new object[] { }, Severity.Hint, innerException: innerException);
                    case "ExternallyReceived":
                        return new MftContext(17077, "Enum", "ExternallyReceived", "Externally Received", new object[] { }, Severity.Hint, innerException: innerException);
                    case "Priority":
                        return new MftContext(17078, "Enum", "Priority", "Priority", new object[] { }, Severity.Hint, innerException: innerException);
                    case "Sensitivity":
                        return new MftContext(17079, "Enum", "Sensitivity", "Sensitivity", new object[] { }, Severity.Hint, innerException: innerException);
                    case "AttachmentType":
                        return new MftContext(17080, "Enum", "AttachmentType", "Attachment Type", new object[] { }, Severity.Hint, innerException: innerException);
                    case "AttachmentSize":
                        return new MftContext(17081, "Enum", "AttachmentSize", "Attachment Size", new object[] { }, Severity.Hint, innerException: innerException);
                    // "AttachmentCount" (17082) and "ConditionTypeAttachmentCount" (17121) give
                    // the same text, so a prefixed and a bare lookup return equal text but
                    // different codes.
                    case "AttachmentCount":
                        return new MftContext(17082, "Enum", "AttachmentCount", "Attachment Count", new object[] { }, Severity.Hint, innerException: innerException);
                    case "AnyAttachment":
                        return new MftContext(17083, "Enum", "AnyAttachment", "Any Attachment", new object[] { }, Severity.Hint, innerException: innerException);
                    case "InlineAttachment":
                        return new MftContext(17084, "Enum", "InlineAttachment", "Inline Attachments", new object[] { }, Severity.Hint, innerException: innerException);
                    case "StandardAttachment":
                        return new MftContext(17085, "Enum", "StandardAttachment", "Standard Attachments", new object[] { }, Severity.Hint, innerException: innerException);
                    case "AllAttachments":
                        return new MftContext(17086, "Enum", "AllAttachments", "All Attachments", new object[] { }, Severity.Hint, innerException: innerException);
                    case "InlineAttachmentsOnly":
                        return new MftContext(17087, "Enum", "InlineAttachmentsOnly", "Inline Attachments Only", new object[] { }, Severity.Hint, innerException: innerException);
                    // "StandardAttachmentOnly" (17088) and "StandardAttachmentsOnly" (17152) are
                    // separate keys that differ by one letter, and their texts differ too; a value
                    // spelled either way matches only its own key.
                    case "StandardAttachmentOnly":
                        return new MftContext(17088, "Enum", "StandardAttachmentOnly", "Standard Attachment Only", new object[] { }, Severity.Hint, innerException: innerException);
                    case "EqualTo":
                        return new MftContext(17089, "Enum", "EqualTo", "Equal To", new object[] { }, Severity.Hint, innerException: innerException);
                    case "GreaterThan":
                        return new MftContext(17090, "Enum", "GreaterThan", "Greater Than", new object[] { }, Severity.Hint, innerException: innerException);
                    case "LessThan":
                        return new MftContext(17091, "Enum", "LessThan", "Less Than", new object[] { }, Severity.Hint, innerException: innerException);
                    case "Between":
                        return new MftContext(17092, "Enum", "Between", "Between", new object[] { }, Severity.Hint, innerException: innerException);
                    case "NotBetween":
                        return new MftContext(17093, "Enum", "NotBetween", "Not Between", new object[] { }, Severity.Hint, innerException: innerException);
                    // The DownloadNotice* keys map to texts unlike their names: None gives
                    // "Never", FirstDownload gives "On First Download" and EveryDownload gives "On
                    // Every Download". The prefixed lookup in Enum(object) reaches them for a type
                    // named DownloadNotice.
                    case "DownloadNoticeNone":
                        return new MftContext(17094, "Enum", "DownloadNoticeNone", "Never", new object[] { }, Severity.Hint, innerException: innerException);
                    case "DownloadNoticeFirstDownload":
                        return new MftContext(17095, "Enum", "DownloadNoticeFirstDownload", "On First Download", new object[] { }, Severity.Hint, innerException: innerException);
                    case "DownloadNoticeEveryDownload":
                        return new MftContext(17096, "Enum", "DownloadNoticeEveryDownload", "On Every Download", new object[] { }, Severity.Hint, innerException: innerException);
                    // The UserAction* keys give "Reset", "Save as Draft" and "Send"; the texts do
                    // not repeat the key names.
                    case "UserActionDiscard":
                        return new MftContext(17097, "Enum", "UserActionDiscard", "Reset", new object[] { }, Severity.Hint, innerException: innerException);
                    case "UserActionSave":
                        return new MftContext(17098, "Enum", "UserActionSave", "Save as Draft", new object[] { }, Severity.Hint, innerException: innerException);
                    case "UserActionSend":
                        return new MftContext(17099, "Enum", "UserActionSend", "Send", new object[] { }, Severity.Hint, innerException: innerException);
                    case "WizardStepGeneral":
                        return new MftContext(17100, "Enum", "WizardStepGeneral", "General", new object[] { }, Severity.Hint, innerException: innerException);
                    case "WizardStepUser":
                        return new MftContext(17101, "Enum", "WizardStepUser", "Users", new object[] { }, Severity.Hint, innerException: innerException);
                    case "WizardStepDirection":
                        return new MftContext(17102, "Enum", "WizardStepDirection", "Directions", new object[] { }, Severity.Hint, innerException: innerException);
                    case "WizardStepCondition":
                        return new MftContext(17103, "Enum", "WizardStepCondition", "Conditions", new object[] { }, Severity.Hint, innerException: innerException);
                    case "WizardStepException":
                        return new MftContext(17104, "Enum", "WizardStepException", "Exceptions", new object[] { }, Severity.Hint, innerException: innerException);
                    case "WizardStepAction":
                        return new MftContext(17105, "Enum", "WizardStepAction", "Actions", new object[] { }, Severity.Hint, innerException: innerException);
                    case "AuthenticationMode":
                        return new MftContext(17106, "Enum", "AuthenticationMode", "Authentication Mode", new object[] { }, Severity.Hint, innerException: innerException);
                    case "DownloadNotificationMode":
                        return new MftContext(17107, "Enum", "DownloadNotificationMode", "Download Notification", new object[] { }, Severity.Hint, innerException: innerException);
                    case "IsFailNotificationEnabled":
                        return new MftContext(17108, "Enum", "IsFailNotificationEnabled", "Upload Fail Notification Enabled", new object[] { }, Severity.Hint, innerException: innerException);
                    case "IsSuccessNotificationEnabled":
                        return new MftContext(17109, "Enum", "IsSuccessNotificationEnabled", "Upload Success Notification Enabled", new object[] { }, Severity.Hint, innerException: innerException);
                    case "FailNotificationBool":
                        return new MftContext(17110, "Enum", "FailNotificationBool", "When Upload Fails", new object[] { }, Severity.Hint, innerException: innerException);
                    case "SuccessNotificationBool":
                        return new MftContext(17111, "Enum", "SuccessNotificationBool", "When Upload Succeeds", new object[] { }, Severity.Hint, innerException: innerException);
                    case "LabelFailNotificationBool":
                        return new MftContext(17112, "Enum", "LabelFailNotificationBool", "Send notification to sender:", new object[] { }, Severity.Hint, innerException: innerException);
                    case "LabelSuccessNotificationBool":
                        return new MftContext(17113, "Enum", "LabelSuccessNotificationBool", "Send download notification:", new object[] { }, Severity.Hint, innerException: innerException);
                    // "DiscardChanges" gives "Cancel". The next two wizard keys,
                    // WizardActionUpdateAndClose and WizardActionSave, both give "Finish" under
                    // different codes.
                    case "DiscardChanges":
                        return new MftContext(17114, "Enum", "DiscardChanges", "Cancel", new object[] { }, Severity.Hint, innerException: innerException);
                    case "WizardActionUpdateAndClose":
                        return new MftContext(17115, "Enum", "WizardActionUpdateAndClose", "Finish", new object[] { }, Severity.Hint, innerException: innerException);
                    case "WizardActionSave":
                        return new MftContext(17116, "Enum", "WizardActionSave", "Finish", new object[] { }, Severity.Hint, innerException: innerException);
                    // "All" gives "All", while "RuleDirectionAll" (17147) gives lower-case "all".
                    // The prefixed lookup picks the lower-case form when the prefix is
                    // RuleDirection.
                    case "All":
                        return new MftContext(17117, "Enum", "All", "All", new object[] { }, Severity.Hint, innerException: innerException);
                    case "Answer":
                        return new MftContext(17118, "Enum", "Answer", "Answer", new object[] { }, Severity.Hint, innerException: innerException);
                    case "Company":
                        return new MftContext(17119, "Enum", "Company", "Company", new object[] { }, Severity.Hint, innerException: innerException);
                    case "CompanyName":
                        return new MftContext(17120, "Enum", "CompanyName", "Company Name", new object[] { }, Severity.Hint, innerException: innerException);
                    case "ConditionTypeAttachmentCount":
                        return new MftContext(17121, "Enum", "ConditionTypeAttachmentCount", "Attachment Count", new object[] { }, Severity.Hint, innerException: innerException);
                    case "ConditionTypeAttachmentSize":
                        return new MftContext(17122, "Enum", "ConditionTypeAttachmentSize", "Attachment Size", new object[] { }, Severity.Hint, innerException: innerException);
                    case "ConditionTypePriority":
                        return new MftContext(17123, "Enum", "ConditionTypePriority", "Priority", new object[] { }, Severity.Hint, innerException: innerException);
                    case "ConditionTypeSensitivity":
                        return new MftContext(17124, "Enum", "ConditionTypeSensitivity", "Sensitivity", new object[] { }, Severity.Hint, innerException: innerException);
                    case "ConfirmPassword":
                        return new MftContext(17125, "Enum", "ConfirmPassword", "Confirm Password", new object[] { }, Severity.Hint, innerException: innerException);
                    case "CustomMessage":
                        return new MftContext(17126, "Enum", "CustomMessage", "Custom Message", new object[] { }, Severity.Hint, innerException: innerException);
                    case "Domain":
                        return new MftContext(17127, "Enum", "Domain", "Domain", new object[] { }, Severity.Hint, innerException: innerException);
                    case "DownloadNotice":
                        return new MftContext(17128, "Enum", "DownloadNotice", "Download Notice", new object[] { }, Severity.Hint, innerException: innerException);
                    case "EmailAddress":
                        return new MftContext(17129, "Enum", "EmailAddress", "Email Address", new object[] { }, Severity.Hint, innerException: innerException);
                    case "EnableSsl":
                        return new MftContext(17130, "Enum", "EnableSsl", "Enable SSL", new object[] { }, Severity.Hint, innerException: innerException);
                    case "ExpirationDaysUi":
                        return new MftContext(17131, "Enum", "ExpirationDaysUi", "Expire in", new object[] { }, Severity.Hint, innerException: innerException);
                    case "FirstName":
                        return new MftContext(17132, "Enum", "FirstName", "First Name", new object[] { }, Severity.Hint, innerException: innerException);
                    case "From":
                        return new MftContext(17133, "Enum", "From", "From", new object[] { }, Severity.Hint, innerException: innerException);
                    case "IgnoreCertificate":
                        return new MftContext(17134, "Enum", "IgnoreCertificate", "Ignore Certificate", new object[] { }, Severity.Hint, innerException: innerException);
                    case "IsAutoLicensing":
                        return new MftContext(17135, "Enum", "IsAutoLicensing", "Automatically license new users", new object[] { }, Severity.Hint, innerException: innerException);
                    // "IsEnabled" gives "Enable synchronization", a text unrelated to the key's
                    // wording, so a search by visible label finds it only by this text.
                    case "IsEnabled":
                        return new MftContext(17136, "Enum", "IsEnabled", "Enable synchronization", new object[] { }, Severity.Hint, innerException: innerException);
                    case "MaxDownloadsUi":
                        return new MftContext(17137, "Enum", "MaxDownloadsUi", "Downloads per recipient", new object[] { }, Severity.Hint, innerException: innerException);
                    case "MergeFieldDateAndTime":
                        return new MftContext(17138, "Enum", "MergeFieldDateAndTime", "Date and time", new object[] { }, Severity.Hint, innerException: innerException);
                    case "MergeFieldFileList":
                        return new MftContext(17139, "Enum", "MergeFieldFileList", "File list", new object[] { }, Severity.Hint, innerException: innerException);
                    case "MergeFieldInitialSenderName":
                        return new MftContext(17140, "Enum", "MergeFieldInitialSenderName", "Initial sender name", new object[] { }, Severity.Hint, innerException: innerException);
                    case "MergeFieldTransferSubject":
                        return new MftContext(17141, "Enum", "MergeFieldTransferSubject", "Transfer subject", new object[] { }, Severity.Hint, innerException: innerException);
                    case "NewPassword":
                        return new MftContext(17142, "Enum", "NewPassword", "New Password", new object[] { }, Severity.Hint, innerException: innerException);
                    case "OldPassword":
                        return new MftContext(17143, "Enum", "OldPassword", "Old Password", new object[] { }, Severity.Hint, innerException: innerException);
                    case "Password":
                        return new MftContext(17144, "Enum", "Password", "Password", new object[] { }, Severity.Hint, innerException: innerException);
                    case "Question":
                        return new MftContext(17145, "Enum", "Question", "Question", new object[] { }, Severity.Hint, innerException: innerException);
                    case "RuleAttachmentTypeStandardAttachmentsOnly":
                        return new MftContext(17146, "Enum", "RuleAttachmentTypeStandardAttachmentsOnly", "Standard attachments only", new object[] { }, Severity.Hint, innerException: innerException);
                    case "RuleDirectionAll":
                        return new MftContext(17147, "Enum", "RuleDirectionAll", "all", new object[] { }, Severity.Hint, innerException: innerException);
                    case "RuleDirectionExternallyReceived":
                        return new MftContext(17148, "Enum", "RuleDirectionExternallyReceived", "Externally received", new object[] { }, Severity.Hint, innerException: innerException);
                    case "RuleDirectionExternallySent":
                        return new MftContext(17149, "Enum", "RuleDirectionExternallySent", "Externally sent", new object[] { }, Severity.Hint, innerException: innerException);
                    case "RuleDirectionInternallyReceived":
                        return new MftContext(17150, "Enum", "RuleDirectionInternallyReceived", "Internally received", new object[] { }, Severity.Hint, innerException: innerException);
                    case "RuleDirectionInternallySent":
                        return new MftContext(17151, "Enum", "RuleDirectionInternallySent", "Internally sent", new object[] { }, Severity.Hint, innerException: innerException);
                    case "StandardAttachmentsOnly":
                        return new MftContext(17152, "Enum", "StandardAttachmentsOnly", "Standard attachments only", new object[] { }, Severity.Hint, innerException: innerException);
                    case "Subject":
                        return new MftContext(17153, "Enum", "Subject", "Subject", new object[] { }, Severity.Hint, innerException: innerException);
                    case "Surname":
                        return new MftContext(17154, "Enum", "Surname", "Surname", new object[] { }, Severity.Hint, innerException: innerException);
                    case "To":
                        return new MftContext(17155, "Enum", "To", "To", new object[] { }, Severity.Hint, innerException: innerException);
                    case "Type":
                        return new MftContext(17156, "Enum", "Type", "Type", new object[] { }, Severity.Hint, innerException: innerException);
                    case "UploadFailure":
                        return new MftContext(17157, "Enum", "UploadFailure", "Send notification when upload fails", new object[] { }, Severity.Hint, innerException: innerException);
                    case "UploadSuccess":
                        return new MftContext(17158, "Enum", "UploadSuccess", "Send notification when upload succeeds", new object[] { }, Severity.Hint, innerException: innerException);
                    // Only the exact key "UserName" matches here; other casings of it reach the
                    // default branch.
                    case "UserName":
                        return new MftContext(17159, "Enum", "UserName", "Username", new object[] { }, Severity.Hint, innerException: innerException);
                    case "NameUi":
                        return new MftContext(17160, "Enum", "NameUi", "Name", new object[] { }, Severity.Hint, innerException: innerException);
                    case "RecipientUi":
                        return new MftContext(17161, "Enum", "RecipientUi", "Recipient", new object[] { }, Severity.Hint, innerException: innerException);
                    case "Invalid":
                        return new MftContext(17162, "Enum", "Invalid", "Invalid", new object[] { }, Severity.Hint, innerException: innerException);
                    case "AvailabilityState":
                        return new MftContext(17163, "Enum", "AvailabilityState", "Availability State", new object[] { }, Severity.Hint, innerException: innerException);
                    case "HostDomains":
                        return new MftContext(17164, "Enum", "HostDomains", "Host Domains", new object[] { }, Severity.Hint, innerException: innerException);
                    case "HtmlSnippet":
                        return new MftContext(17165, "Enum", "HtmlSnippet", "Html Snippet", new object[] { }, Severity.Hint, innerException: innerException);
                    case "DefaultExpireDurationUi":
                        return new MftContext(17166, "Enum", "DefaultExpireDurationUi", "Expire after", new object[] { }, Severity.Hint, innerException: innerException);
                    case "CanChangeExpireDurationBool":
                        return new MftContext(17167, "Enum", "CanChangeExpireDurationBool", "Expiration is editable", new object[] { }, Severity.Hint, innerException: innerException);
                    case "DefaultMaxDownloadsUi":
                        return new MftContext(17168, "Enum", "DefaultMaxDownloadsUi", "Maximum downloads", new object[] { }, Severity.Hint, innerException: innerException);
                    case "CanChangeMaxDownloadsBool":
                        return new MftContext(17169, "Enum", "CanChangeMaxDownloadsBool", "Editable maximum downloads", new object[] { }, Severity.Hint, innerException: innerException);
                    case "DefaultUploadSuccessBool":
                        return new MftContext(17170, "Enum", "DefaultUploadSuccessBool", "Send upload success notification", new object[] { }, Severity.Hint, innerException: innerException);
                    case "CanChangeUploadSuccessBool":
                        return new MftContext(17171, "Enum", "CanChangeUploadSuccessBool", "Editable upload success notification", new object[] { }, Severity.Hint, innerException: innerException);
                    case "DefaultUploadFailureBool":
                        return new MftContext(17172, "Enum", "DefaultUploadFailureBool", "Send upload failure notification", new object[] { }, Severity.Hint, innerException: innerException);
                    case "CanChangeUploadFailureBool":
                        return new MftContext(17173, "Enum", "CanChangeUploadFailureBool", "Editable upload failure notification", new object[] { }, Severity.Hint, innerException: innerException);
                    case "DefaultDownloadNoticeUi":
                        return new MftContext(17174, "Enum", "DefaultDownloadNoticeUi", "Send download notification", new object[] { }, Severity.Hint, innerException: innerException);
                    case "CanChangeDownloadNoticeBool":
                        return new MftContext(17175, "Enum", "CanChangeDownloadNoticeBool", "Editable download notification", new object[] { }, Severity.Hint, innerException: innerException);
                    case "DownloadAuthenticationModeUi":
                        return new MftContext(17176, "Enum", "DownloadAuthenticationModeUi", "Authentication mode", new object[] { }, Severity.Hint, innerException: innerException);
                    case "MergeFieldDownloadedByName":
                        return new MftContext(17177, "Enum", "MergeFieldDownloadedByName", "Downloaded by name", new object[] { }, Severity.Hint, innerException: innerException);
                    case "MergeFieldIpAddress":
                        return new MftContext(17178, "Enum", "MergeFieldIpAddress", "IP address", new object[] { }, Severity.Hint, innerException: innerException);
                    case "MergeFieldFileName":
                        return new MftContext(17179, "Enum", "MergeFieldFileName", "File name", new object[] { }, Severity.Hint, innerException: innerException);
                    case "MergeFieldToNameGeneric":
                        return new MftContext(17180, "Enum", "MergeFieldToNameGeneric", "To name generic", new object[] { }, Severity.Hint, innerException: innerException);
                    case "MergeFieldFromName":
                        return new MftContext(17181, "Enum", "MergeFieldFromName", "From name", new object[] { }, Severity.Hint, innerException: innerException);
                    case "MergeFieldCreateAccountLink":
                        return new MftContext(17182, "Enum", "MergeFieldCreateAccountLink", "Create account link", new object[] { }, Severity.Hint, innerException: innerException);
                    case "MergeFieldOptionalMessage":
                        return new MftContext(17183, "Enum", "MergeFieldOptionalMessage", "Optional message", new object[] { }, Severity.Hint, innerException: innerException);
                    case "OptionalMessage":
                        return new MftContext(17184, "Enum", "OptionalMessage", "Optional message", new object[] { }, Severity.Hint, innerException: innerException);
                    case "MergeFieldToName":
                        return new MftContext(17185, "Enum", "MergeFieldToName", "To name", new object[] { }, Severity.Hint, innerException: innerException);
                    case "MergeFieldResetPasswordLink":
                        return new MftContext(17186, "Enum", "MergeFieldResetPasswordLink", "Reset password link", new object[] { }, Severity.Hint, innerException: innerException);
                    case "MergeFieldUserName":
                        return new MftContext(17187, "Enum", "MergeFieldUserName", "User name", new object[] { }, Severity.Hint, innerException: innerException);
                    // "MergeFieldOptionalFileList" (17188) and "OptionalFileList" (17189) are the
                    // last pair of entries and give the same text.
                    case "MergeFieldOptionalFileList":
                        return new MftContext(17188, "Enum", "MergeFieldOptionalFileList", "Optional file list", new object[] { }, Severity.Hint, innerException: innerException);
                    case "OptionalFileList":
                        return new MftContext(17189, "Enum", "OptionalFileList", "Optional file list", new object[] { }, Severity.Hint, innerException: innerException);
                    default:
                        // Fallback for keys with no entry: code 0, which Enum(object) tests for,
                        // the raw key as both name and pattern, Info severity instead of Hint, and
                        // TargetAudience.Tester instead of the default Everyone. A value "Foo"
                        // therefore gives the text "Foo" with code 0.
                        return new MftContext(0, "Enum", val, val, new object[] { }, Severity.Info, TargetAudience.Tester, innerException: null);
                }
            }
        }
    }
}
