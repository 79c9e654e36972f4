/*
 * Holds a login and password for one server configuration, kept in SecureString objects and turned
 * back into plain strings each time Login or Password is read. It also records whether the
 * credential should be written to a cookie. It converts explicitly into the ServerAccessProperties
 * used to contact the repository.
 */
using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;
using System.Security;
using Nokia.Enterprise.Repository;

namespace Nokia.CareSuite.ServiceToolFramework.UserCredentialManagement
{
    public sealed class UserCredential
    {
        private readonly SecureString login = new SecureString();
        private readonly SecureString password = new SecureString();

        private ServerConfiguration serverConfiguration = new ServerConfiguration();

        /// <summary>
        /// The shorter constructors pass a new ServerConfiguration and set SaveCookie to true.
        /// </summary>
        public UserCredential(IEnumerable<char> login, IEnumerable<char> password)
            : this(login, password, new ServerConfiguration(), true)
        {
        }

        public UserCredential(IEnumerable<char> login, IEnumerable<char> password, ServerConfiguration serverConfiguration)
            : this(login, password, serverConfiguration, true)
        {
        }

        /// <summary>
        /// The characters are copied one at a time, so any string or char sequence works. A null
        /// login or password makes the foreach throw.
        /// </summary>
        public UserCredential(IEnumerable<char> login, IEnumerable<char> password, ServerConfiguration serverConfiguration, bool saveCookie)
        {
            foreach (var current in login)
            {
                this.login.AppendChar(current);
            }

            foreach (var current in password)
            {
                this.password.AppendChar(current);
            }

            this.serverConfiguration = serverConfiguration;
            this.SaveCookie = saveCookie;
        }

        public string Login
        {
            get
            {
                return PlainText(this.login);
            }
        }

        /// <summary>
        /// Each read creates a new plain string through PlainText and leaves the secure copy
        /// unchanged.
        /// </summary>
        public string Password
        {
            get
            {
                return PlainText(this.password);
            }
        }

        /// <summary>
        /// Copies the secure text out through a BSTR that is zeroed and freed afterwards.
        /// </summary>
        private static string PlainText(SecureString secureString)
        {
            IntPtr intPtr = Marshal.SecureStringToBSTR(secureString);
            try
            {
                return Marshal.PtrToStringUni(intPtr);
            }
            finally
            {
                Marshal.ZeroFreeBSTR(intPtr);
            }
        }

        public ServerConfiguration ServerConfiguration
        {
            get { return this.serverConfiguration; }
            set { this.serverConfiguration = value; }
        }

        public bool SaveCookie { get; private set; }

        /// <summary>
        /// Copies the plain login and password and the same ServerConfiguration reference, and
        /// fixes the vendor to Nokia, as UserCredentialManager does in its direct checks.
        /// </summary>
        public static explicit operator ServerAccessProperties(UserCredential uc)
        {
            var properties = new ServerAccessProperties
            {
                UserName = uc.Login,
                Password = uc.Password,
                ServerConfiguration = uc.ServerConfiguration,
                ApplicationVendor = "Nokia"
            };

            return properties;
        }
    }
}
