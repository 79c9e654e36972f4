using System.Collections.ObjectModel;

namespace Nokia.CareSuite.Framework.Model
{
    /// <summary>
    /// Where the plug-in manager scans for plug-ins and searches for the assemblies they need.
    /// </summary>
    public class PlugInManagerSettings
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="PlugInManagerSettings"/> class: the
        /// application's own folder and no search paths.
        /// </summary>
        public PlugInManagerSettings()
        {
            this.PlugInScanPath = ".";
            this.PlugInSearchPaths = new Collection<string>();
        }

        /// <summary>
        /// Gets or sets the folder scanned for plug-ins.
        /// </summary>
        public string PlugInScanPath { get; set; }

        /// <summary>
        /// Gets the folders searched for assemblies the plug-ins reference.
        /// </summary>
        public Collection<string> PlugInSearchPaths { get; private set; }
    }
}
