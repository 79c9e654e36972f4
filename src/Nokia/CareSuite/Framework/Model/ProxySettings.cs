using System;
using System.Net;

namespace Nokia.CareSuite.Framework.Model
{
    /// <summary>
    /// The user's proxy settings; in <see cref="Model.ProxyMode.Manual"/> mode they are the proxy itself.
    /// </summary>
    public class ProxySettings : IWebProxy
    {
        /// <summary>
        /// Initializes new, empty proxy settings in <see cref="Model.ProxyMode.None"/> mode.
        /// </summary>
        public ProxySettings()
        {
            this.Address = string.Empty;
            this.Port = string.Empty;
            this.UserName = string.Empty;
            this.Password = string.Empty;
        }

        /// <summary>
        /// Gets or sets the proxy mode.
        /// </summary>
        public ProxyMode ProxyMode { get; set; }

        /// <summary>
        /// Gets or sets the proxy host name or address.
        /// </summary>
        public string Address { get; set; }

        /// <summary>
        /// Gets or sets the proxy port; empty for the scheme's default.
        /// </summary>
        public string Port { get; set; }

        /// <summary>
        /// Gets or sets the user name for the proxy; empty when it needs none.
        /// </summary>
        public string UserName { get; set; }

        /// <summary>
        /// Gets or sets the password for the proxy.
        /// </summary>
        public string Password { get; set; }

        /// <summary>
        /// Gets or sets the credentials given to the proxy, made from <see cref="UserName"/> and <see cref="Password"/>.
        /// </summary>
        public ICredentials Credentials
        {
            get
            {
                return string.IsNullOrEmpty(this.UserName) ? null : new NetworkCredential(this.UserName, this.Password);
            }

            set
            {
                var credential = value as NetworkCredential;
                this.UserName = credential == null ? string.Empty : credential.UserName;
                this.Password = credential == null ? string.Empty : credential.Password;
            }
        }

        /// <summary>
        /// Returns the address of the proxy for a destination.
        /// </summary>
        public Uri GetProxy(Uri destination)
        {
            var builder = new UriBuilder("http", this.Address);
            if (!string.IsNullOrEmpty(this.Port))
            {
                builder.Port = int.Parse(this.Port);
            }

            return builder.Uri;
        }

        /// <summary>
        /// Returns whether a host is reached without the proxy: only the local machine is.
        /// </summary>
        public bool IsBypassed(Uri host)
        {
            return host.IsLoopback;
        }
    }
}
