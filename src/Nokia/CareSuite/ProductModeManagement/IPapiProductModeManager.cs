using System;

namespace Nokia.CareSuite.ProductModeManagement
{
    /// <summary>
    /// Reads and changes the mode of the connected Product API product.
    /// </summary>
    public interface IPapiProductModeManager
    {
        /// <summary>
        /// Occurs when the manager has changed the product's mode.
        /// </summary>
        event EventHandler<PapiProductModeChangedEventArgs> ProductModeChanged;

        /// <summary>
        /// Reads the product's mode.
        /// </summary>
        /// <returns>The mode.</returns>
        PapiProductMode GetProductMode();

        /// <summary>
        /// Changes the product's mode and reads it back.
        /// </summary>
        /// <param name="productMode">The mode to change to.</param>
        /// <returns>The mode the product is in afterwards.</returns>
        PapiProductMode SetProductMode(PapiProductMode productMode);
    }
}
