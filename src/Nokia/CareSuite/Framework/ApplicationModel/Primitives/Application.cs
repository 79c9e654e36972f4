using System;
using System.Collections.ObjectModel;
using System.ComponentModel;

namespace Nokia.CareSuite.Framework.ApplicationModel.Primitives
{
    /// <summary>
    /// An application made of modules: it is created (which a module may cancel), runs, and is
    /// disposed.
    /// </summary>
    public abstract class Application : IDisposable
    {
        private readonly Collection<ApplicationModuleBase> modules = new Collection<ApplicationModuleBase>();
        private bool disposed;

        /// <summary>
        /// Occurs when the application starts being created; a handler may cancel it.
        /// </summary>
        public event CancelEventHandler Creating;

        /// <summary>
        /// Occurs when the application has been disposed.
        /// </summary>
        public event EventHandler Disposed;

        /// <summary>
        /// Adds a module and lets it initialize itself with this application.
        /// </summary>
        /// <param name="module">The module.</param>
        public void AddModule(ApplicationModuleBase module)
        {
            this.modules.Add(module);
            module.Initialize(this);
        }

        /// <summary>
        /// Starts creating the application.
        /// </summary>
        /// <returns>False if a module cancelled the creation.</returns>
        public bool Create()
        {
            var args = new CancelEventArgs();
            CancelEventHandler handler = this.Creating;
            if (handler != null)
            {
                handler(this, args);
            }

            return !args.Cancel;
        }

        /// <summary>
        /// Disposes the application and raises <see cref="Disposed"/> once.
        /// </summary>
        public void Dispose()
        {
            if (this.disposed)
            {
                return;
            }

            this.disposed = true;
            EventHandler handler = this.Disposed;
            if (handler != null)
            {
                handler(this, EventArgs.Empty);
            }
        }
    }
}
