/*
 * Exception type tagged for the Dev audience; each constructor forwards to the two-argument one,
 * which hands TargetAudience.Dev to the base class.
 */
using System;

namespace ObdeRen.LoggingAndExceptions {
  [Serializable]
  public class DevMessageException : BaseApplicationException {
    public DevMessageException()
      : this(null, null) {}
    public DevMessageException(string message) 
      : this(message, null) {}
    public DevMessageException(Exception innerException)
      : this(null, innerException) {}
    public DevMessageException(string message, Exception innerException)
      : base(message, innerException, TargetAudience.Dev) {
    }
  }
}
