namespace Nokia.CareSuite.PlugIns.WezenProductMode
{
    /// <summary>
    /// Represents a presenter that handles all the events from the view and communicate with the model.
    /// </summary>
    internal sealed class WezenProductModePresenter : IActivatable
    {
        private readonly IWezenProductModeView view;
        private readonly IWezenProductModeModel model;

        public WezenProductModePresenter(IWezenProductModeView view, IWezenProductModeModel model)
        {
            this.view = view;
            this.model = model;
            // Subscribed at construction, so model events reach the view even before Activate.
            this.model.ProductModeChanged += HandleProductModeChanged;
        }

        void IActivatable.Activate()
        {
            ((IActivatable)this.model).Activate();
        }

        void IActivatable.Deactivate()
        {
            ((IActivatable)this.model).Deactivate();
        }

        /// <summary>
        /// Refresh the view widgets with the views from the model part.
        /// </summary>
        public void HandleRefresh()
        {
            // The device is read synchronously on the caller's thread, the UI thread when refresh
            // is clicked.
            this.view.UpdateProductMode(this.model.ProductMode);
        }

        /// <summary>
        /// Handle model part ProductModeChanged event.
        /// </summary>
        /// <param name="sender">The object who invoked this event.</param>
        /// <param name="e">The event arguments with the modified values.</param>
        private void HandleProductModeChanged(object sender, ProductModeChangedEventArgs e)
        {
            view.UpdateProductMode(e.ProductMode);
        }
    }
}
