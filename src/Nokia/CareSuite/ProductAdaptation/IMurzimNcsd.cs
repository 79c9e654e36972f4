using Nokia.Murzim.Connectivity;

namespace Nokia.CareSuite.ProductAdaptation
{
    /// <summary>
    /// A Murzim phone reached through the phone OS's NCSD service (JSON-RPC); ready while the phone runs its OS.
    /// </summary>
    public interface IMurzimNcsd : IProductAdaptation
    {
        /// <summary>
        /// Gets the connection to the phone.
        /// </summary>
        /// <returns>The phone's Murzim connection.</returns>
        IMurzimConnection GetConnection();
    }
}
