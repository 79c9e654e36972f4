namespace Nokia.CareSuite.PlugIns.WezenProductMode
{
    /// <summary>
    /// Represents an object that displays a Wezen product mode control that allows to read a product mode from the product
    /// connected.
    /// </summary>
    public interface IWezenProductModeView
    {
        /// <summary>
        /// Updates the product mode.
        /// </summary>
        /// <param name="productMode">The product mode to set.</param>
        void UpdateProductMode(string productMode);

        /// <summary>
        /// Sets the refresh button enabled.
        /// </summary>
        /// <param name="state">True set the window refresh button enabled otherwise false.</param>
        void SetRefreshButtonEnabledState(bool state);
    }
}
