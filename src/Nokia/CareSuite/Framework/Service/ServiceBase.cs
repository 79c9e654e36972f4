namespace Nokia.CareSuite.Framework.Service
{
    /// <summary>
    /// Base class of the application's services; tracks whether the service runs.
    /// </summary>
    public abstract class ServiceBase
    {
        /// <summary>
        /// Gets the state of the service.
        /// </summary>
        public ServiceState ServiceState { get; private set; }

        /// <summary>
        /// Starts the service.
        /// </summary>
        public virtual void StartService()
        {
            this.ServiceState = ServiceState.ServicesStarted;
        }

        /// <summary>
        /// Stops the service.
        /// </summary>
        public virtual void StopService()
        {
            this.ServiceState = ServiceState.ServicesStopped;
        }
    }
}
