namespace Nokia.CareSuite.PlugIns
{
    /// <summary>
    /// A view, presenter or model that the host activates when it is shown and deactivates when
    /// it is hidden.
    /// </summary>
    public interface IActivatable
    {
        /// <summary>
        /// Starts listening to the product and fills the view.
        /// </summary>
        void Activate();

        /// <summary>
        /// Stops listening to the product.
        /// </summary>
        void Deactivate();
    }
}
