using System;
using System.Runtime.Serialization;

namespace Nokia.Murzim.Connectivity
{
    /// <summary>
    /// Thrown when a connection is not of the type a library needs; the message names the type needed.
    /// </summary>
    [Serializable]
    public class WrongConnectionTypeException : Exception
    {
        public WrongConnectionTypeException()
        {
        }

        public WrongConnectionTypeException(string message) : base(message)
        {
        }

        public WrongConnectionTypeException(string message, Exception inner) : base(message, inner)
        {
        }

        protected WrongConnectionTypeException(SerializationInfo info, StreamingContext context) : base(info, context)
        {
        }
    }
}
