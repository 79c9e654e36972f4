using Nokia.Murzim.Connectivity;

namespace Nokia.CareSuite.ProductAdaptation
{
    /// <summary>
    /// A Murzim phone reached through the UEFI Boot Manager; ready while the phone runs the Boot Manager.
    /// </summary>
    public interface IMurzimUefi : IProductAdaptation
    {
        /// <summary>
        /// Gets the connection to the phone.
        /// </summary>
        /// <returns>The phone's Murzim connection.</returns>
        IMurzimConnection GetConnection();
    }
}
