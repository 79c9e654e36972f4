using System;
using System.Diagnostics;
using System.Globalization;
using System.IO;
using System.Reflection;
using System.Text;

namespace Nokia.CareSuite.Framework.SystemInformationProvider
{
    /// <summary>
    /// Writes system information files: the machine, the runtime, the process and its assemblies.
    /// </summary>
    public class SystemInformationController
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="SystemInformationController"/> class.
        /// </summary>
        /// <param name="systemInfoFolder">The folder the files are written to.</param>
        public SystemInformationController(string systemInfoFolder)
        {
            this.SystemInfoFolder = systemInfoFolder;
        }

        /// <summary>
        /// Gets the folder the files are written to.
        /// </summary>
        public string SystemInfoFolder { get; private set; }

        /// <summary>
        /// Writes a system information file at once, e.g. after an unhandled exception.
        /// </summary>
        /// <returns>The path of the file written.</returns>
        public string CreateSystemInfoFileUrgently()
        {
            DateTime now = DateTime.Now;
            var text = new StringBuilder();
            text.AppendLine("Time: " + now.ToString("o", CultureInfo.InvariantCulture));
            text.AppendLine("OS: " + Environment.OSVersion);
            text.AppendLine("Runtime: " + Environment.Version);
            text.AppendLine("Machine: " + Environment.MachineName);
            using (Process process = Process.GetCurrentProcess())
            {
                text.AppendLine("Process: " + process.ProcessName + " (" + process.Id + "), working set " + process.WorkingSet64);
            }

            text.AppendLine("Assemblies:");
            foreach (Assembly assembly in AppDomain.CurrentDomain.GetAssemblies())
            {
                text.AppendLine("  " + assembly.FullName);
            }

            Directory.CreateDirectory(this.SystemInfoFolder);
            string path = Path.Combine(this.SystemInfoFolder,
                                       "SystemInfo_" + now.ToString("yyyyMMdd_HHmmss_fff", CultureInfo.InvariantCulture) + ".txt");
            File.WriteAllText(path, text.ToString());
            return path;
        }
    }
}
