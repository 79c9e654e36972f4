using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Reflection;
using System.Windows.Forms;
using System.Xml;
using Nokia.CareSuite.ApplicationUI.Properties;
using Nokia.CareSuite.Framework;
using Nokia.CareSuite.Framework.Diagnostics;
using Nokia.CareSuite.Framework.Model;
using Nokia.CareSuite.Framework.Preferences;
using Nokia.CareSuite.Framework.Service;
using Nokia.CareSuite.Framework.SystemInformationProvider;
using Nokia.CareSuite.WinForms.Controls;
using Nokia.CareSuite.WinForms.Forms;

namespace Nokia.CareSuite.ApplicationUI
{
    /// <summary>
    /// Base class for Care Suite application.
    /// </summary>
    public abstract class CareSuiteApplication
    {
        #region Constants (6)

        /// <summary>
        /// Update message format
        /// </summary>
        public const string UpdateMessageFormat = "-update|appname:{0}|appid:{1}|usergroup:{2}";
        /// <summary>
        /// Application name message parameter
        /// </summary>
        public const string AppNameMessagePart = "appname";
        /// <summary>
        /// Application id message parameter
        /// </summary>
        public const string AppIdMessagePart = "appid";
        /// <summary>
        /// App usergroup message part
        /// </summary>
        public const string AppUserGroup = "usergroup";
        /// <summary>
        /// Update message key for mainform's PerformExit()
        /// </summary>
        public const string UpdateMessage = "-update";
        /// <summary>
        /// Update message key for mainform's PerformExit(). Use this when closing UI forcefully without
        /// aborting potential update operation.
        /// </summary>
        public const string ExitMessage = "-exitforce";
        #endregion

        #region Delegates and Events (1)

        // Delegates (1) 

        /// <summary>
        /// Progress report delegate is used to update progress of splashform from MainForm.OnShown-method.
        /// </summary>
        /// <param name="message">Message.</param>
        protected delegate void ReportProgressDelegate(string message);

        #endregion Delegates and Events

        #region Properties (7)

        /// <summary>
        /// Gets initialization time out limit. 
        /// Increase this value if mainForm not shown and no calls to 
        /// InitializeApplicationCore seems to process.
        /// </summary>
        /// <value>The initialization time out limit.</value>
        public virtual int InitializationTimeOutLimit
        {
            get
            {
                // The limit is 120000, which as milliseconds is two minutes. Override it to change
                // it.
                return 120000;
            }
        }

        /// <summary>
        /// Gets or sets CareSuite application context.
        /// </summary>
        /// <value>Application context.</value>
        protected CareSuiteApplicationContext ApplicationContext { get; set; }

        /// <summary>
        /// Gets application name used in Environment info.
        /// </summary>
        /// <value>Environment info application name.</value>
        protected virtual string EnvironmentInfoAppName
        {
            get
            {
                // Empty by default. Derived applications override it to give an environment info
                // name.
                return String.Empty;
            }
        }

        /// <summary>
        /// Gets application id, use values from ApplicationID-class.
        /// </summary>
        /// <value>Application id.</value>
        protected virtual int ApplicationId
        {
            get
            {
                // Zero by default. Derived applications override it.
                return 0;
            }
        }

        /// <summary>
        /// Gets or sets name of this product support tool.
        /// </summary>
        /// <value>Product support tool name.</value>
        protected String ProductSupportToolName { get; set; }

        /// <summary>
        /// Gets or sets location of product API. 
        /// Use <see cref="String.Empty"/> if none.
        /// </summary>
        /// <value>Product API location.</value>
        protected String ProductApiLocation { get; set; }

        /// <summary>
        /// Gets or sets SIP configuration.
        /// Override to change defaults in inherited classes.
        /// </summary>
        /// <value>The SIP configuration.</value>
        protected String ServiceLayerType { get; set; }

        #endregion

        #region Methods (16)

        // Public Methods (1) 

