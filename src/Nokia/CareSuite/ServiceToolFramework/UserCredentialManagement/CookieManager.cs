/*
 * Keeps one credential file per server configuration name in a folder under the common application
 * data directory, each file holding the login and password joined by a separator and passed
 * through XOREncryptDecrypt. A file's creation time serves as its last-use stamp. Saving and
 * reading both set it to now, and a read deletes a file older than four hours, so the window
 * slides with each use. The static constructor creates the folder before any member runs, and
 * every instance works on that same folder.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Security.AccessControl;
using System.Security.Principal;
using System.Text;
using Nokia.CareSuite.Framework;
using Nokia.CareSuite.Framework.Diagnostics;
using Nokia.CareSuite.Framework.Model;

namespace Nokia.CareSuite.ServiceToolFramework.UserCredentialManagement
{
    public sealed class CookieManager
    {
        private const string Separator = "_|_";
        private static string cookieDirectory;

        static CookieManager()
        {
            cookieDirectory = Path.Combine(EnvironmentVariableExpander.Expand("$(CommonApplicationData)"), "Nokia" + Path.DirectorySeparatorChar + "UCM");

            // The access rule is added only when this call creates the folder. A folder that
            // already exists keeps the rules it has.
            if (!Directory.Exists(cookieDirectory))
            {
                Directory.CreateDirectory(cookieDirectory);
                try
                {
                    DirectorySecurity ds = Directory.GetAccessControl(cookieDirectory);
                    ds.AddAccessRule(new FileSystemAccessRule(CurrentUser, FileSystemRights.FullControl, AccessControlType.Allow));
                    Directory.SetAccessControl(cookieDirectory, ds);
                }
                catch (PlatformNotSupportedException ex)
                {
                    // Mono outside Windows has no access control lists: the folder keeps its file permissions.
                    CareSuiteTracer<CookieManager>.WriteError(ex, "No access rules for " + cookieDirectory);
                }
            }
        }

        public string CookieDirectory 
        {
            get { return cookieDirectory; }
        }

        private static IdentityReference CurrentUser
        {
            get
            {
                return WindowsIdentity.GetCurrent().User;
            }
        }

        /// <summary>
        /// Keys are bare file names, which equal the server configuration names SaveCookie used.
        /// ReadCookie deletes expired files on the way, and those files and empty ones are left out
        /// of the result.
        /// </summary>
        public Dictionary<string, UserCredential> GetAllCookies()
        {
            var cookies = new Dictionary<string, UserCredential>();
            foreach (var fileName in Directory.GetFiles(this.CookieDirectory))
            {
                var cookieName = fileName.Substring(fileName.LastIndexOf(Path.DirectorySeparatorChar) + 1);
                var cookie = this.ReadCookie(cookieName);
                if (cookie != null)
                {
                    cookies.Add(cookieName, cookie);
                }
            }

            return cookies;
        }

        public UserCredential ReadCookie(string cookieName)
        {
            var fileName = Path.Combine(this.CookieDirectory, cookieName);
            if (!File.Exists(fileName))
            {
                return null;
            }

            // The validity check runs before reading, so an expired cookie is removed from disk
            // and the caller gets the same null as for a missing one.
            if (!this.IsValid(fileName))
            {
                File.Delete(fileName);
                return null;
            }

            string cookieText;
            using (var sr = new StreamReader(fileName, Encoding.UTF8))
            {
                cookieText = sr.ReadToEnd();
            }

            // Refreshing the creation time on each read restarts the four-hour window. This
            // happens even when the file turns out empty and null is returned.
            File.SetCreationTime(fileName, DateTime.Now);

            if (string.IsNullOrEmpty(cookieText))
            {
                return null;
            }

            string actualCookie = XOREncryptDecrypt.Decrypt(cookieText);

            var result = actualCookie.Split(new[] { Separator }, StringSplitOptions.RemoveEmptyEntries);

            // The split drops empty parts. No parts gives an empty login and password, one part
            // becomes the login with an empty password, and two or more parts use only the first
            // two. The credential carries a new default ServerConfiguration, which callers
            // replace.
            switch (result.Length)
            {
                case 0:
                    return new UserCredential(string.Empty, string.Empty);
                case 1:
                    return new UserCredential(result[0], string.Empty);
                default:
                    return new UserCredential(result[0], result[1]);
            }
        }

        public void SaveCookie(UserCredential userCredential)
        {
            if (userCredential.ServerConfiguration == null)
            {
                throw new ArgumentException("ServerConfiguration");
            }

            var fileName = Path.Combine(this.CookieDirectory, userCredential.ServerConfiguration.Name);
            using (var sw = new StreamWriter(fileName, false, Encoding.UTF8))
            {
                sw.Write(XOREncryptDecrypt.Encrypt(string.Format("{0}{1}{2}", userCredential.Login, Separator, userCredential.Password)));
            }

            // On Windows an overwritten file keeps its earlier creation time, so the time is set
            // here to start a fresh four-hour window.
            if (File.Exists(fileName))
            {
                File.SetCreationTime(fileName, DateTime.Now);
            }

            try
            {
                // The cookie holds a password, so it keeps no inherited rules: only its user may read it.
                var fSecurity = File.GetAccessControl(fileName);
                fSecurity.SetAccessRuleProtection(true, false);
                fSecurity.AddAccessRule(new FileSystemAccessRule(CurrentUser, FileSystemRights.FullControl, AccessControlType.Allow));
                File.SetAccessControl(fileName, fSecurity);
            }
            catch (PlatformNotSupportedException ex)
            {
                // Mono outside Windows has no access control lists: the cookie keeps its file permissions.
                CareSuiteTracer<CookieManager>.WriteError(ex, "No access rules for " + fileName);
            }
        }

        /// <summary>
        /// Example: a cookie stamped at 10:00 and read at 13:59 is 239 minutes old and valid. Read
        /// at 14:00 it is 240 minutes old and fails, because the comparison is strict.
        /// </summary>
        private bool IsValid(string fileName)
        {
            var fileCreationTime = File.GetCreationTime(fileName);
            var difference = DateTime.Now.Subtract(fileCreationTime);

            // 4 hours
            return difference.TotalMinutes < 240;
        }
    }
}
