/*
 * Thrown by AuditResource when callers supply a parameter count other than expected; its message
 * names the event and both counts.
 */
using System;

namespace Obnevio.AuditAnalytics.Utility
{
    public sealed class MessageIncorrectNumberOfParametersException : Exception
    {
        #region Error Messages

        private const string messageTemplate = "Incorrect number of parameters for {0}. Expected {1}, received {2}. This may be a normal operation and can be ignored.";

        #endregion

        public MessageIncorrectNumberOfParametersException(string messageName, int expected, int received)
            : base(string.Format(messageTemplate, messageName, expected, received))
        {
        }
    }
}
