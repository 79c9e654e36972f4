namespace Nokia.CareSuite.ProductAdaptation
{
    /// <summary>
    /// The state of a Wezen product at one moment.
    /// </summary>
    public sealed class WezenState
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="WezenState"/> class.
        /// </summary>
        /// <param name="connectionId">The id of the product's connection.</param>
        /// <param name="isProductConnected">Whether a product is connected.</param>
        /// <param name="isReady">Whether the product answers.</param>
        public WezenState(string connectionId, bool isProductConnected, bool isReady)
        {
            this.ConnectionId = connectionId;
            this.IsProductConnected = isProductConnected;
            this.IsReady = isReady;
        }

        /// <summary>
        /// Gets the id of the product's connection.
        /// </summary>
        public string ConnectionId { get; private set; }

        /// <summary>
        /// Gets a value indicating whether a product is connected.
        /// </summary>
        public bool IsProductConnected { get; private set; }

        /// <summary>
        /// Gets a value indicating whether the product answers.
        /// </summary>
        public bool IsReady { get; private set; }
    }
}
