/*
 * Turns the connected product's state into product-mode strings for listeners. Activate subscribes
 * to the product's StateChanged and replays the current state at once, so each listener gets a
 * value without waiting for a real change. Each state notification raises ProductModeChanged with
 * either the mode read from the product or the ModeUndetermined resource. A read creates a mode
 * component through the factory, initializes it, queries it and releases it, and any failure turns
 * into Unknown. The ProductMode getter does the same read on demand, but it gates on
 * IsProductConnected where the event path gates on IsReady.
 */
using Nokia.CareSuite.ProductAdaptation;
using Nokia.Wezen.Product.OperatingMode;
using Nokia.WindowsPhone7.Definitions.OperatingMode;
using System;
using System.Threading;

namespace Nokia.CareSuite.PlugIns.WezenProductMode
{
    /// <summary>
    /// Represents a Wezen product mode model that handles high level tasks related to this feature.
    /// </summary>
    internal sealed class WezenProductModeModel : IWezenProductModeModel, IActivatable
    {
        private readonly IWezen wezen;
        /// <summary>
        /// Supplied through the internal constructor so another IWezenMode source can be used.
        /// </summary>
        private readonly IWezenComponentsFactory wezenComponentsFactory;
        /// <summary>
        /// Backing delegate for ProductModeChanged; the accessors swap it as a whole with
        /// CompareExchange and never change it in place.
        /// </summary>
        private EventHandler<ProductModeChangedEventArgs> productModeChangedEventHandler;

        public WezenProductModeModel(IWezen wezen) : this(wezen, new WezenComponentsFactory())
        {
        }

        /// <summary>
        /// Arguments are not checked, so a null fails only on first use.
        /// </summary>
        internal WezenProductModeModel(IWezen wezen, IWezenComponentsFactory wezenComponentsFactory)
        {
            this.wezen = wezen;
            this.wezenComponentsFactory = wezenComponentsFactory;
        }

        /// <summary>
        /// Occurs when the product mode has been changed.
        /// </summary>
        public event EventHandler<ProductModeChangedEventArgs> ProductModeChanged
        {
            // Compare-and-swap loop: combine the snapshot with value and publish only if the field
            // still holds that snapshot. If two adders both see null and A wins, B's
            // CompareExchange returns A's handler, which differs from null, so B retries and
            // combines with it instead of losing it.
            add
            {
                EventHandler<ProductModeChangedEventArgs> eventHandler = this.productModeChangedEventHandler;
                EventHandler<ProductModeChangedEventArgs> previousEventHandler;

                do
                {
                    previousEventHandler = eventHandler;
                    EventHandler<ProductModeChangedEventArgs> evenHandlerState = (EventHandler<ProductModeChangedEventArgs>)Delegate.Combine(previousEventHandler, value);
                    eventHandler = Interlocked.CompareExchange(ref this.productModeChangedEventHandler, evenHandlerState, previousEventHandler);
                }
                while (eventHandler != previousEventHandler);
            }
            // Same loop with Delegate.Remove; removing a handler that isn't subscribed yields the
            // same delegate, so the loop ends at once, and removing the last one stores null.
            remove
            {
                EventHandler<ProductModeChangedEventArgs> eventHandler = this.productModeChangedEventHandler;
                EventHandler<ProductModeChangedEventArgs> previousEventHandler;

                do
                {
                    previousEventHandler = eventHandler;
                    EventHandler<ProductModeChangedEventArgs> evenHandlerState = (EventHandler<ProductModeChangedEventArgs>)Delegate.Remove(previousEventHandler, value);
                    eventHandler = Interlocked.CompareExchange(ref this.productModeChangedEventHandler, evenHandlerState, previousEventHandler);
                }
                while (eventHandler != previousEventHandler);
            }
        }

        /// <summary>
        /// Gets the product mode.
        /// </summary>
        public string ProductMode
        {
            get 
            {
                if(this.wezen.IsProductConnected)
                {
                    // Enum ToString gives the member name, so a failed read shows as "Unknown".
                    return this.ReadProductOperatingMode(this.wezen).ToString();
                }
                
                return Nokia.CareSuite.PlugIns.WezenProductMode.Properties.Resources.ModeUndetermined;
            }
        }

        void IActivatable.Activate()
        {
            // Subscribing before the replay means a change that arrives between the two steps is
            // still delivered.
            this.wezen.StateChanged += this.HandleProductStateChanged;
            // The synthetic args carry a null old state and a snapshot of the current connection
            // id, connected and ready flags.
            this.HandleProductStateChanged(this.wezen, new WezenStateChangedEventArgs(null, new WezenState(this.wezen.ConnectionId, this.wezen.IsProductConnected, this.wezen.IsReady)));
        }

        void IActivatable.Deactivate()
        {
            // Only the product subscription is dropped; ProductModeChanged listeners stay
            // attached.
            this.wezen.StateChanged -= this.HandleProductStateChanged;
        }

        private WindowsPhone7ProductOperatingMode ReadProductOperatingMode(IWezen wezen)
        {
            WindowsPhone7ProductOperatingMode operatingMode;

            try
            {
                // A new connection and component are requested on every read; nothing is cached.
                IWezenMode wezenMode = this.wezenComponentsFactory.CreateWezenModeComponent(wezen.GetConnection());

                try
                {
                    // Initialize and GetMode sit in the inner try so that Release runs even when
                    // they throw.
                    wezenMode.Initialize();
                    operatingMode = wezenMode.GetMode();
                }
                finally
                {
                    wezenMode.Release();
                }
            }
            catch (Exception)
            {
                // Every exception, from the factory, GetConnection, the query or Release, becomes
                // Unknown, so callers cannot tell a failure from a product that reports Unknown.
                operatingMode = WindowsPhone7ProductOperatingMode.Unknown;
            }

            return operatingMode;
        }

        private void HandleProductStateChanged(object sender, WezenStateChangedEventArgs e)
        {
            if (e.NewState.IsReady)
            {
                // The read runs synchronously on the thread that raised StateChanged.
                RaiseProductModeChangedEvent(new ProductModeChangedEventArgs(ReadProductOperatingMode(this.wezen).ToString()));
            }
            else
            {
                RaiseProductModeChangedEvent(new ProductModeChangedEventArgs(Nokia.CareSuite.PlugIns.WezenProductMode.Properties.Resources.ModeUndetermined));
            }
        }

        private void RaiseProductModeChangedEvent(ProductModeChangedEventArgs args)
        {
            // Copying to a local keeps a concurrent remove that sets the field to null from
            // causing a NullReferenceException between the check and the call.
            EventHandler<ProductModeChangedEventArgs> eventHandler = this.productModeChangedEventHandler;

            if (eventHandler != null)
            {
                eventHandler(this, args);
            }
        }
    }
}
