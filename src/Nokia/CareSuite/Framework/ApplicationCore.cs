using Nokia.CareSuite.Framework.Service;

namespace Nokia.CareSuite.Framework
{
    /// <summary>
    /// The core of a running application: the services it offers to its parts.
    /// </summary>
    public class ApplicationCore
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="ApplicationCore"/> class with an empty
        /// service manager.
        /// </summary>
        public ApplicationCore()
        {
            this.ServiceManager = new ServiceManager();
        }

        /// <summary>
        /// Gets the service manager that holds the application's services and objects.
        /// </summary>
        public ServiceManager ServiceManager { get; private set; }
    }
}
