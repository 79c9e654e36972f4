/*
 * Sets up a private temporary data folder once per run and drives UserCredentialManager and
 * CookieManager against it. Credentials are checked against a user list file there, cookies and
 * the proxy file are written there, and each test reads them back. UserCredentialManager.IsOnline
 * and CurrentUserCredential are static, so every test shares them. The credential test depends on
 * their order: check and save, go offline, then read the cookie.
 */
using System;
using System.IO;
using System.Net;
using System.Security.Authentication;
using System.Security.Principal;
using Nokia.CareSuite.Framework.Model;
using Nokia.CareSuite.ServiceToolFramework.UserCredentialManagement;
using Nokia.Enterprise.Repository;
using Xunit;

namespace ServiceTool.Tests
{
    /// <summary>
    /// Points the shared data folder and the sign-in stand-in's user list at a temporary folder,
    /// once for the whole run (the cookie folder is fixed at the cookie manager's first use).
    /// </summary>
    internal static class CredentialFolders
    {
        /// <summary>
        /// Initialized on the first touch of CredentialFolders, so the environment variables below
        /// are set before any code that reads them runs.
        /// </summary>
        public static readonly string Root = Init();

        private static string Init()
        {
            // A fresh GUID-named folder per run keeps cookies and proxy files from earlier runs
            // out of the way.
            string root = Path.Combine(Path.GetTempPath(), "ServiceToolTests-" + Guid.NewGuid().ToString("N"));
            // ProxyFile points into this subfolder, so it must exist before any proxy settings are
            // written.
            Directory.CreateDirectory(Path.Combine(root, "Nokia"));
            // The entry anna with password secret1 is the only account the tests sign in with. The
            // first line is written as a comment line.
            File.WriteAllLines(Path.Combine(root, "users.txt"), new[] { "# user list", "anna:secret1" });
            Environment.SetEnvironmentVariable("CommonApplicationData", root);
            // Repository reads the user list from the path in this variable, which makes the login
            // checks in these tests resolve against users.txt.
            Environment.SetEnvironmentVariable(Repository.UserListVariable, Path.Combine(root, "users.txt"));
            return root;
        }

        public static string ProxyFile
        {
            get { return Path.Combine(Root, "Nokia", "Proxy.xml"); }
        }
    }

    public class UserCredentialTests
    {
        private readonly UserCredentialManager manager;

        public UserCredentialTests()
        {
            // Reading Root forces CredentialFolders to initialize before the manager is built, so
            // the manager sees the temporary folders.
            Assert.NotNull(CredentialFolders.Root);
            this.manager = new UserCredentialManager();
        }

        [Fact]
        public void CredentialIsCheckedSavedAndReadBackAfterSwitchingOffline()
        {
            // The channel configuration is copied next to the test binaries and must describe
            // exactly one channel.
            ServerConfiguration[] channels = this.manager.GetAvaliableChannels(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "usergroupsconfiguration.cfg"));
            Assert.Single(channels);

            // The saving flag is true, which writes a cookie for the channel that
            // ReadCookieAndSave later finds.
            this.manager.CheckAndSaveCredential("anna", "secret1", channels[0], "Tests", "1.0", true, (IWebProxy)null);
            Assert.True(UserCredentialManager.IsOnline);
            UserCredentialManager.SwitchToOfflineMode();
            Assert.False(UserCredentialManager.IsOnline);
            // Going offline clears the current credential, so the read below has to come from the
            // saved cookie.
            Assert.Null(UserCredentialManager.CurrentUserCredential);

            UserCredential read = this.manager.ReadCookieAndSave(channels[0]);
            Assert.Equal("anna", read.Login);
            Assert.Equal("secret1", read.Password);
            // ReadCookieAndSave also installs the credential it read as the current one.
            Assert.Same(read, UserCredentialManager.CurrentUserCredential);
        }

