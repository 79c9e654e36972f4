using System;

namespace Nokia.CareSuite.ProductAdaptation
{
    /// <summary>
    /// One way of reaching the connected product. The product is ready for an adaptation when it
    /// runs the software that the adaptation talks to.
    /// </summary>
    public interface IProductAdaptation
    {
        /// <summary>
        /// Raised when the product is connected or disconnected, or becomes ready or not ready.
        /// </summary>
        event EventHandler<ProductStateChangedEventArgs> StateChanged;

        /// <summary>
        /// Gets a value indicating whether a product is connected.
        /// </summary>
        bool IsProductConnected { get; }

        /// <summary>
        /// Gets a value indicating whether the product can be used through this adaptation now.
        /// </summary>
        bool IsReady { get; }

        /// <summary>
        /// Asks the product what it runs now; raises <see cref="StateChanged"/> when that changed.
        /// </summary>
        void Refresh();
    }
}
