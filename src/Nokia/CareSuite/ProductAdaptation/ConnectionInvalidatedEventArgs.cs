using System;

namespace Nokia.CareSuite.ProductAdaptation
{
    /// <summary>
    /// Tells that the connection to a product changed.
    /// </summary>
    public class ConnectionInvalidatedEventArgs : EventArgs
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="ConnectionInvalidatedEventArgs"/> class.
        /// </summary>
        /// <param name="isProductConnected">Whether a product is connected after the change.</param>
        public ConnectionInvalidatedEventArgs(bool isProductConnected)
        {
            this.IsProductConnected = isProductConnected;
        }

        /// <summary>
        /// Gets a value indicating whether a product is connected after the change.
        /// </summary>
        public bool IsProductConnected { get; private set; }
    }
}
