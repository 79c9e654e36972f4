/*
 * Relays two sources to the view's presenter: the mode manager's ProductModeChanged and the
 * adaptation's ConnectionInvalidated are raised again as this model's own events, but only between
 * Activate and Deactivate. IsProductConnected reads the adaptation directly, so it can be used
 * without activation.
 */
using System;
using Nokia.CareSuite.ProductAdaptation;
using Nokia.CareSuite.ProductModeManagement;

namespace Nokia.CareSuite.PlugIns.PapiProductModeSelection
{
    /// <summary>
    /// Passes on the mode changes of the mode manager and the connection changes of the product
    /// while the view is active.
    /// </summary>
    internal sealed class PapiProductModeSelectionModel : IPapiProductModeSelectionModel
    {
        private readonly IPapi papi;
        private readonly IPapiProductModeManager productModeManager;

        public PapiProductModeSelectionModel(IPapi papi, IPapiProductModeManager productModeManager)
        {
            if (papi == null)
            {
                throw new ArgumentNullException("papi");
            }

            if (productModeManager == null)
            {
                throw new ArgumentNullException("productModeManager");
            }

            this.papi = papi;
            this.productModeManager = productModeManager;
        }

        public event EventHandler<PapiProductModeChangedEventArgs> ProductModeChanged;

        public event EventHandler<ConnectionInvalidatedEventArgs> ConnectionInvalidated;

        /// <summary>
        /// Read from the adaptation on each access, not cached, so it is valid even before
        /// Activate.
        /// </summary>
        public bool IsProductConnected
        {
            get { return this.papi.IsProductConnected; }
        }

        /// <summary>
        /// Each call adds one subscription per source. Pair each Activate with one Deactivate, or
        /// every event is relayed more than once.
        /// </summary>
        public void Activate()
        {
            this.productModeManager.ProductModeChanged += this.HandleProductModeChanged;
            this.papi.ConnectionInvalidated += this.HandleConnectionInvalidated;
        }

        public void Deactivate()
        {
            this.productModeManager.ProductModeChanged -= this.HandleProductModeChanged;
            this.papi.ConnectionInvalidated -= this.HandleConnectionInvalidated;
        }

        private void HandleProductModeChanged(object sender, PapiProductModeChangedEventArgs e)
        {
            // Copying the delegate to a local means the null check and the call see the same
            // handler list, even if a subscriber is removed in between.
            EventHandler<PapiProductModeChangedEventArgs> handler = this.ProductModeChanged;
            if (handler != null)
            {
                // The event arguments pass through unchanged. Only the sender becomes this model.
                handler(this, e);
            }
        }

        private void HandleConnectionInvalidated(object sender, ConnectionInvalidatedEventArgs e)
        {
            EventHandler<ConnectionInvalidatedEventArgs> handler = this.ConnectionInvalidated;
            if (handler != null)
            {
                handler(this, e);
            }
        }
    }
}
