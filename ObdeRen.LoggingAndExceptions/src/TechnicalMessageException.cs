/*
 * Exception type tagged for the Technical audience, built through a chain of constructors that
 * ends in a single base call.
 */
using System;

namespace ObdeRen.LoggingAndExceptions {
  [Serializable]
  public class TechnicalMessageException : BaseApplicationException {

    public TechnicalMessageException()
      : this(null, null) { }

    public TechnicalMessageException(string message) 
      : this(message, null) { }

    public TechnicalMessageException(Exception innerException)
      : this(null, innerException) { }
  
    /// <summary>
    /// A missing message or inner exception reaches the base as null.
    /// </summary>
    public TechnicalMessageException(string message, Exception innerException)
      : base(message, innerException, TargetAudience.Technical) {
    }
  }
}
