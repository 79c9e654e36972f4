using System;

namespace Nokia.Chi
{
    /// <summary>
    /// Thrown when a shared resource stays locked by another caller for longer than allowed.
    /// </summary>
    [Serializable]
    public class SimultaneousResourceHandlingException : Exception
    {
        /// <summary>
        /// Creates the exception with a message.
        /// </summary>
        public SimultaneousResourceHandlingException(string message)
            : base(message)
        {
        }
    }

    /// <summary>
    /// Thrown when a connection is not of the kind that an operation needs.
    /// </summary>
    [Serializable]
    public class WrongConnectionTypeException : Exception
    {
        /// <summary>
        /// Creates the exception; the message names the connection type that was needed.
        /// </summary>
        public WrongConnectionTypeException(string message)
            : base(message)
        {
        }
    }
}
