/*
 * UserCredentialManager.CheckCredentials throws this in place of network, trust, proxy,
 * authentication and maintenance errors, with a resource message and the original exception as
 * inner.
 */
using System;

namespace Nokia.CareSuite.ServiceToolFramework.UserCredentialManagement
{
    public class IncorrectCredentialsException : Exception
    {
        public IncorrectCredentialsException() : base()
        {
        }

        public IncorrectCredentialsException(string message) : base(message)
        {
        }

        public IncorrectCredentialsException(string message, Exception inner) : base(message, inner)
        {
        }
    }
}
