/*
 * Defines the exception family that carries a Context. CommonException takes its message from the
 * context's FormattedMessage and, depending on the constructor, logs the context when it is built.
 * The subclasses add no members and only forward their constructors, so callers can catch errors
 * by area while all share the same logging behaviour.
 */
using System;

namespace ObdeRen.LoggingAndExceptions
{

    public class CommonException : Exception
    {
        /// <summary>
        /// The context this exception was built from; Logger.Log reads it to print the formatted
        /// message of every CommonException in an inner chain.
        /// </summary>
        [System.ComponentModel.DefaultValue(null)]
        public Context Context { get; protected internal set; }

        /// <summary>
        /// Logs the context unless it, or any CommonException in its inner chain, has already been
        /// logged; Context's ToXxxException methods construct through this path.
        /// </summary>
        public CommonException(Context context, Exception innerException = null)
            : base(context.FormattedMessage, innerException)
        {
            Context = context;
            if (!Context.HasBeenLogged)
            {
                Context.Log();
            }
        }

        /// <summary>
        /// Logs only when forceLog is true, even if the context was logged before; with false it
        /// never logs, whatever the flag says.
        /// </summary>
        public CommonException(Context context, bool forceLog, Exception innerException = null)
         : base(context.FormattedMessage, innerException)
        {
            Context = context;
            if (forceLog == true)
            {
                Context.Log();
            }
        }


    }


#region Exception Types


    /// <summary>
    /// Produced by Context.ToWorkerThreadException.
    /// </summary>
    public class WorkerThreadException : CommonException
    {
        public WorkerThreadException(Context context, Exception innerException = null)
            : base(context, innerException)
        {
        }

        public WorkerThreadException(Context context, bool forceLog, Exception innerException = null)
            : base(context, forceLog, innerException)
        {
        }
    }


    /// <summary>
    /// Produced by Context.ToCustomIOException.
    /// </summary>
    public class CustomIOException : CommonException
    {
        public CustomIOException(Context context, Exception innerException = null)
            : base(context, innerException)
        {
        }

        public CustomIOException(Context context, bool forceLog, Exception innerException = null)
            : base(context, forceLog, innerException)
        {
        }
    }


    /// <summary>
    /// Produced by Context.ToFileSystemException.
    /// </summary>
    public class FileSystemException : CommonException
    {

        public FileSystemException(Context context, Exception innerException = null)
            : base(context, innerException)
        {
        }

        public FileSystemException(Context context, bool forceLog, Exception innerException = null)
            : base(context, forceLog, innerException)
        {
        }
    }


    /// <summary>
    /// Produced by Context.ToDataAccessException.
    /// </summary>
    public class DataAccessException : CommonException
    {
        public DataAccessException(Context context, Exception innerException = null)
            : base(context, innerException)
        {
        }

        public DataAccessException(Context context, bool forceLog, Exception innerException = null)
            : base(context, forceLog, innerException)
        {
        }
    }


    /// <summary>
    /// Produced by Context.ToEmailSenderException.
    /// </summary>
    public class EmailSenderException : CommonException
    {

        public EmailSenderException(Context context, Exception innerException = null)
            : base(context, innerException)
        {
        }

        public EmailSenderException(Context context, bool forceLog, Exception innerException = null)
            : base(context, forceLog, innerException)
        {
        }
    }

    /// <summary>
    /// Produced by Context.ToChronJobException.
    /// </summary>
    public class ChronJobException : CommonException
    {
        public ChronJobException(Context context, Exception innerException = null)
            : base(context, innerException)
        {
        }

        public ChronJobException(Context context, bool forceLog, Exception innerException = null)
            : base(context, forceLog, innerException)
        {
        }
    }

#endregion

}
