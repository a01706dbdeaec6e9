/*
 * An application exception that carries a PpExceptionCode and writes itself to the shared Log
 * while it is built. Each constructor records the code where one is given, then calls a Log
 * overload. Those without a writeToLog flag call Log(), which skips logging when the inner
 * exception is itself a PpException; the flagged ones call Log(bool) directly. The logged text is
 * the message, a space and the code name, sent to Log.Error together with the inner exception when
 * there is one.
 */
using System;
using System.ComponentModel;
using System.Runtime.Serialization;

namespace ObdeRen.Util {
    [Serializable]
    public class PpException: ApplicationException, ISerializable {
        /// <summary>
        /// The attribute is metadata only; when no code is passed, the property keeps the enum's
        /// default value.
        /// </summary>
        [DefaultValue(PpExceptionCode.Generic)]
        public PpExceptionCode PpCode { get; private set; }

        public PpException() {
            this.Log();
        }

        public PpException(PpExceptionCode ppCode) {
            PpCode = ppCode;
            this.Log();
        }

        /// <summary>
        /// The code's name becomes the message, so the logged text repeats it, e.g. "Generic
        /// Generic".
        /// </summary>
        public PpException(Exception innerException): base(PpExceptionCode.Generic + @"", innerException) {
            this.Log();
        }

        public PpException(PpExceptionCode ppCode, Exception innerException): base(ppCode + @"", innerException) {
            PpCode = ppCode;
            this.Log();
        }

        public PpException(string message): base(message) {
            this.Log();
        }

        public PpException(string message, PpExceptionCode ppCode): base(message) {
            PpCode = ppCode;
            this.Log();
        }

        public PpException(string message, Exception innerException): base(message, innerException) {
            this.Log();
        }

        public PpException(string message, PpExceptionCode ppCode, Exception innerException): base(message, innerException) {
            PpCode = ppCode;
            this.Log();
        }

        public PpException(bool writeToLog) {
            this.Log(writeToLog);
        }

        public PpException(PpExceptionCode ppCode, bool writeToLog) {
            PpCode = ppCode;
            this.Log(writeToLog);
        }

        public PpException(PpExceptionCode ppCode, bool writeToLog, Exception innerException): base(ppCode + @"", innerException) {
            PpCode = ppCode;
            this.Log(writeToLog);
        }

        public PpException(string message, bool writeToLog): base(message) {
            this.Log(writeToLog);
        }

        public PpException(string message, PpExceptionCode ppCode, bool writeToLog): base(message) {
            PpCode = ppCode;
            this.Log(writeToLog);
        }

        public PpException(string message, bool writeToLog, Exception innerException): base(message, innerException) {
            this.Log(writeToLog);
        }

        public PpException(string message, PpExceptionCode ppCode, bool writeToLog, Exception innerException): base(message, innerException) {
            PpCode = ppCode;
            this.Log(writeToLog);
        }

        /// <summary>
        /// Log is virtual and called from the constructors, so an override in a derived class runs
        /// before that class's constructor body.
        /// </summary>
        protected virtual void Log() {
            // An inner PpException was already logged when it was built, unless it was built with
            // writeToLog false.
            if(this.InnerException is PpException) {
                // do not double log nested exceptions
                return;
            }

            this.Log(true);
        }

        /// <summary>
        /// With writeToLog false nothing is written; this path never checks for a nested
        /// PpException.
        /// </summary>
        protected virtual void Log(bool writeToLog) {
            if (writeToLog) {
                string message = string.Empty;

                if(this.Message != null && this.Message.Length > 0) {
                    message += this.Message + @" ";
                }

                message += PpCode;

                if(this.InnerException != null) {
                    ObdeRen.Util.Log.Error(message, this.InnerException);
                }
                else {
                    ObdeRen.Util.Log.Error(message);
                }
            }
        }
    }
}
