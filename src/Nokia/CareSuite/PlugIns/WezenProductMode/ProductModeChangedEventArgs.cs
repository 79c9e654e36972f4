using System;
namespace Nokia.CareSuite.PlugIns.WezenProductMode
{
    /// <summary>
    /// Represents product mode changed event arguments.
    /// </summary>
    public class ProductModeChangedEventArgs : EventArgs
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="ProductModeChangedEventArgs"/> class.
        /// </summary>
        /// <param name="productMode">Represents the product mode.</param>
        public ProductModeChangedEventArgs(string productMode)
        {
            // Holds either an operating mode name or the undetermined text; it is set only here.
            ProductMode = productMode;
        }

        /// <summary>
        /// Gets the product mode.
        /// </summary>
        public string ProductMode { get; private set; }
    }
}
