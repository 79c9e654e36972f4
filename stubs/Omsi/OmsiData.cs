// Stand-in for the OMSI/NAS service framework (Nokia.Omsi, Nokia.Omsi.Data): what an
// application gives when it logs in to an OMSI module.
using System.Globalization;
using Nokia.Omsi.Data;

namespace Nokia.Omsi.Data
{
    /// <summary>
    /// The application that logs in.
    /// </summary>
    public class ApplicationInfo
    {
        /// <summary>Initializes the application info.</summary>
        public ApplicationInfo(string vendor, string name, string version)
        {
            this.Vendor = vendor;
            this.Name = name;
            this.Version = version;
        }

        /// <summary>Gets the vendor.</summary>
        public string Vendor { get; private set; }

        /// <summary>Gets the name.</summary>
        public string Name { get; private set; }

        /// <summary>Gets the version.</summary>
        public string Version { get; private set; }
    }
}

namespace Nokia.Omsi
{
    /// <summary>
    /// The mode an application works in.
    /// </summary>
    public enum Mode
    {
        /// <summary>Product adaptation.</summary>
        PA
    }

    /// <summary>
    /// A login to an OMSI module.
    /// </summary>
    public class LoginParameters
    {
        /// <summary>Initializes the login.</summary>
        public LoginParameters(string userName, string password, ApplicationInfo applicationInfo, Mode mode, CultureInfo culture)
        {
            this.UserName = userName;
            this.Password = password;
            this.ApplicationInfo = applicationInfo;
            this.Mode = mode;
            this.Culture = culture;
        }

        /// <summary>Gets the user name.</summary>
        public string UserName { get; private set; }

        /// <summary>Gets the password.</summary>
        public string Password { get; private set; }

        /// <summary>Gets the application.</summary>
        public ApplicationInfo ApplicationInfo { get; private set; }

        /// <summary>Gets the mode.</summary>
        public Mode Mode { get; private set; }

        /// <summary>Gets the culture of the session.</summary>
        public CultureInfo Culture { get; private set; }
    }
}
