using System;
using System.Runtime.Serialization;

namespace Nokia.Murzim.Connectivity
{
    /// <summary>
    /// Thrown when a reply from the device is not what the request expects.
    /// </summary>
    [Serializable]
    public class InvalidResponseException : Exception
    {
        public InvalidResponseException()
        {
        }

        public InvalidResponseException(string message) : base(message)
        {
        }

        public InvalidResponseException(string message, Exception inner) : base(message, inner)
        {
        }

        protected InvalidResponseException(SerializationInfo info, StreamingContext context) : base(info, context)
        {
        }
    }
}