        [Fact]
        public void CookieIsWrittenEncodedReadAndExpiresAfterFourHours()
        {
            var cookies = new CookieManager();
            cookies.SaveCookie(new UserCredential("bert", "pass word", new ServerConfiguration { Name = "CookieChannel" }));
            // The cookie file is named after the channel, here CookieChannel, inside the manager's
            // cookie directory.
            string file = Path.Combine(cookies.CookieDirectory, "CookieChannel");
            // The password contains a space, and it must not appear in the file as written text.
            Assert.DoesNotContain("pass word", File.ReadAllText(file));

            UserCredential read = cookies.ReadCookie("CookieChannel");
            Assert.Equal("bert", read.Login);
            Assert.Equal("pass word", read.Password);

            // The creation time is the cookie's clock; under Mono it follows the last write time.
            File.SetCreationTime(file, DateTime.Now.AddHours(-5));
            // The file is backdated by five hours, past the four-hour limit, so the next read
            // treats it as expired.
            File.SetLastWriteTime(file, DateTime.Now.AddHours(-5));
            Assert.Null(cookies.ReadCookie("CookieChannel"));
            // An expired cookie is deleted as well as ignored.
            Assert.False(File.Exists(file));
        }

        [Fact]
        public void ProxySettingsAreWrittenAndReadBackInEachMode()
        {
            // The same manager writes and reads each ProxyMode value in turn, so each pass
            // overwrites the previous file.
            foreach (ProxyMode mode in Enum.GetValues(typeof(ProxyMode)))
            {
                var settings = new ProxySettings { ProxyMode = mode, Address = "proxy" + mode, Port = "3128", UserName = "user", Password = "pw" + mode };
                this.manager.SetProxy(settings);

                ProxySettings read = this.manager.GetProxySettingsFromFile();
                Assert.Equal(mode, read.ProxyMode);
                Assert.Equal("proxy" + mode, read.Address);
                Assert.Equal("3128", read.Port);
                Assert.Equal("user", read.UserName);
                Assert.Equal("pw" + mode, read.Password);
                // The mode-specific password must not appear as plain text in the saved XML.
                Assert.DoesNotContain("pw" + mode, File.ReadAllText(CredentialFolders.ProxyFile));

                IWebProxy proxy = this.manager.GetProxy();
                // For None there is no proxy. For Manual the manager hands back the very settings
                // object it was given.
                Assert.Equal(mode == ProxyMode.None, proxy == null);
                Assert.Equal(mode == ProxyMode.Manual, proxy == settings);
            }
        }

        [Fact]
        public void OsRolesAnswerAsThePlatformDoes()
        {
            // The expected answers come straight from WindowsPrincipal, so the test holds for
            // whatever roles the running account has.
            var principal = new WindowsPrincipal(WindowsIdentity.GetCurrent());
            OsCurrentUser user = OsCurrentUser.Instance;
            Assert.Equal(principal.IsInRole(WindowsBuiltInRole.Administrator), user.IsAdministrator);
            Assert.Equal(principal.IsInRole(WindowsBuiltInRole.SystemOperator), user.IsSystemOperator);
            Assert.Equal(principal.IsInRole(WindowsBuiltInRole.PowerUser), user.IsPowerUser);
            Assert.Equal(principal.IsInRole(WindowsBuiltInRole.User), user.IsUser);
            Assert.Equal(principal.IsInRole(WindowsBuiltInRole.Guest), user.IsGuest);
        }

        [Fact]
        public void WrongPasswordGivesIncorrectCredentialsException()
        {
            // AuthenticationRequired forces a real check against the user list, where anna's
            // password is secret1 and not wrong.
            var channel = new ServerConfiguration { Name = "Default", AuthenticationRequired = true };
            var ex = Assert.Throws<IncorrectCredentialsException>(() => this.manager.CheckCredentials("anna", "wrong", channel, "Tests", "1.0", null));
            // The authentication failure is kept as the inner exception behind the user-facing
            // message.
            Assert.IsType<AuthenticationException>(ex.InnerException);
            Assert.Equal("Login or password incorrect.", ex.Message);
        }

        [Fact]
        public void ProxyFileInTheLegacyFormatIsRead()
        {
            // Older files store the mode as a Mode attribute value ManualProxy and keep the fields
            // as child elements without a password.
            File.WriteAllText(CredentialFolders.ProxyFile, "<Proxy Mode=\"ManualProxy\"><Address>legacy.test</Address><Port>8080</Port><UserName>old</UserName></Proxy>");

            // A new manager is built for this read instead of the shared one.
            var manager = new UserCredentialManager();
            ProxySettings read = manager.GetProxySettingsFromFile();
            Assert.Equal(ProxyMode.Manual, read.ProxyMode);
            Assert.Equal("legacy.test", read.Address);
            Assert.Equal("old", read.UserName);
            // The legacy address and port become the proxy URI returned for any destination.
            Assert.Equal(new Uri("http://legacy.test:8080/"), manager.GetProxy().GetProxy(new Uri("http://server.test/")));
        }
    }
}
