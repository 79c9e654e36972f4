using System;
using Microsoft.Win32;
using System.Runtime.InteropServices;
using Nokia.Marvin.Utilities;
using FuseLib;
using Nokia.Chi;

namespace Nokia.Chi.Connectivity.FuseAdaptation
{
    /// <summary>
    /// Contract for a wrapper that owns the native objects built for one connection; Initialize
    /// must run before the getters return anything but null.
    /// </summary>
    public interface IChiFuseConnection : IInitializable, IReleasable
    {
        /// <summary>
        /// Call before Initialize so that loader is used instead of a new one; a loader passed here
        /// is never released by this wrapper.
        /// </summary>
        void SetFuseLoader(FuseLoader fuseLoader);
        IDtlMessaging GetDtlMessaging();
        Detection GetDetection();
        IConnectionServices GetConnectionServices();
        DtlConnection GetDtlConnection();
    }
}
namespace Nokia.Chi.Connectivity.FuseAdaptation
{
    /// <summary>
    /// The class implements the <see cref="IChiFuseConnection"/> that encapsulates
    /// the native <see cref="DtlConnection"/> to be used with CHI software.
    /// </summary>
    public class ChiFuseConnection: SynchronizeInvoke, IChiFuseConnection, IChiConnection
    {
        /// <summary>
        /// Delegates used to re-invoke each method on the owning thread when InvokeRequired is
        /// true.
        /// </summary>
        public delegate object GetConnectionIdDelegate();
        public delegate void InitializeDelegate();
        public delegate void ReleaseDelegate();

        /// <summary>
        /// <see cref="DtlConnection"/> object.
        /// </summary>
        private DtlConnection dtlConnection;

        /// <summary>
        /// Flag that is true if <see cref="Release"/> method has been called or the resources have already been
        /// released by the finalizer method.
        /// </summary>
        bool resourcesReleased;

        /// <summary>
        /// See <see cref="SetFuseLoader"/>.
        /// </summary>
        private FuseLoader myFuseLoader;
        /// <summary>
        /// See <see cref="SetFuseLoader"/>.
        /// </summary>
        private bool doNotDisposeFuseLoader;

        private Detection detection;
        private IConnectionServices connectionServices;
        private DtlMessaging dtlMessaging;

        MarvinTraceSource trace;

        /// <summary>
        /// Constructor.
        /// </summary>
        /// <param name="dtlConnection">The <see cref="DtlConnection"/> object.</param>
        protected ChiFuseConnection(DtlConnection dtlConnection)
        {
            this.dtlConnection = dtlConnection;
        }

        /// <summary>
        /// Static factory method for creating an instance of this class.
        /// </summary>
        /// <param name="dtlConnection"></param>
        /// <returns>The instance of this class.</returns>
        public static IChiFuseConnection CreateInstance(DtlConnection dtlConnection)
        {
            return new ChiFuseConnection(dtlConnection);
        }

        public void SetFuseLoader(FuseLoader fuseLoader)
        {
            myFuseLoader = fuseLoader;
            doNotDisposeFuseLoader = true;
        }

        /// <summary>
        /// Runs on the owning thread; throws on a second call, since detection is then set, and
        /// when the connection or its identifier is null.
        /// </summary>
        public void Initialize()
        {
            if (InvokeRequired)
            {
                this.Invoke(new InitializeDelegate(Initialize), new object[0]);
                return;
            }

            // The trace source is created here, so GetDetection and the other getters throw a null
            // reference before Initialize or after Release.
            System.Reflection.MethodBase methodBase = System.Reflection.MethodBase.GetCurrentMethod();
            trace = new MarvinTraceSource(methodBase.DeclaringType.Namespace);
            trace.TraceInformation("{0} being initialized.", methodBase.Name);

            if (detection != null) throw new InvalidOperationException("Already initialized");
            if (dtlConnection == null) throw new InvalidOperationException("dtlConnection null");

            // Cleared so that a later Release call frees the objects created below.
            resourcesReleased = false;

            string connectionId = dtlConnection.GetConnectionIdentifier().Guid;
            if (connectionId == null) throw new InvalidOperationException("connectionId null");

            // Without a loader from SetFuseLoader, one is created here, and Release frees it.
            if (myFuseLoader == null)
            {
                myFuseLoader = ChiFuseConnection.CreateFuseLoader();
            }

            connectionServices = myFuseLoader.CreateConnectionServices();
            detection = myFuseLoader.CreateDetection();
            dtlMessaging = myFuseLoader.CreateDtlMessaging();
            // Messaging is bound to the connection before any caller can fetch it.
            dtlMessaging.SetDtlConnection(dtlConnection);
        }

