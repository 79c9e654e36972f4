using System;

namespace Nokia.CareSuite.ProductAdaptation
{
    /// <summary>
    /// Tells the new state of a product adaptation: whether the product is connected and whether
    /// the adaptation can use it now.
    /// </summary>
    public class ProductStateChangedEventArgs : EventArgs
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="ProductStateChangedEventArgs"/> class.
        /// </summary>
        /// <param name="isProductConnected">Whether the product is connected.</param>
        /// <param name="isReady">Whether the adaptation can use the product now.</param>
        public ProductStateChangedEventArgs(bool isProductConnected, bool isReady)
        {
            this.IsProductConnected = isProductConnected;
            this.IsReady = isReady;
        }

        /// <summary>
        /// Gets a value indicating whether the product is connected.
        /// </summary>
        public bool IsProductConnected { get; private set; }

        /// <summary>
        /// Gets a value indicating whether the adaptation can use the product now.
        /// </summary>
        public bool IsReady { get; private set; }
    }
}
