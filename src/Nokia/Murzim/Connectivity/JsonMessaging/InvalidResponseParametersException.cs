/*
 * Exception thrown by MurzimMessaging.SendAndReceive when a device reply carries an error object.
 * Its four constructors pass the message, inner exception or serialization data straight to
 * Exception.
 */
using System;
using System.Runtime.Serialization;

namespace Nokia.Murzim.Connectivity.JsonMessaging
{
    [Serializable]
    public class InvalidResponseParametersException : Exception
    {
        public InvalidResponseParametersException()
        {
        }

        public InvalidResponseParametersException(string message) : base(message)
        {
        }

        public InvalidResponseParametersException(string message, Exception inner) : base(message, inner)
        {
        }

        protected InvalidResponseParametersException(SerializationInfo info, StreamingContext context) : base(info, context)
        {
        }
    }
}
