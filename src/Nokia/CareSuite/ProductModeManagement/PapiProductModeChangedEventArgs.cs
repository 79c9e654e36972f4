using System;

namespace Nokia.CareSuite.ProductModeManagement
{
    /// <summary>
    /// Carries the mode a product has changed to.
    /// </summary>
    public class PapiProductModeChangedEventArgs : EventArgs
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="PapiProductModeChangedEventArgs"/> class.
        /// </summary>
        /// <param name="productMode">The new mode.</param>
        public PapiProductModeChangedEventArgs(PapiProductMode productMode)
        {
            this.ProductMode = productMode;
        }

        /// <summary>
        /// Gets the new mode.
        /// </summary>
        public PapiProductMode ProductMode { get; private set; }
    }
}
