using System;

namespace Nokia.CareSuite.PlugIns.MurzimProductMode
{
    /// <summary>
    /// Represents product mode changed event arguments.
    /// </summary>
    public class ProductModeChangedEventArgs : EventArgs
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="ProductModeChangedEventArgs"/> class.
        /// </summary>
        /// <param name="productMode">The product mode.</param>
        public ProductModeChangedEventArgs(OperatingMode productMode)
        {
            this.ProductMode = productMode;
        }

        /// <summary>
        /// Gets the product mode.
        /// </summary>
        public OperatingMode ProductMode { get; private set; }
    }
}
