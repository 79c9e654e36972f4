using System;
using System.IO;
using System.Security.AccessControl;
using System.Security.Principal;
using Nokia.CareSuite.Framework.Diagnostics;

namespace Nokia.CareSuite.Framework.Preferences
{
    /// <summary>
    /// Access rules for the files kept in the shared preferences location, which every user of
    /// the machine reads and writes.
    /// </summary>
    public sealed class PreferencesLocationPolicy
    {
        private PreferencesLocationPolicy()
        {
        }

        /// <summary>
        /// Gives the group Everyone full control of a preferences file. Where the platform has
        /// no access control lists (Mono outside Windows) the file keeps the permissions the
        /// operating system gave it, and a trace says so.
        /// </summary>
        /// <param name="fileName">The file.</param>
        public static void SetFullControlForPreferencesFile(string fileName)
        {
            try
            {
                var everyone = new SecurityIdentifier(WellKnownSidType.WorldSid, null).Translate(typeof(NTAccount));
                FileSecurity security = File.GetAccessControl(fileName);
                security.AddAccessRule(new FileSystemAccessRule(everyone, FileSystemRights.FullControl, AccessControlType.Allow));
                File.SetAccessControl(fileName, security);
            }
            catch (PlatformNotSupportedException ex)
            {
                CareSuiteTracer<PreferencesLocationPolicy>.WriteError(ex, "No access rules on this platform; {0} keeps its file permissions.", fileName);
            }
        }
    }
}
