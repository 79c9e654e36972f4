// Stand-in for the OMSI/NAS service framework (Nokia.Omsi.Framework.v20, Nokia.Omsi.Module.v20,
// Nokia.Omsi.Extended.v10). No NAS service runs: the framework hands out a module bound to the
// given port and endpoints, whose login completes asynchronously on the thread pool.
using System;
using System.Threading.Tasks;
using Nokia.Omsi;
using Nokia.Omsi.Extended.v10;
using Nokia.Omsi.Module.v20;

namespace Nokia.Omsi.Framework.v20
{
    /// <summary>
    /// The NAS OMSI framework: creates the module and its extended interface.
    /// </summary>
    public class NasOmsiFramework : IDisposable
    {
        private bool disposed;

        /// <summary>
        /// Creates a module for a port and the module and extended endpoints.
        /// </summary>
        public OmsiModule GetModule(ushort port, string moduleEndpoint, string extendedEndpoint)
        {
            this.ThrowIfDisposed();
            return new OmsiModule(port, moduleEndpoint, extendedEndpoint);
        }

        /// <summary>
        /// Creates the extended interface.
        /// </summary>
        public OmsiExtended GetOmsiExtended()
        {
            this.ThrowIfDisposed();
            return new OmsiExtended();
        }

        /// <summary>
        /// Releases the framework.
        /// </summary>
        public void Dispose()
        {
            this.disposed = true;
        }

        private void ThrowIfDisposed()
        {
            if (this.disposed)
            {
                throw new ObjectDisposedException(this.GetType().Name);
            }
        }
    }
}

namespace Nokia.Omsi.Module.v20
{
    /// <summary>
    /// An OMSI module: the application's session with the framework.
    /// </summary>
    public class OmsiModule : IDisposable
    {
        internal OmsiModule(ushort port, string moduleEndpoint, string extendedEndpoint)
        {
            this.Port = port;
            this.ModuleEndpoint = moduleEndpoint;
            this.ExtendedEndpoint = extendedEndpoint;
        }

        /// <summary>Gets the port of the session.</summary>
        public ushort Port { get; private set; }

        /// <summary>Gets the module endpoint.</summary>
        public string ModuleEndpoint { get; private set; }

        /// <summary>Gets the extended endpoint.</summary>
        public string ExtendedEndpoint { get; private set; }

        /// <summary>Gets the login of the session, once it has completed.</summary>
        public LoginParameters Login { get; private set; }

        /// <summary>Gets whether the module has been disposed.</summary>
        public bool IsDisposed { get; private set; }

        /// <summary>
        /// Starts a login; it completes on another thread and then calls the callback.
        /// </summary>
        public IAsyncResult BeginLogin(LoginParameters parameters, AsyncCallback callback, object state)
        {
            var task = Task.Factory.StartNew(s => this.DoLogin(parameters), state);
            if (callback != null)
            {
                task.ContinueWith(t => callback(t));
            }

            return task;
        }

        /// <summary>
        /// Waits for a login to complete; throws what the login threw.
        /// </summary>
        public void EndLogin(IAsyncResult result)
        {
            ((Task)result).GetAwaiter().GetResult();
        }

        /// <summary>
        /// Ends the session.
        /// </summary>
        public void Dispose()
        {
            this.IsDisposed = true;
        }

        private void DoLogin(LoginParameters parameters)
        {
            if (this.IsDisposed)
            {
                throw new ObjectDisposedException(this.GetType().Name);
            }

            if (parameters.ApplicationInfo == null || string.IsNullOrEmpty(parameters.ApplicationInfo.Name))
            {
                throw new ArgumentException("The login names no application.");
            }

            this.Login = parameters;
        }
    }
}

namespace Nokia.Omsi.Extended.v10
{
    /// <summary>
    /// The extended OMSI interface.
    /// </summary>
    public class OmsiExtended : IDisposable
    {
        /// <summary>Gets whether the interface has been disposed.</summary>
        public bool IsDisposed { get; private set; }

        /// <summary>
        /// Releases the interface.
        /// </summary>
        public void Dispose()
        {
            this.IsDisposed = true;
        }
    }
}
