using System;
using Nokia.CareSuite.ProductSoftwareStatus;

namespace Nokia.CareSuite.PlugIns.ProductSoftwareStatus
{
    /// <summary>
    /// The software status of the connected product, shared by the product views.
    /// </summary>
    public interface IProductSoftwareStatus
    {
        /// <summary>
        /// Raised when <see cref="Status"/> changes.
        /// </summary>
        event EventHandler StatusChanged;

        /// <summary>
        /// Gets the current software status.
        /// </summary>
        SoftwareStatus Status { get; }
    }
}
