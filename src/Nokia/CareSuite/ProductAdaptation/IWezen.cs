using System;
using Nokia.Wezen.Connectivity;

namespace Nokia.CareSuite.ProductAdaptation
{
    /// <summary>
    /// The product adaptation of a Wezen product: its state and its connection.
    /// </summary>
    [CLSCompliant(false)]
    public interface IWezen
    {
        /// <summary>
        /// Occurs when the product is connected, disconnected or becomes ready.
        /// </summary>
        event EventHandler<WezenStateChangedEventArgs> StateChanged;

        /// <summary>
        /// Gets a value indicating whether a product is connected.
        /// </summary>
        bool IsProductConnected { get; }

        /// <summary>
        /// Gets a value indicating whether the connected product answers.
        /// </summary>
        bool IsReady { get; }

        /// <summary>
        /// Gets the id of the product's connection.
        /// </summary>
        string ConnectionId { get; }

        /// <summary>
        /// Gets the connection to the product.
        /// </summary>
        IWezenConnection GetConnection();
    }
}
