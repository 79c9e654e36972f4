using Nokia.Chi.Connectivity;

namespace Nokia.CareSuite.ProductAdaptation
{
    /// <summary>
    /// A phone reached through its test server over ISI; ready while the phone runs its OS.
    /// </summary>
    public interface IChiTest : IProductAdaptation
    {
        /// <summary>
        /// Gets the connection to the phone's test server.
        /// </summary>
        /// <returns>The phone's Chi connection.</returns>
        IChiConnection GetConnection();
    }
}
