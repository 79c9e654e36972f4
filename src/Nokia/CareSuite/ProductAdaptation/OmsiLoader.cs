using System;
using System.Collections.Generic;
using System.Globalization;
using Nokia.Omsi;
using Nokia.Omsi.Data;
using Nokia.Omsi.Extended.v10;
using Nokia.Omsi.Framework.v20;
using Nokia.Omsi.Module.v20;
using Nokia.ApplicationService.Services;

namespace Nokia.CareSuite.ProductAdaptation
{
    public class OmsiLoader : IOmsiLoader, IDisposable
    {
        #region IOmsiLoader implementation

        /// <summary>
        /// An event that is raised when <see cref="OmsiLoader"/> loaded. OMSIBROWSER used to suport searching
        /// </summary>
        public event EventHandler<EventArgs> Loaded;

        /// <summary>
        /// Regular OMSI Module: C# application/OMSI communication interface
        /// </summary>
        public OmsiModule OmsiModule { get; private set; }

        /// <summary>
        /// Extended OMSI features: C# application/OMSI communication interface
        /// </summary>
        public OmsiExtended OmsiExtended { get; private set; }

        /// <summary>
        /// Retrieve External service <see cref="IOmsiService"/> used for OMSI/APPS port handshake
        /// </summary>
        internal IOmsiService OmsiService { get; set; }

        /// <summary>
        /// Retrieve External service <see cref="ApplicationServiceMain"/> used for OMSI/APPS port handshake
        /// </summary>
        internal IMainService MainService { get; set; }

        /// <summary>
        /// Query External service <see cref="ApplicationServiceMain"/>
        /// </summary>
        internal ApplicationServiceMain ApplicationService { get; set; }

        /// <summary>
        /// Initializes OMSI interface and establish communiction with NAS OMSI Framework
        /// </summary>
        public void Load()
        {
            // Load requires SetApplicationService and SetApplicationInfo to have been called
            // first; each check fails before any service is started.
            if (ApplicationService == null)
            {
                throw new InvalidOperationException("Omsi Application Service not set.");
            }

            // An empty string counts as unset, the same as null.
            if (string.IsNullOrEmpty(ApplicationName) || string.IsNullOrEmpty(ApplicationVersion) || string.IsNullOrEmpty(ApplicationVendor))
            {
                throw new InvalidOperationException("Omsi Application Info not set.");
            }

            // Both services are activated anew on each call to Load, so calling Load twice
            // replaces the earlier module and framework without disposing them.
            OmsiService = ApplicationServiceMain.ServiceActivator<IOmsiService>();
            MainService = ApplicationServiceMain.ServiceActivator<IMainService>();

            // The service must be initialized before its module and extended endpoints are read
            // below, and before support modules are loaded.
            OmsiService.Initialize();

            OmsiFramework = new NasOmsiFramework();

            // NextFreePort returns a string; ushort.Parse throws if it is not a whole number from
            // 0 to 65535, and no module is created in that case.
            OmsiModule = OmsiFramework.GetModule(ushort.Parse(MainService.NextFreePort()), OmsiService.ModuleEndpoint(), OmsiService.ExtendedEndpoint());

            // The extended interface is taken from the same framework that created the module, so
            // both share one connection setup.
            OmsiExtended = OmsiFramework.GetOmsiExtended();

            // NOTE: we use english Language & US culture 
            OmsiModule.BeginLogin(new LoginParameters(string.Empty, string.Empty, new ApplicationInfo(ApplicationVendor, ApplicationName, ApplicationVersion),
                                                          Mode.PA, new CultureInfo("en-US")), OmsiLoginCallback, null);
        }

        /// <summary>
        /// Load the support modules from BOMTF.xml
        /// </summary>
        /// <param name="typeDesignator">Find modules using type designator</param>
        /// <returns></returns>
        public ICollection<string> LoadSupportModule(string typeDesignator)
        {
            // Valid only after Load has run, since OmsiService is assigned there; before that this
            // call throws a NullReferenceException.
            return OmsiService.LoadModule(typeDesignator);
        }

        #endregion

        /// <summary>
        /// Set NAS Application Service
        /// </summary>
        /// <param name="applicationService", cref="ApplicationServiceMain">NAS application service</param>
        public void SetApplicationService(ApplicationServiceMain applicationService)
        {
            this.ApplicationService = applicationService;
        }

        /// <summary>
        /// Set CSE application info
        /// </summary>
        /// <param name="applicationName">The name of application</param>
        /// <param name="applicationVersion">The application version</param>
        /// <param name="applicationVendor">The application vendor</param>
        public void SetApplicationInfo(string applicationName, string applicationVersion, string applicationVendor)
        {
            ApplicationName = applicationName;
            ApplicationVersion = applicationVersion;
            ApplicationVendor = applicationVendor;
        }

        #region NAS OMSI Framework features

        /// <summary>
        /// Caller of NAS OMMSI framework interface used to Load modules and interact with Tree Browser and Extended modules interface
        /// </summary>
        internal NasOmsiFramework OmsiFramework { get; set; }

        /// <summary>
        /// Store the name of application
        /// </summary>
        internal string ApplicationName { get; set; }

        /// <summary>
        /// Store the application verion
        /// </summary>
        internal string ApplicationVersion { get; set; }

        /// <summary>
        /// Store the application vendor
        /// </summary>
        internal string ApplicationVendor { get; set; }

        /// <summary>
        /// OMSI login callback
        /// </summary>
        /// <param name="result">Login status</param>
        internal void OmsiLoginCallback(IAsyncResult result)
        {
            OmsiModule.EndLogin(result);
            // Loaded is raised on whatever thread completes the login, only after EndLogin
            // returns; if EndLogin throws, the event is not raised.
            RaiseEvent(Loaded, EventArgs.Empty);
        }

        #endregion

        #region IDisposable implementation

        // A boolean to keep track of disposal
        private bool disposed = false;

        /// <summary>
        /// Implementation of IDisposable 
        /// </summary> 
        public void Dispose()
        {
            // Call the core dispose method (disposing == true)
            Dispose(true);

            // Finalization is suppressed because Dispose(true) has already released everything.
            GC.SuppressFinalize(this);
        }

        /// <summary>
        /// Core dispose operation
        /// </summary>
        /// <param name="disposing">Indicate if we are actually disposing</param>
        protected virtual void Dispose(bool disposing)
        {
            // Repeated calls skip the release step, so Dispose may be called more than once.
            if (!disposed)
            {
                if (disposing)
                {
                    // dispose managed resources
                    if (OmsiExtended != null)
                    {
                        OmsiExtended.Dispose();
                    }

                    if (OmsiModule != null)
                    {
                        OmsiModule.Dispose();
                    }

                    if (OmsiFramework != null)
                    {
                        OmsiFramework.Dispose();
                    }
                }
            }

            // These fields are cleared on every call, even when the loader was already disposed or
            // the call comes without disposing, so a later Dispose finds nothing to release twice.
            OmsiExtended = null;
            OmsiModule = null;
            OmsiFramework = null;
            
            disposed = true;
        }

        #endregion

        private void RaiseEvent<T>(EventHandler<T> handler, T args) where T : EventArgs
        {
            // Passing the handler in as a parameter means a subscriber removed during the call
            // still receives this one event, and none at all is raised when no one is subscribed.
            if (handler != null)
            {
                handler(this, args);
            }
        }
    }
}
