// Stand-in for the sign-in/repository server client (Nokia.Enterprise.Repository): the errors
// of a sign-in that the caller maps to its own messages.
using System;

namespace Nokia.Enterprise.Repository
{
    /// <summary>
    /// The server does not trust the host the sign-in comes from.
    /// </summary>
    public class TrustException : Exception
    {
        /// <summary>Initializes the exception with a message.</summary>
        public TrustException(string message) : base(message)
        {
        }
    }

    /// <summary>
    /// The proxy refused its credentials.
    /// </summary>
    public class ProxyAuthenticationException : Exception
    {
        /// <summary>Initializes the exception with a message.</summary>
        public ProxyAuthenticationException(string message) : base(message)
        {
        }
    }

    /// <summary>
    /// The server is down for a maintenance break.
    /// </summary>
    public class MaintenanceBreakException : Exception
    {
        /// <summary>Initializes the exception with a message.</summary>
        public MaintenanceBreakException(string message) : base(message)
        {
        }
    }
}
