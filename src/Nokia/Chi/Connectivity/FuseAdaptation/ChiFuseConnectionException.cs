using System;
using System.Linq;

namespace Nokia.Chi.Connectivity.FuseAdaptation
{
    /// <summary>
    /// Serializable, so it can cross remoting boundaries, together with the protected constructor
    /// below.
    /// </summary>
    [Serializable()]
    public class ChiFuseConnectionException : System.Exception
    {
        public ChiFuseConnectionException() : base() { }
        public ChiFuseConnectionException(string message) : base(message) { }
        public ChiFuseConnectionException(string message, System.Exception inner) : base(message, inner) { }

        // A constructor is needed for serialization when an
        // exception propagates from a remoting server to the client.
        protected ChiFuseConnectionException(System.Runtime.Serialization.SerializationInfo info,
            System.Runtime.Serialization.StreamingContext context) : base(info, context) { }
    }
}
