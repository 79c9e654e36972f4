// Stand-in for the sign-in/repository server client (Nokia.Enterprise.Repository). No server
// is called: the user and password are checked against a local user list that the user writes,
// a text file named by the environment variable SERVICETOOL_USERS with one "user:password" a
// line (empty lines and lines starting with # are skipped).
using System;
using System.IO;
using System.Net;
using System.Security.Authentication;

namespace Nokia.Enterprise.Repository
{
    /// <summary>
    /// The sign-in server.
    /// </summary>
    public static class Repository
    {
        /// <summary>
        /// The environment variable that names the user list.
        /// </summary>
        public const string UserListVariable = "SERVICETOOL_USERS";

        /// <summary>
        /// Checks a user and password. Throws <see cref="InvalidOperationException"/> when no user
        /// list is set, <see cref="WebException"/> when the list can't be read, and
        /// <see cref="AuthenticationException"/> when the user and password are not in it.
        /// </summary>
        /// <param name="properties">The sign-in.</param>
        public static void CheckCredentials(ServerAccessProperties properties)
        {
            string fileName = Environment.GetEnvironmentVariable(UserListVariable);
            if (string.IsNullOrEmpty(fileName))
            {
                throw new InvalidOperationException("No sign-in server set: " + UserListVariable + " names no user list.");
            }

            string[] lines;
            try
            {
                lines = File.ReadAllLines(fileName);
            }
            catch (IOException ex)
            {
                throw new WebException("The sign-in server can't be reached: " + ex.Message, ex, WebExceptionStatus.ConnectFailure, null);
            }

            string wanted = properties.UserName + ":" + properties.Password;
            foreach (string line in lines)
            {
                if (!line.StartsWith("#", StringComparison.Ordinal) && line == wanted)
                {
                    return;
                }
            }

            throw new AuthenticationException("Unknown user or wrong password for " + properties.UserName + ".");
        }
    }
}
