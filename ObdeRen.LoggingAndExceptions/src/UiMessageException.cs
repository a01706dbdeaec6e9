/*
 * Exception type tagged for the Ui audience whose full constructor also changes the formatting and
 * stack reporting settings inherited from the base class.
 */
using System;

namespace ObdeRen.LoggingAndExceptions {
  [Serializable]
  public class UiMessageException : BaseApplicationException {

    public UiMessageException()
      : this(null, null) {}

    public UiMessageException(string message) 
      : this(message, null) {}

    public UiMessageException(Exception innerException)
      : this(null, innerException) {}
  
    public UiMessageException(string message, Exception innerException)
      : base(message, innerException, TargetAudience.Ui) {
      // These calls run after the base constructor, so they replace whatever it set, and every
      // shorter constructor ends up here too.
      this.SetXmlFormattingInnerException(messageFormat: "UI Message: {0}");
      this.CallStackForExceptions = false;
      this.StackTraceForExceptions = false;
    }
  }
}
