/*
 * Defines an exception type, visible only within its assembly, that adds no members beyond
 * Exception.
 */
using System;

namespace PRILEVEX.WebUI.Controllers
{
    internal class AccessDeniedException : Exception
    {
        /// <summary>
        /// Both arguments are optional and go unchanged to the base Exception constructor.
        /// </summary>
        public AccessDeniedException(string message = "", Exception innerException = null)
            : base(message, innerException)
        {
        }
    }
}
