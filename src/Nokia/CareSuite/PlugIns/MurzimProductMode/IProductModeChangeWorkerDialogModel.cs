namespace Nokia.CareSuite.PlugIns.MurzimProductMode
{
    /// <summary>
    /// The ProductModeChangeWorkerDialog model interface.
    /// </summary>
    /// <remarks>
    /// Used between the Presenter and Model.
    /// </remarks>
    internal interface IProductModeChangeWorkerDialogModel
    {
        #region Properties
        /// <summary>
        /// Gets the target product mode.
        /// </summary>
        OperatingMode TargetProductMode { get; }

        /// <summary>
        /// Suppressess connection events.
        /// </summary>
        /// <param name="suppress">
        /// <value>True</value> if the events are to be suppressed, <value>false</value> if the events are to be resumed.
        /// </param>
        void SuppressConnectionEvents(bool suppress);
        #endregion

        #region Methods
        /// <summary>
        /// Sets the product mode.
        /// </summary>
        /// <param name="productMode">The product mode.</param>
        /// <returns>The actual operating mode that could be set.</returns>
        OperatingMode SetProductMode(OperatingMode productMode);

        /// <summary>
        /// Gets the product mode.
        /// </summary>
        /// <returns>The product mode.</returns>
        OperatingMode GetProductMode();
        #endregion
    }
}