        /// <summary>
        /// Gets the name of the application.
        /// </summary>
        /// <returns></returns>
        public static string GetApplicationName()
        {
            // Uses the entry assembly, so the name comes from the executable that was launched,
            // not from this library.
            Assembly coreAssembly = Assembly.GetEntryAssembly();
            var titleAttribute =
                (AssemblyTitleAttribute)Attribute.GetCustomAttribute(coreAssembly, typeof(AssemblyTitleAttribute));
            if (titleAttribute != null && !String.IsNullOrEmpty(titleAttribute.Title))
            {
                return titleAttribute.Title;
            }
            // Null, not empty, when there is no title, so callers use IsNullOrEmpty.
            return null;
        }

        // Protected Methods (14) 

        /// <summary>
        /// Gets the assembly copyright.
        /// </summary>
        /// <param name="assembly">The assembly.</param>
        /// <returns></returns>
        protected static string GetAssemblyCopyright(Assembly assembly)
        {
            AssemblyCopyrightAttribute copyrightAttribute = null;

            // Failures while reading attributes are swallowed, and the method then returns an
            // empty string.
            try
            {
                copyrightAttribute =
                    (AssemblyCopyrightAttribute)Attribute.GetCustomAttribute(assembly,
                                                                             typeof(AssemblyCopyrightAttribute));
            }
            catch
            {
                // ignore
            }

            if (copyrightAttribute != null)
            {
                return copyrightAttribute.Copyright;
            }

            return String.Empty;
        }

        /// <summary>
        /// Gets the assembly title including product name.
        /// </summary>
        /// <param name="assembly">The assembly.</param>
        /// <returns></returns>
        protected static string GetAssemblyTitle(Assembly assembly)
        {
            AssemblyTitleAttribute titleAttribute = null;
            AssemblyProductAttribute productAttribute = null;

            try
            {
                titleAttribute =
                    (AssemblyTitleAttribute)Attribute.GetCustomAttribute(assembly, typeof(AssemblyTitleAttribute));
                productAttribute =
                    (AssemblyProductAttribute)Attribute.GetCustomAttribute(assembly, typeof(AssemblyProductAttribute));
            }
            catch
            {
                // ignore
            }

            if (productAttribute != null && titleAttribute != null)
            {
                // For example, a title "Tool" and a product "Suite" give "Tool - Suite".
                return titleAttribute.Title + " - " + productAttribute.Product;
            }
            if (titleAttribute != null)
            {
                return titleAttribute.Title;
            }

            return String.Empty;
        }

        /// <summary>   
        /// Initializes the application core.
        /// </summary>
        protected abstract void InitializeApplicationCore(
            CareSuiteApplicationContext appContext);

        /// <summary>
        /// Loads the default Preferences.
        /// </summary>
        protected abstract ReadOnlyCollection<XmlDocument> LoadDefaultPreferences();

        /// <summary>
        /// Creates the AboutBox using the mainframe Help service.
        /// </summary>
        /// <param name="mainFrame">The mainFrame used to control application's shutdown.</param>
        protected abstract void SetAboutDialog(Mainframe mainFrame);

        /// <summary>
        /// Sets the application resources.
        /// </summary>
        /// <param name="appContext">The application context.</param>
        protected abstract void SetApplicationResources(CareSuiteApplicationContext appContext);

        /// <summary>
        /// Sets the mainframe's text and icon.
        /// </summary>
        /// <param name="mainframe">The mainframe.</param>
        protected abstract void SetMainframeResources(Mainframe mainframe);


        /// <summary>
        /// Logins. 
        /// Virtual so apps that don't want login can omit this and application does not request login screen.
        /// </summary>
        protected virtual void Login()
        {
            // Does nothing by default, so no login screen is shown unless a derived class
            // overrides this.
            return;
        }

        /// <summary>
        /// Called when [application exit].
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="e">The <see cref="System.EventArgs"/> instance containing the event data.</param>
        protected virtual void OnApplicationExit(object sender, EventArgs e)
        {
            try
            {
                // Exit can happen before startup has finished. Without a core or service manager
                // there is nothing to save.
                if (ApplicationContext == null || ApplicationContext.ApplicationCore == null || ApplicationContext.ApplicationCore.ServiceManager == null)
                    return;

                // Any exception during saving is logged and not rethrown, so it cannot interfere
                // with the shutdown.
                SavePreferences();
            }
            catch (Exception ex)
            {
                CareSuiteTracer<CareSuiteApplication>.WriteError(ex,
                    "An error occurred while handling the ApplicationExit event.");
            }
        }

