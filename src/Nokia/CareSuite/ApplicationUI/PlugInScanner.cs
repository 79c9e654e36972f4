/*
 * Configures and runs a plug-in scan from stored preferences. The constructor reads a scan path
 * and a list of search paths from the "PlugInScanningAndSearching" preference group into a
 * settings object. Scan then expands environment variables in each path, hands the paths to the
 * plug-in manager and runs its scan. Any failure reaches the caller as a PlugInScanException.
 */
using System;
using Nokia.CareSuite.ApplicationUI.Properties;
using Nokia.CareSuite.Framework.Model;
using Nokia.CareSuite.Framework.Preferences;
using Nokia.RD.PlugIn;

namespace Nokia.CareSuite.ApplicationUI
{
    /// <summary>
    /// Plugin scanner
    /// </summary>
    internal class PlugInScanner
    {
        #region Constructors (1)

        /// <summary>
        /// Initializes a new instance of the <see cref="PlugInScanner"/> class.
        /// </summary>
        /// <param name="plugInManager">The plug in manager.</param>
        /// <param name="preferencesManager">The preferences manager.</param>
        public PlugInScanner(PlugInManager plugInManager, ComponentPreferencesManager preferencesManager)
        {
            PlugInManager = plugInManager;
            PreferencesManager = preferencesManager;
            // Must run after PreferencesManager is assigned, because it reads from it.
            SetPlugInManagerSettings();
        }

        #endregion



        #region Properties

        private PlugInManager PlugInManager { get; set; }
        private PlugInManagerSettings PlugInManagerSettings { get; set; }

        private ComponentPreferencesManager PreferencesManager { get; set; }

        #endregion

        /// <summary>
        /// Scan plugins with PlugInManager
        /// </summary>
        /// <exception cref="PlugInScanException">Unable to scan plugins.</exception>
        public void Scan()
        {
            try
            {
                PlugInManager.PlugInScanPath = EnvironmentVariableExpander.Expand(this.PlugInManagerSettings.PlugInScanPath);
                foreach (var path in this.PlugInManagerSettings.PlugInSearchPaths)
                {
                    PlugInManager.PlugInSearchPaths.Add(EnvironmentVariableExpander.Expand(path));
                }
                PlugInManager.PlugIns.Add(PlugInManager, true); // don't scan PlugInManager
                PlugInManager.Scan();

                // A scan can finish without throwing yet still report failure through ScanError,
                // so the flag is checked separately.
                if (PlugInManager.ScanError)
                {
                    var ex = new PlugInScanException(String.Format(Resources.PlugInScanException_ScanError, PlugInManager.ScanErrorInfo));
                    throw ex;
                }
            }
            catch (Exception ex)
            {
                // The ScanError exception thrown above is also caught here, so callers receive it
                // as the inner exception of this one.
                throw new PlugInScanException(Resources.PlugInScanException, ex);
            }
        }

        private void SetPlugInManagerSettings()
        {
            this.PlugInManagerSettings = new PlugInManagerSettings();
            // With no preferences manager, the settings keep the values of a freshly constructed
            // PlugInManagerSettings.
            if (PreferencesManager == null) return;

            var pluginPreferences = PreferencesManager.GetPreference("PlugInScanningAndSearching");
            this.PlugInManagerSettings.PlugInScanPath = pluginPreferences.GetPreference<string>("ScanPath").Value;
            // Each child preference under SearchPaths contributes one search path, taken from its
            // value's ToString.
            foreach (var pref in pluginPreferences.GetPreference("SearchPaths").ChildPreferences)
            {
                this.PlugInManagerSettings.PlugInSearchPaths.Add(pref.Value.ToString());
            }
            
        }
    }
}
