namespace Nokia.CareSuite.Framework.Model
{
    /// <summary>
    /// How the application reaches the network.
    /// </summary>
    public enum ProxyMode
    {
        /// <summary>No proxy: direct connections.</summary>
        None,

        /// <summary>The proxy of the system's internet settings.</summary>
        System,

        /// <summary>The proxy given by address, port and credentials.</summary>
        Manual
    }
}
