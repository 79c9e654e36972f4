/*
 * Service that checks user credentials against the repository, tracks who is signed in and manages
 * proxy settings. The signed-in credential, the online flag and the cookie store are static and
 * shared by all instances. Credentials added per application id live in each instance. A
 * successful check sets the current or per-application credential, may write a cookie through
 * CookieManager, and sets IsOnline. ReadCookie and ReadCookieAndSave restore credentials from
 * cookies without a server check. Proxy settings are loaded from Proxy.xml on the first proxy call
 * and cached as an IWebProxy.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Security.Authentication;
using Nokia.CareSuite.Framework;
using Nokia.CareSuite.Framework.Diagnostics;
using Nokia.CareSuite.Framework.Model;
using Nokia.CareSuite.Framework.Service;
using Nokia.CareSuite.ServiceToolFramework.UserCredentialManagement.Properties;
using Nokia.Enterprise.Repository;

namespace Nokia.CareSuite.ServiceToolFramework.UserCredentialManagement
{
    public sealed class UserCredentialManager : ServiceBase
    {
        private static readonly CookieManager cookieManager = new CookieManager();

        /// <summary>
        /// Per-instance credentials keyed by application id. CheckAndAddCredentials and
        /// ReadCookieAndSave with a positive id fill it, and neither touches CurrentUserCredential
        /// on that path.
        /// </summary>
        private Dictionary<int, UserCredential> savedCredentials;
        /// <summary>
        /// Stays null until the first proxy call. GetProxy, GetProxySettingsFromFile and SetProxy
        /// test this null to decide whether to run InitializeProxy.
        /// </summary>
        private ProxySettingsProvider proxyProvider;
        private IWebProxy currentProxy;

        public UserCredentialManager()
        {
            this.savedCredentials = new Dictionary<int, UserCredential>();
        }

        public event EventHandler<EventArgs> CurrentCredentialChanged;
        public event EventHandler ProxySettingsChanged;
        
        public string ServerMaintenanceBreakInfo
        {
            get;
            set;
        }

        public static UserCredential CurrentUserCredential { get; private set; }

        public static string ApplicationName { get; set; }

        public static bool IsOnline { get; private set; }

        internal static CookieManager CookieManager
        {
            get { return cookieManager; }
        }

        /// <summary>
        /// Rewriting the cookie stamps its creation time anew, which restarts the four-hour
        /// validity that CookieManager checks. Nothing happens when no one is signed in or the
        /// credential opted out of cookies.
        /// </summary>
        public static void ModyfiCookieExpirationDate()
        {            
            if (CurrentUserCredential != null && CurrentUserCredential.SaveCookie)
            {
                CookieManager.SaveCookie(CurrentUserCredential);
            }
        }

        /// <summary>
        /// Only clears the static state. Stored cookies and per-application credentials stay.
        /// </summary>
        public static void SwitchToOfflineMode()
        {
            IsOnline = false;
            CurrentUserCredential = null;
        }

        //returns null if no file with info
        public ServerConfiguration[] GetAvaliableChannels()
        {
            // A relative name, so File.Exists and the load resolve it against the process's
            // current directory.
            return GetAvaliableChannels("usergroupsconfiguration.cfg");
        }

        public ServerConfiguration[] GetAvaliableChannels(string configurationFilePath)
        {
            var serverConfigurations = new ServerConfigurations();
            if (File.Exists(configurationFilePath))
            {
                serverConfigurations.LoadFromFile(configurationFilePath);
                // Copies the loaded configurations into an array in their order. A missing file
                // gives null rather than an empty array.
                ServerConfiguration[] configs = new ServerConfiguration[serverConfigurations.Count];
                for (int i = 0; i < serverConfigurations.Count; i++)
                {
                    configs[i] = serverConfigurations[i];
                }

                return configs;
            }

            return null;
        }

        public bool ShowLoginDialogRequired(string configurationFilePath)
        {
            var conf = this.GetAvaliableChannels(configurationFilePath);
            // The dialog can be skipped only when exactly one channel exists and it needs no
            // authentication. No file, zero channels or several channels all require the dialog.
            return conf == null || conf.Length != 1 || conf[0].AuthenticationRequired;
        }

        public bool ShowLoginDialogRequired()
        {
            var conf = this.GetAvaliableChannels();
            return conf == null || conf.Length != 1 || conf[0].AuthenticationRequired;
        }

        /// <summary>
        /// Same as the overload below with saveCookie set to true.
        /// </summary>
        public void CheckAndSaveCredential(string userName, string password, ServerConfiguration serverConfiguration, string applicationFriendlyName, string applicationVersion, IWebProxy proxy)
        {
            this.CheckAndSaveCredential(userName, password, serverConfiguration, applicationFriendlyName, applicationVersion, true, proxy);
        }

        /// <summary>
        /// Sets the current credential without contacting the server, and saves a cookie by
        /// default.
        /// </summary>
        public void SaveCredential(string userName, string password, ServerConfiguration serverConfiguration, string applicationFriendlyName, string applicationVersion, IWebProxy proxy)
        {
            this.SaveCredential(userName, password, serverConfiguration, applicationFriendlyName, applicationVersion, proxy, true);
        }

        public void SaveCredential(string userName, string password, ServerConfiguration serverConfiguration, string applicationFriendlyName, string applicationVersion, IWebProxy proxy, bool saveCookie)
        {
            // The credential is replaced before the event fires, so handlers read the new
            // CurrentUserCredential. The cookie is written afterwards, and SaveCookie throws if
            // serverConfiguration is null, which leaves IsOnline unchanged.
            CurrentUserCredential = new UserCredential(userName, password, serverConfiguration, saveCookie);
            var applicationChanged = this.CurrentCredentialChanged;
            if (applicationChanged != null)
            {
                applicationChanged(this, EventArgs.Empty);
            }

            if (saveCookie)
            {
                CookieManager.SaveCookie(CurrentUserCredential);
            }

            IsOnline = true;
        }

        public void CheckAndSaveCredential(string userName, string password, ServerConfiguration serverConfiguration, string applicationFriendlyName, string applicationVersion, bool saveCookie)
        {
            // Uses the cached proxy from the proxy file, which is read on first use.
            this.CheckAndSaveCredential(userName, password, serverConfiguration, applicationFriendlyName, applicationVersion, saveCookie, this.GetProxy());
        }

        public void CheckAndSaveCredential(string userName, string password, ServerConfiguration serverConfiguration, string applicationFriendlyName, string applicationVersion, bool saveCookie, IWebProxy proxy)
        {
            CareSuiteTracer<UserCredentialManager>.WriteInformation("Check credentials: Start");

            // Any exception from the check propagates unchanged before the current credential, the
            // cookie or IsOnline is touched.
            Repository.CheckCredentials(new ServerAccessProperties(userName, password, applicationFriendlyName, applicationVersion, "Nokia", serverConfiguration, proxy));

            CareSuiteTracer<UserCredentialManager>.WriteInformation("Check credentials: Finish");

            CurrentUserCredential = new UserCredential(userName, password, serverConfiguration, saveCookie);

            var applicationChanged = this.CurrentCredentialChanged;
            if (applicationChanged != null)
            {
                applicationChanged(this, EventArgs.Empty);
            }

            if (saveCookie)
            {
                CookieManager.SaveCookie(CurrentUserCredential);
            }

            IsOnline = true;
        }

        /// <summary>
        /// Checks only and changes no state. The listed exception types are rethrown as
        /// IncorrectCredentialsException with a resource message, and any other exception passes
        /// through as it is.
        /// </summary>
        public void CheckCredentials(string userName, string password, ServerConfiguration serverConfiguration, string applicationFriendlyName, string applicationVersion, IWebProxy proxy)
        {
            CareSuiteTracer<UserCredentialManager>.WriteInformation("Check credentials: Start");
            try
            {
                Repository.CheckCredentials(new ServerAccessProperties(userName, password, applicationFriendlyName, applicationVersion, "Nokia", serverConfiguration, proxy));
            }
            catch (TrustException ex)
            {
                throw new IncorrectCredentialsException(Resources.LoginError_TrustedException_Message, ex);
            }
            catch (ProxyAuthenticationException ex)
            {
                throw new IncorrectCredentialsException(Resources.LoginError_ProxyAuthenticationException_Message, ex);
            }
            catch (WebException ex)
            {
                throw new IncorrectCredentialsException(Resources.LoginError_NetworkError_Failed_Message, ex);
            }
            catch (InvalidOperationException ex)
            {
                throw new IncorrectCredentialsException(Resources.LoginError_ServerConnection_Failed_Message, ex);
            }
            catch (AuthenticationException ex)
            {
                throw new IncorrectCredentialsException(Resources.LoginError_Authentication_Failed_Message, ex);
            }
            catch (UnauthorizedAccessException ex)
            {
                // UnauthorizedAccessException gets the same authentication-failed message as
                // AuthenticationException.
                throw new IncorrectCredentialsException(Resources.LoginError_Authentication_Failed_Message, ex);
            }
            catch (MaintenanceBreakException ex)
            {
                throw new IncorrectCredentialsException(Resources.LoginError_No_FIRE_Message, ex);
            }
        }

        public void CheckAndAddCredentials(string userName, string password, ServerConfiguration serverConfiguration, string applicationFriendlyName, string applicationVersion, int applicationId, bool saveCookie)
        {
            this.CheckAndAddCredentials(userName, password, serverConfiguration, applicationFriendlyName, applicationVersion, applicationId, saveCookie, this.GetProxy());
        }

        public void CheckAndAddCredentials(string userName, string password, ServerConfiguration serverConfiguration, string applicationFriendlyName, string applicationVersion, int applicationId, bool saveCookie, IWebProxy webProxy)
        {
            Repository.CheckCredentials(new ServerAccessProperties(userName, password, applicationFriendlyName, applicationVersion, "Nokia", serverConfiguration, webProxy));

            // Replaces any credential already stored for this id. Unlike CheckAndSaveCredential,
            // it raises no event and leaves CurrentUserCredential as it is.
            this.savedCredentials[applicationId] = new UserCredential(userName, password, serverConfiguration, saveCookie);
            if (saveCookie)
            {
                CookieManager.SaveCookie(this.savedCredentials[applicationId]);
            }

            IsOnline = true;
        }

        public UserCredential GetCredentials(int applicationId)
        {
            if (!this.savedCredentials.ContainsKey(applicationId))
            {
                return null;
            }

            return this.savedCredentials[applicationId];
        }

        public UserCredential ReadCookie(ServerConfiguration serverConfiguration)
        {
            // The cookie file is looked up by the configuration's name, and the credential it
            // yields carries a default configuration, so the given one is attached here. Reading
            // also refreshes the cookie's four-hour window.
            UserCredential credential = CookieManager.ReadCookie(serverConfiguration.Name);
            if (credential != null)
            {
                credential.ServerConfiguration = serverConfiguration;
            }

            return credential;
        }

        public UserCredential ReadCookieAndSave(ServerConfiguration serverConfiguration) 
        {
            // Id 0 sends the credential to CurrentUserCredential rather than to the
            // per-application table.
            return this.ReadCookieAndSave(serverConfiguration, 0);
        }

        public UserCredential ReadCookieAndSave(ServerConfiguration serverConfiguration, int appId)
        {
            UserCredential credential = CookieManager.ReadCookie(serverConfiguration.Name);
            if (credential != null)
            {
                credential.ServerConfiguration = serverConfiguration;
                // Only a positive id stores the credential per application. Zero or a negative id
                // makes it current and raises CurrentCredentialChanged. IsOnline is not set on
                // either path.
                if (appId > 0)
                {
                    this.savedCredentials[appId] = credential;
                }
                else
                {
                    CurrentUserCredential = credential;
                    var applicationChanged = this.CurrentCredentialChanged;
                    if (applicationChanged != null)
                    {
                        applicationChanged(this, EventArgs.Empty);
                    }
                }
            }

            return credential;
        }

        /// <summary>
        /// Get proxy
        /// </summary>
        /// <returns>Proxy</returns>
        public IWebProxy GetProxy()
        {
            if (this.proxyProvider == null)
            {
                this.InitializeProxy();
            }

            // May return null when the stored mode is neither Manual nor System.
            return this.currentProxy;
        }

        public ProxySettings GetProxySettingsFromFile()
        {
            if (this.proxyProvider == null)
            {
                this.InitializeProxy();
            }

            // Reads the file again on every call instead of returning the cached proxy.
            return this.proxyProvider.ReadProxy();
        }

        public void SetProxy(ProxySettings proxySettings)
        {
            if (this.proxyProvider == null)
            {
                this.InitializeProxy();
            }

            // Equals compares the new settings with the cached IWebProxy, which is the system
            // proxy object or a ProxySettings instance. Only when it reports a difference are the
            // file rewritten, the cache replaced and the event raised.
            if (!proxySettings.Equals(this.currentProxy))
            {
                this.proxyProvider.WriteProxy(proxySettings);
                this.SetCurrentProxy(proxySettings);
                EventHandler handler = this.ProxySettingsChanged;
                if (handler != null)
                {
                    // The sender is the new current proxy, which is null for a mode other than
                    // Manual or System, and not this manager.
                    handler(this.currentProxy, EventArgs.Empty);
                }
            }
        }

        public override void StartService()
        {
            base.StartService();
            CareSuiteTracer<UserCredentialManager>.WriteInformation("UserCredentialManager service has started.");
        }

        public override void StopService()
        {
            base.StopService();
            CareSuiteTracer<UserCredentialManager>.WriteInformation("UserCredentialManager service has stopped.");
        }

        private void InitializeProxy()
        {
            string directory = EnvironmentVariableExpander.Expand("$(NokiaCommonApplicationData)");
            string fileName = Path.Combine(directory, "Proxy.xml");
            this.proxyProvider = new ProxySettingsProvider(fileName);
            ProxySettings proxySettings;
            // On first use the provider's constructor creates the folder and a file with System
            // mode is written here, so later reads find a file.
            if (this.proxyProvider.FileExist(fileName))
            {
                proxySettings = this.proxyProvider.ReadProxy();
            }
            else
            {
                proxySettings = new ProxySettings();
                proxySettings.ProxyMode = ProxyMode.System;
                this.proxyProvider.WriteProxy(proxySettings);
            }

            SetCurrentProxy(proxySettings);
        }

        private void SetCurrentProxy(ProxySettings proxy)
        {
            // Manual uses the settings object itself as the IWebProxy, System asks the operating
            // system for its configured proxy, and every other mode leaves no proxy.
            switch (proxy.ProxyMode)
            {
                case ProxyMode.Manual:
                    this.currentProxy = proxy;
                    break;
                case ProxyMode.System:
                    this.currentProxy = WebRequest.GetSystemWebProxy();
                    break;
                default:
                    this.currentProxy = null;
                    break;
            }
        }
    }
}
