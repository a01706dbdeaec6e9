using System;
using System.Diagnostics;

namespace ObdeRen.LoggingAndExceptions {
  /// <summary>
  /// Base of the audience-tagged exceptions. ToString shows the message, the inner exception's
  /// message through the inner-exception format, and the call stack at creation and the stack
  /// trace where each is switched on.
  /// </summary>
  [Serializable]
  public class BaseApplicationException : ApplicationException {
    private readonly string callStack = new StackTrace(1, true).ToString();
    private string innerExceptionFormat = "{0}";

    public TargetAudience TargetAudience { get; private set; }
    public bool CallStackForExceptions { get; set; }
    public bool StackTraceForExceptions { get; set; }

    public BaseApplicationException(string message, Exception innerException, TargetAudience targetAudience)
      : base(message, innerException) {
      TargetAudience = targetAudience;
      CallStackForExceptions = true;
      StackTraceForExceptions = true;
    }

    public void SetXmlFormattingInnerException(string messageFormat) {
      innerExceptionFormat = messageFormat;
    }

    public override string ToString() {
      var text = GetType().FullName + ": " + Message;
      if (InnerException != null) text += Environment.NewLine + string.Format(innerExceptionFormat, InnerException.Message);
      if (StackTraceForExceptions && StackTrace != null) text += Environment.NewLine + StackTrace;
      if (CallStackForExceptions) text += Environment.NewLine + callStack;
      return text;
    }
  }
}
