using Nokia.Murzim.Connectivity;

namespace Nokia.CareSuite.ProductAdaptation
{
    /// <summary>
    /// A Murzim phone reached through the label values of the UEFI Phone Info App; ready while the phone runs the Phone Info App.
    /// </summary>
    public interface IMurzimLabel : IProductAdaptation
    {
        /// <summary>
        /// Gets the connection to the phone.
        /// </summary>
        /// <returns>The phone's Murzim connection.</returns>
        IMurzimConnection GetConnection();
    }
}
