using System;
using System.Reflection;
using System.Runtime.InteropServices;
using FuseLib;
using Nokia.Murzim.Diagnostics;

namespace Nokia.Murzim.Connectivity.FuseAdaptation
{
    /// <summary>
    /// The class implements the <see cref="IMurzimFuseConnection"/> that encapsulates
    /// the native <see cref="DtlConnection"/> to be used with Murzim software.
    /// </summary>
    public class MurzimFuseConnection : SynchronizeInvoke, IMurzimFuseConnection
    {
        /// <summary>
        /// Delegates used to re-invoke each method on an MTA thread when InvokeRequired is true.
        /// </summary>
        public delegate object GetConnectionIdDelegate();
        public delegate void InitializeDelegate();
        public delegate void ReleaseDelegate();

        /// <summary>
        /// <see cref="DtlConnection"/> object.
        /// </summary>
        private DtlConnection dtlConnection;

        /// <summary>
        /// True once the resources are released.
        /// </summary>
        private bool resourcesReleased;

        /// <summary>
        /// See <see cref="SetFuseLoader"/>.
        /// </summary>
        private FuseLoader myFuseLoader;

        /// <summary>
        /// See <see cref="SetFuseLoader"/>.
        /// </summary>
        private bool doNotDisposeFuseLoader;

        private DtlMessaging dtlMessaging;

        /// <summary>
        /// Constructor.
        /// </summary>
        /// <param name="dtlConnection">The <see cref="DtlConnection"/> object.</param>
        protected MurzimFuseConnection(DtlConnection dtlConnection)
        {
            this.dtlConnection = dtlConnection;
        }

        /// <summary>
        /// Static factory method for creating an instance of this class.
        /// </summary>
        /// <param name="dtlConnection">An attached and opened FUSE connection.</param>
        /// <returns>The instance of this class.</returns>
        public static IMurzimFuseConnection CreateInstance(DtlConnection dtlConnection)
        {
            return new MurzimFuseConnection(dtlConnection);
        }

        /// <inheritdoc/>
        public void SetFuseLoader(FuseLoader fuseLoader)
        {
            this.myFuseLoader = fuseLoader;
            this.doNotDisposeFuseLoader = true;
        }

        /// <summary>
        /// Creates the messaging object and binds it to the connection; throws on a second call
        /// and when the connection or its identifier is null.
        /// </summary>
        public void Initialize()
        {
            if (this.InvokeRequired)
            {
                this.Invoke(new InitializeDelegate(this.Initialize), new object[0]);
                return;
            }

            Tracer<MurzimFuseConnection>.WriteInformation(MethodBase.GetCurrentMethod().Name + ": being initialized.");

            if (this.dtlMessaging != null) throw new InvalidOperationException("Already initialized");
            if (this.dtlConnection == null) throw new InvalidOperationException("dtlConnection null");

            this.resourcesReleased = false;

            string connectionId = this.dtlConnection.GetConnectionIdentifier().Guid;
            if (connectionId == null) throw new InvalidOperationException("connectionId null");

            // Without a loader from SetFuseLoader, one is created here, and Release frees it.
            if (this.myFuseLoader == null)
            {
                this.myFuseLoader = new FuseLoader();
            }

            this.dtlMessaging = this.myFuseLoader.CreateDtlMessaging();
            // Messaging is bound to the connection before any caller can fetch it.
            this.dtlMessaging.SetDtlConnection(this.dtlConnection);
        }

        /// <summary>
        /// To be called by an application to indicate that it has finished using this instance and
        /// it and its allocated resources can be released.
        /// </summary>
        public void Release()
        {
            if (this.InvokeRequired)
            {
                this.Invoke(new ReleaseDelegate(this.Release), new object[0]);
                return;
            }

            Tracer<MurzimFuseConnection>.WriteInformation(MethodBase.GetCurrentMethod().Name + " called.");
            this.Release(true);
            GC.SuppressFinalize(this);
        }

        /// <summary>
        /// Reads the identifier again on each call, on an MTA thread, and throws when it is null.
        /// </summary>
        public string GetConnectionId()
        {
            if (this.InvokeRequired)
            {
                return (string)this.Invoke(new GetConnectionIdDelegate(this.GetConnectionId), new object[0]);
            }

            string connectionId = this.dtlConnection.GetConnectionIdentifier().Guid;
            if (connectionId == null) throw new InvalidOperationException("connectionId null");

            return connectionId;
        }

        /// <summary>
        /// Does not switch threads and returns null before Initialize.
        /// </summary>
        public IDtlMessaging GetDtlMessaging()
        {
            return this.dtlMessaging;
        }

        /// <summary>
        /// Frees the resources allocated by this instance.
        /// </summary>
        protected void Release(bool releasingResources)
        {
            if (this.resourcesReleased) return;

            // The FUSE objects are COM objects from the driver; the stand-in's are managed ones,
            // which the garbage collector frees.
            if (releasingResources && this.dtlMessaging != null)
            {
                // A loader supplied by the caller stays owned by the caller.
                if (!this.doNotDisposeFuseLoader && Marshal.IsComObject(this.myFuseLoader))
                {
                    Marshal.ReleaseComObject(this.myFuseLoader);
                }

                if (Marshal.IsComObject(this.dtlMessaging))
                {
                    Marshal.ReleaseComObject(this.dtlMessaging);
                }

                this.dtlMessaging = null;
            }

            this.resourcesReleased = true;
        }
    }
}
