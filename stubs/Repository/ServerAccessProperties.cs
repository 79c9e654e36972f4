// Stand-in for the sign-in/repository server client (Nokia.Enterprise.Repository): what a
// sign-in sends to the server.
using System.Net;

namespace Nokia.Enterprise.Repository
{
    /// <summary>
    /// The user, the application and the channel of a sign-in.
    /// </summary>
    public class ServerAccessProperties
    {
        /// <summary>
        /// Initializes empty access properties.
        /// </summary>
        public ServerAccessProperties()
        {
        }

        /// <summary>
        /// Initializes access properties with every value.
        /// </summary>
        public ServerAccessProperties(string userName, string password, string applicationName, string applicationVersion, string applicationVendor, ServerConfiguration serverConfiguration, IWebProxy proxy)
        {
            this.UserName = userName;
            this.Password = password;
            this.ApplicationName = applicationName;
            this.ApplicationVersion = applicationVersion;
            this.ApplicationVendor = applicationVendor;
            this.ServerConfiguration = serverConfiguration;
            this.Proxy = proxy;
        }

        /// <summary>Gets or sets the user name.</summary>
        public string UserName { get; set; }

        /// <summary>Gets or sets the password.</summary>
        public string Password { get; set; }

        /// <summary>Gets or sets the signing-in application's name.</summary>
        public string ApplicationName { get; set; }

        /// <summary>Gets or sets the signing-in application's version.</summary>
        public string ApplicationVersion { get; set; }

        /// <summary>Gets or sets the signing-in application's vendor.</summary>
        public string ApplicationVendor { get; set; }

        /// <summary>Gets or sets the server channel.</summary>
        public ServerConfiguration ServerConfiguration { get; set; }

        /// <summary>Gets or sets the proxy to reach the server through.</summary>
        public IWebProxy Proxy { get; set; }
    }
}