        /// <summary>
        /// To be called by an application to indicate that it has finished using this instance and
        /// it and its allocated resources can be released.
        /// </summary>
        public void Release()
        {
            // The same-thread check comes first so that tracing and releasing happen only on the
            // owning thread.
            if (InvokeRequired)
            {
                this.Invoke(new ReleaseDelegate(Release), new object[0]);
                return;                
            }

            if (trace != null)
            {
                trace.TraceInformation("{0} called.", System.Reflection.MethodBase.GetCurrentMethod().Name);
            }
            Release(true);
            trace = null;
            // Set to null after the release, so the getters fail rather than trace on a released
            // instance.
            GC.SuppressFinalize(this);
        }

        /// <summary>
        /// Reads the identifier again on each call, on the owning thread, and throws when it is
        /// null.
        /// </summary>
        public string GetConnectionId()
        {
            if (InvokeRequired)
            {
                return (string)this.Invoke(new GetConnectionIdDelegate(GetConnectionId), new object[0]);
            }

            string connectionId = dtlConnection.GetConnectionIdentifier().Guid;
            if (connectionId == null) throw new InvalidOperationException("connectionId null");

            return connectionId;
        }

        /// <summary>
        /// Does not switch threads and returns null before Initialize.
        /// </summary>
        public Detection GetDetection()
        {
            trace.TraceInformation("{0} called.", System.Reflection.MethodBase.GetCurrentMethod().Name);
            return detection;
        }

        public IDtlMessaging GetDtlMessaging()
        {
            trace.TraceInformation("{0} called.", System.Reflection.MethodBase.GetCurrentMethod().Name);
            return dtlMessaging;
        }

        public IConnectionServices GetConnectionServices()
        {
            trace.TraceInformation("{0} called.", System.Reflection.MethodBase.GetCurrentMethod().Name);
            return connectionServices;
        }

        public DtlConnection GetDtlConnection()
        {
            trace.TraceInformation("{0} called.", System.Reflection.MethodBase.GetCurrentMethod().Name);
            return this.dtlConnection;
        }

        internal static FuseLoader CreateFuseLoader()
        {
            // Creates the loader through COM from its class identifier; this fails when that class
            // is not registered.
            return (FuseLoader)Activator.CreateInstance(Type.GetTypeFromCLSID(new Guid("6BCF7DCA-7B86-453E-BC72-724E0E656B95")));
        }

        /// <summary>
        /// Helper method to release one COM object. A FUSE object that is a managed class (the
        /// stand-in interop of stubs/) has no COM reference to release, and one that Initialize
        /// never created is null.
        /// </summary>
        /// <param name="o">COM object to release.</param>
        internal static void ReleaseComObject(object o)
        {
            if (o != null && Marshal.IsComObject(o))
            {
                Marshal.ReleaseComObject(o);
            }
        }

        #region IDisposable Members

        /// <summary>
        /// Frees the resources allocated by this instance.
        /// </summary>
        protected void Release(bool releasingResources)
        {
            if (resourcesReleased) return;

            if (releasingResources)
            {
                // A loader supplied by the caller stays owned by the caller.
                if (!doNotDisposeFuseLoader)
                {
                    ReleaseComObject(myFuseLoader);
                }
                ReleaseComObject(dtlMessaging);
                ReleaseComObject(detection);
                ReleaseComObject(connectionServices);
            }

            resourcesReleased = true;
        }

        #endregion
    }
}
