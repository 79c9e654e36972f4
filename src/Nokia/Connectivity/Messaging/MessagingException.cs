using System;

namespace Nokia.Connectivity.Messaging
{
    /// <summary>
    /// Thrown by <see cref="MessageStream"/> when a message can't be sent or no message arrives
    /// within the receive timeout.
    /// </summary>
    [Serializable]
    public class MessagingException : Exception
    {
        /// <summary>
        /// Creates the exception with a message.
        /// </summary>
        public MessagingException(string message)
            : base(message)
        {
        }

        /// <summary>
        /// Creates the exception with a message and the exception that caused it.
        /// </summary>
        public MessagingException(string message, Exception inner)
            : base(message, inner)
        {
        }
    }
}
