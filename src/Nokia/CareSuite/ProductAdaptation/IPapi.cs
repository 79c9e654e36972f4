using System;
using Nokia.ProductApi.Product;

namespace Nokia.CareSuite.ProductAdaptation
{
    /// <summary>
    /// The product adaptation of a product reached through the Product API.
    /// </summary>
    [CLSCompliant(false)]
    public interface IPapi
    {
        /// <summary>
        /// Occurs when the connection to the product is lost or replaced, e.g. when it restarts.
        /// </summary>
        event EventHandler<ConnectionInvalidatedEventArgs> ConnectionInvalidated;

        /// <summary>
        /// Gets a value indicating whether a product is connected.
        /// </summary>
        bool IsProductConnected { get; }

        /// <summary>
        /// Gets the product.
        /// </summary>
        IProduct GetProduct();

        /// <summary>
        /// Stops or resumes raising <see cref="ConnectionInvalidated"/>, e.g. while a mode change
        /// restarts the product on purpose.
        /// </summary>
        void SuppressConnectionEvents(bool suppress);
    }
}
