namespace Nokia.Marvin.Utilities.EventTracer
{
    /// <summary>
    /// The named-pipe endpoint of the EventTraceService.
    /// </summary>
    public static class NamedPipeTraceService
    {
        /// <summary>
        /// The base address of the service's pipes on this machine.
        /// </summary>
        public const string BaseURI = "net.pipe://localhost/";
    }
}
