namespace Nokia.CareSuite.Framework.Service
{
    /// <summary>
    /// The life cycle state of a service.
    /// </summary>
    public enum ServiceState
    {
        /// <summary>The service has not been started, or has been stopped.</summary>
        ServicesStopped,

        /// <summary>The service is running.</summary>
        ServicesStarted
    }
}
