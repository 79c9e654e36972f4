using System;
using System.Runtime.Serialization;

namespace Nokia.Murzim.Connectivity
{
    /// <summary>
    /// Thrown when another transaction holds the connection and the wait for it ends.
    /// </summary>
    [Serializable]
    public class TransactionOngoingException : Exception
    {
        public TransactionOngoingException()
        {
        }

        public TransactionOngoingException(string message) : base(message)
        {
        }

        public TransactionOngoingException(string message, Exception inner) : base(message, inner)
        {
        }

        protected TransactionOngoingException(SerializationInfo info, StreamingContext context) : base(info, context)
        {
        }
    }
}