        /// <summary>
        /// Reports startup progress.
        /// </summary>
        /// <param name="message">The message.</param>
        protected void ReportStartupProgress(string message)
        {
            try
            {
                // No progress is reported until a main form exists.
                if (ApplicationContext == null || ApplicationContext.MainForm == null)
                    return;


                // Progress goes only to a main form that is an ISplashForm and has not been
                // disposed. Other forms are ignored.
                var splash = ApplicationContext.MainForm as ISplashForm;
                if (splash != null && ApplicationContext.MainForm.IsDisposed == false)
                {
                    // SplashForm is on another thread, so we must invoke if not on the same thread.
                    if (ApplicationContext.MainForm.InvokeRequired)
                    {
                        // Call this again, but on the correct thread.
                        ApplicationContext.MainForm.Invoke(new ReportProgressDelegate(ReportStartupProgress), message);
                    }
                    else
                    {
                        // Reached only on the form's own thread. Calls from other threads come
                        // back here through the Invoke above.
                        splash.SetMessage(message);
                    }
                }

            }
            catch (Exception ex)
            {
                // Progress reporting is best effort. Failures are logged so that startup can go
                // on.
                CareSuiteTracer<CareSuiteApplication>.WriteError(ex, "An error occurred while trying to report progress.");
            }
        }

        /// <summary>
        /// Runs the program with the specified <see cref="System.Collections.Generic.IList&lt;String&gt;" /> of strings in the format "/Key=Value" or "/Key".
        /// </summary>
        /// <param name="args">The <see cref="System.Collections.Generic.IList&lt;String&gt;" /> of strings in the format "/Key=Value" or "/Key".</param>
        /// <returns>Zero if the program runs successfully; otherwise, a non-zero value.</returns>
        protected virtual int Run(String[] args)
        {
            // Attaching the event handler is done here. Other option could be using the
            // main form's closed event, but that would require to deal with the
            // FormClosingEventHandler.
            Application.ApplicationExit += OnApplicationExit;

            // Create and initialize ApplicationContext.
            ApplicationContext = new CareSuiteApplicationContext();

            // Resources supply the default. Derived applications can set it differently after
            // calling base.Run.
            ServiceLayerType = Resources.ServiceLayerType;
            // Must come after the ApplicationContext is created, because overrides of this method
            // may use it.
            SetProductSupportToolName();
            // Default to empty. Actual tools should override this method if they
            // have product API installed.
            ProductApiLocation = String.Empty;

            // The base always returns zero, and args is not read here.
            return 0;
        }

        /// <summary>
        /// Set the name of the CareSuite product support tool.
        /// </summary>
        protected virtual void SetProductSupportToolName()
        {
            // The assembly title is preferred, and the resource name is used only when the title
            // is missing or empty.
            string appName = GetApplicationName();
            if (!String.IsNullOrEmpty(appName))
            {
                ProductSupportToolName = appName;
            }
            else
            {
                // Fallback for entry assemblies that have no AssemblyTitle.
                ProductSupportToolName = Resources.ProductSupportToolName;
            }
        }

        /// <summary>
        /// Set the product API location for methods to use.
        /// </summary>
        protected virtual void SetProductApiLocation()
        {
            // Do nothing by default.
        }

        /// <summary>
        /// Sets the type of the SIP configuration.
        /// </summary>
        /// <returns></returns>
        protected virtual void SetSystemInfoServiceLayerType()
        {
            // Do nothing by default.
        }

        // Private Methods (1) 

        private void SavePreferences()
        {
            // Saving happens only once the preferences manager service has started and holds at
            // least one preference. This avoids overwriting stored preferences with an empty set.
            var applicationPreferencesManager = ApplicationContext.ApplicationCore.ServiceManager.GetService<ApplicationPreferencesManager>();
            if (applicationPreferencesManager != null
                && applicationPreferencesManager.ServiceState == ServiceState.ServicesStarted
                && applicationPreferencesManager.Preferences != null
                && applicationPreferencesManager.Preferences.Count > 0)
            {
                applicationPreferencesManager.SavePreferences();
            }
        }

        #endregion Methods
    }
}
