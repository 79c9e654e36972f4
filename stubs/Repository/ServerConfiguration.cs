// Stand-in for the sign-in/repository server client (Nokia.Enterprise.Repository): one channel
// of the server, as the user-groups configuration file names it.
namespace Nokia.Enterprise.Repository
{
    /// <summary>
    /// A server channel: its name and whether signing in to it needs a user and password.
    /// </summary>
    public class ServerConfiguration
    {
        /// <summary>
        /// Gets or sets the channel's name.
        /// </summary>
        public string Name { get; set; }

        /// <summary>
        /// Gets or sets whether the channel needs a user and password.
        /// </summary>
        public bool AuthenticationRequired { get; set; }
    }
}
