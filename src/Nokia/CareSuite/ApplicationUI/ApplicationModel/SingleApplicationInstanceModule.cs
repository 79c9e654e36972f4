using System;
using System.Reflection;
using System.Windows.Forms;
using Nokia.CareSuite.Framework.ApplicationModel.Primitives;
using Nokia.CareSuite.WinForms.ApplicationModel;
using Application = Nokia.CareSuite.Framework.ApplicationModel.Primitives.Application;
using Nokia.CareSuite.ApplicationUI.Properties;

namespace Nokia.CareSuite.ApplicationUI.ApplicationModel
{
    /// <summary>
    /// Support single instance -style application. Depends on caresuite modules.
    /// </summary>
    public class SingleApplicationInstanceModule : ApplicationModuleBase
    {
        #region Fields (2)

        /// <summary>
        /// Identifies the single instance, and by default it is the full name of the entry
        /// assembly. It can be changed only before the application starts being created.
        /// </summary>
        private string applicationName = String.Empty;
        /// <summary>
        /// Set when the application starts being created. After that point ApplicationName can no
        /// longer be changed.
        /// </summary>
        private bool singleInstanceInitialized;

        #endregion

        #region Constructors (3)

        /// <summary>
        /// Initializes a new instance of the <see cref="SingleApplicationInstanceModule"/> class.
        /// </summary>
        public SingleApplicationInstanceModule() : this(Assembly.GetEntryAssembly())
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="SingleApplicationInstanceModule"/> class.
        /// </summary>
        /// <param name="assembly">The assembly.</param>
        public SingleApplicationInstanceModule(Assembly assembly) : this(GetInstanceName(assembly))
        {
        }


        /// <summary>
        /// Initializes a new instance of the <see cref="SingleApplicationInstanceModule"/> class.
        /// </summary>
        /// <param name="applicationName">Name of the application.</param>
        public SingleApplicationInstanceModule(string applicationName)
        {
            // The name is stored as given. A null name is not checked here.
            this.applicationName = applicationName;
        }

        #endregion

        #region Properties (1)

        /// <summary>
        /// Gets or sets the name of the application, needed for single instance -associations.
        /// </summary>
        /// <value>The name of the application.</value>
        public string ApplicationName
        {
            get
            {
                return applicationName;
            }
            set
            {
                // Throws InvalidOperationException once creation has begun, because the instance
                // has already been reserved under the old name.
                VerifyState();
                applicationName = value;
            }
        }

        #endregion

        #region Event Handling (2)

        /// <summary>
        /// Gets called when [application creating].
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="args">The <see cref="System.ComponentModel.CancelEventArgs"/> instance containing the event data.</param>
        /// <remarks>
        /// Don't use this method. It is called by the application.
        /// </remarks>
        /// <exception cref="ReserveApplicationInstanceException">
        /// Failed to reserve application instance.
        /// </exception>
        /// <exception cref="SwitchToCurrentApplicationInstanceException">
        /// Failed to switch to current application instance.
        /// </exception>
        [System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Never)]
        public void Application_Creating(object sender, System.ComponentModel.CancelEventArgs args)
        {
            // The flag is set before reserving, so the name is locked even if the reservation
            // fails.
            singleInstanceInitialized = true;
            
            // initialize single instance
            args.Cancel = !ReserveApplicationInstance();
        }

        /// <summary>
        /// Handles the Disposed event of the application.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="args">The <see cref="System.EventArgs"/> instance containing the event data.</param>
        [System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Never)]
        public void Application_Disposed(object sender, EventArgs args)
        {
            // Release reserved instance before exiting process.
            ReleaseApplicationInstance();
            // Detaches the handler attached in InitializeCore, so a module that has been disposed
            // no longer releases the instance when a later crash happens.
            AppDomain.CurrentDomain.UnhandledException -= HandleCurrentDomainUnhandledException;
        }

        #endregion

        #region Methods (8)

        /// <summary>
        /// Initializes the specified application.
        /// </summary>
        /// <param name="application">The application.</param>
        protected override void InitializeCore(Application application)
        {
            // ContextAcquired is hooked only for WindowsFormsApplication. Other application types
            // get no instance switching.
            base.InitializeCore(application);

            var windowFormsApplication = application as WindowsFormsApplication;
            if (windowFormsApplication != null)
            {
                windowFormsApplication.ContextAcquired += HandleApplicationContextAcquired;
            }

            // If the process crashes, the reserved instance is released, so the next launch is not
            // blocked.
            AppDomain.CurrentDomain.UnhandledException += HandleCurrentDomainUnhandledException;
        }

        // Private Methods (7) 

        private static string GetInstanceName(Assembly assembly)
        {
            if (assembly == null)
            {
                throw new ArgumentNullException("assembly");
            }

            // The full name includes the version, so different versions of the assembly reserve
            // different instances.
            return assembly.FullName;
        }

        private void HandleApplicationContextAcquired(object sender, EventArgs args)
        {
            var app = (WindowsFormsApplication)sender;
            // Unsubscribes right away, so switching is set up only once even if the context is
            // acquired again.
            app.ContextAcquired -= HandleApplicationContextAcquired;

            InitializeInstanceSwitching(app.Context);
        }

        private void HandleCurrentDomainUnhandledException(object sender, UnhandledExceptionEventArgs args)
        {
            // release single instance is reserved
            ReleaseApplicationInstance();

        }

        private void InitializeInstanceSwitching(ApplicationContext context)
        {
            var mainForm = context.MainForm;
            // Without a main form, instance switching is never set up for this process.
            if (mainForm != null)
            {
                // enables handling of Application switching
                SingleInstanceProvider.InitializeInstanceSwitching(mainForm);
            }
        }

        private void ReleaseApplicationInstance()
        {
            SingleInstanceProvider.ReleaseApplicationInstance();
        }

        private bool ReserveApplicationInstance()
        {
            // try reserve instance name
            return SingleInstanceProvider.ReserveApplicationInstance(ApplicationName);
        }

        private void VerifyState()
        {
            if (singleInstanceInitialized)
            {
                // The module itself is passed as the format argument to the resource message.
                throw new InvalidOperationException(String.Format(Resources
                                                                      .
                                                                      InvalidOperationException_Message_PropertiesOfSingleApplicationInstanceModuleShouldBeChangeBeforeApplicationHasStartedBeingCreated,
                                                                  this));
            }
        }

        #endregion
    }
}
