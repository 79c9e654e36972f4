using System;
using System.Runtime.Serialization;

namespace Nokia.Murzim.Connectivity
{
    /// <summary>
    /// Thrown when the shared instances of a connection are being handled by another caller and the wait for them ends.
    /// </summary>
    [Serializable]
    public class SimultaneousResourceHandlingException : Exception
    {
        public SimultaneousResourceHandlingException()
        {
        }

        public SimultaneousResourceHandlingException(string message) : base(message)
        {
        }

        public SimultaneousResourceHandlingException(string message, Exception inner) : base(message, inner)
        {
        }

        protected SimultaneousResourceHandlingException(SerializationInfo info, StreamingContext context) : base(info, context)
        {
        }
    }
}
