/*
 * Declares a set of exception types that are all shaped alike, plus a helper that turns an enum
 * value into display text. Each exception class derives from CommonException and adds no members.
 * Its two constructors hand an MftContext, an optional inner exception and, in the second form, a
 * forceLog flag straight to the matching base constructor. Since the classes differ only by type,
 * callers can tell failures apart with catch clauses while all the data lives in the base.
 */
using ObdeRen.LoggingAndExceptions;
using PRILEVEX.Localization;

namespace PRILEVEX.Logging
{
    /// <summary>
    /// Has a single member, Generic, whose underlying value is 0, so it is also the default of any
    /// field of this type.
    /// </summary>
    public enum MftExceptionCode
    {
        Generic
    }

    /// <summary>
    /// This class sets the pattern the other exception classes below repeat: two constructors that
    /// forward to the base and add no logic of their own.
    /// </summary>
    public class MftEmailSenderException : CommonException
    {
        /// <summary>
        /// With no inner exception given, null is what reaches the base constructor.
        /// </summary>
        public MftEmailSenderException(MftContext context, System.Exception innerException = null) : base(context, innerException)
        {
        }

        /// <summary>
        /// The forceLog flag is only passed on, so what it changes is decided by CommonException.
        /// </summary>
        public MftEmailSenderException(MftContext context, bool forceLog, System.Exception innerException = null) : base(context, forceLog, innerException)
        {
        }
    }

    /// <summary>
    /// Whether a data-layer failure is thrown as this or as DataLayerRuleException decides which
    /// catch clause handles it, since neither type derives from the other.
    /// </summary>
    public class DataLayerException : CommonException
    {
        public DataLayerException(MftContext context, System.Exception innerException = null) : base(context, innerException)
        {
        }

        public DataLayerException(MftContext context, bool forceLog, System.Exception innerException = null) : base(context, forceLog, innerException)
        {
        }
    }

    public class UploadManagerException : CommonException
    {
        public UploadManagerException(MftContext context, System.Exception innerException = null) : base(context, innerException)
        {
        }

        public UploadManagerException(MftContext context, bool forceLog, System.Exception innerException = null) : base(context, forceLog, innerException)
        {
        }
    }

    public class FileServerException : CommonException
    {
        public FileServerException(MftContext context, System.Exception innerException = null) : base(context, innerException)
        {
        }

        public FileServerException(MftContext context, bool forceLog, System.Exception innerException = null) : base(context, forceLog, innerException)
        {
        }
    }

    public class DataLayerRuleException : CommonException
    {
        public DataLayerRuleException(MftContext context, System.Exception innerException = null) : base(context, innerException)
        {
        }

        public DataLayerRuleException(MftContext context, bool forceLog, System.Exception innerException = null) : base(context, forceLog, innerException)
        {
        }
    }

    public class InstallerException : CommonException
    {
        public InstallerException(MftContext context, System.Exception innerException = null) : base(context, innerException)
        {
        }

        public InstallerException(MftContext context, bool forceLog, System.Exception innerException = null) : base(context, forceLog, innerException)
        {
        }
    }

    /// <summary>
    /// Shares no base with the others beyond CommonException, so a catch for CommonException also
    /// catches this and every sibling here.
    /// </summary>
    public class WcfException : CommonException
	{
        public WcfException(MftContext context, System.Exception innerException = null) : base(context, innerException)
        {
        }

        public WcfException(MftContext context, bool forceLog, System.Exception innerException = null) : base(context, forceLog, innerException)
        {
        }
    }

    public class ConditionsException : CommonException
    {
        public ConditionsException(MftContext context, System.Exception innerException = null) : base(context, innerException)
        {
        }

        public ConditionsException(MftContext context, bool forceLog, System.Exception innerException = null) : base(context, forceLog, innerException)
        {
        }
    }

    public class WebUiException : CommonException
    {
        public WebUiException(MftContext context, System.Exception innerException = null) : base(context, innerException)
        {
        }

        public WebUiException(MftContext context, bool forceLog, System.Exception innerException = null) : base(context, forceLog, innerException)
        {
        }
    }

    public class AgentException : CommonException
    {
        public AgentException(MftContext context, System.Exception innerException = null) : base(context, innerException)
        {
        }

        public AgentException(MftContext context, bool forceLog, System.Exception innerException = null) : base(context, forceLog, innerException)
        {
        }
    }

    public class EnumException : CommonException
    {
        public EnumException(MftContext context, System.Exception innerException = null) : base(context, innerException)
        {
        }

        public EnumException(MftContext context, bool forceLog, System.Exception innerException = null) : base(context, forceLog, innerException)
        {
        }
    }

    /// <summary>
    /// Holds extension methods that apply to any enum type through System.Enum.
    /// </summary>
    public static class EnumExtensions
    {
        /// <summary>
        /// The enumName parameter is never read, so passing it does not change the result.
        /// </summary>
        public static string ToNiceString(this System.Enum val, ILocalization localization, string enumName = null)
        {
            // The boxed enum value itself is the lookup key for localization.FromKey, and the text
            // comes only from there. A null localization throws NullReferenceException at this
            // call.
            return localization.FromKey(val);
        }
    }
}
