/*
 * Sits between a product info view and the connected product. The view calls an On…Required
 * method, which raises the matching Receiving event and starts an asynchronous read; the reader's
 * completion events come back through handlers that report the outcome and raise the matching
 * Received event. Reader events are attached in the constructor for the object's whole life, while
 * Activate and Deactivate attach and detach the product-state and software-status listeners. When
 * the product becomes connected and ready and the automatic-read preference is on, a basic read
 * starts by itself. A basic result that has rows also gets the current software status row
 * appended.
 */
namespace Nokia.CareSuite.PlugIns.WezenCdmaProductInfo
{
    using System;
    using System.Collections.Generic;
    using Nokia.CareSuite.PlugIns.Policy;
    using Nokia.CareSuite.PlugIns.ProductSoftwareStatus;
    using Nokia.CareSuite.PlugIns.WezenCdmaProductInfo.Properties;
    using Nokia.CareSuite.Preferences;
    using Nokia.CareSuite.ProductAdaptation;
    using Nokia.CareSuite.ProductSoftwareStatus;
    using Nokia.CareSuite.Reporting.ActionReporting;

    /// <summary>
    /// Model of the Wezen product info view: starts the reads of the connected product, adds the
    /// software status row to the basic section, reports each read and keeps the automatic-read
    /// setting in the preferences.
    /// </summary>
    internal sealed class WezenCdmaProductInfoModel : IWezenCdmaProductInfoModel
    {
        /// <summary>
        /// The preference that holds whether basic info is read when a product gets ready.
        /// </summary>
        internal const string ReadBasicInfoAutomaticallyPreference = "WezenCdmaProductInfo.ReadBasicInfoAutomatically";

        /// <summary>
        /// Only wezen is checked for null. reporting, productSoftwareStatus and displayPolicy are
        /// checked at each use, so they may be null, but preferences and reader are used directly
        /// and must not be null.
        /// </summary>
        private readonly IWezen wezen;
        private readonly IPreferences preferences;
        private readonly IActionReporting reporting;
        private readonly IProductSoftwareStatus productSoftwareStatus;
        private readonly IDisplayPolicy displayPolicy;
        private readonly IWezenProductInfoReader reader;

        /// <summary>
        /// Builds its own reader over a new SystemContext; the internal overload takes the reader
        /// as an argument instead.
        /// </summary>
        public WezenCdmaProductInfoModel(
            IWezen wezen,
            IPreferences preferences,
            IActionReporting reporting,
            IProductSoftwareStatus productSoftwareStatus,
            IDisplayPolicy displayPolicy)
            : this(wezen, preferences, reporting, productSoftwareStatus, displayPolicy, new WezenProductInfoReader(new SystemContext()))
        {
        }

        internal WezenCdmaProductInfoModel(
            IWezen wezen,
            IPreferences preferences,
            IActionReporting reporting,
            IProductSoftwareStatus productSoftwareStatus,
            IDisplayPolicy displayPolicy,
            IWezenProductInfoReader reader)
        {
            if (wezen == null)
            {
                throw new ArgumentNullException("wezen");
            }

            this.wezen = wezen;
            this.preferences = preferences;
            this.reporting = reporting;
            this.productSoftwareStatus = productSoftwareStatus;
            this.displayPolicy = displayPolicy;
            this.reader = reader;
            // Reader events are attached here rather than in Activate, and nothing detaches them,
            // so a read that completes after Deactivate still raises its Received event.
            this.reader.ReadBasicInfoCompleted += this.HandleReadBasicInfoCompleted;
            this.reader.ReadExtendedInfoCompleted += this.HandleReadExtendedInfoCompleted;
            this.reader.ReadLifeTimerInfoCompleted += this.HandleReadLifeTimerInfoCompleted;
            this.reader.ReadCdmaInfoCompleted += this.HandleReadCdmaInfoCompleted;
        }

        public event EventHandler<WezenStateChangedEventArgs> ProductStateChanged;

        public event EventHandler<ProductInfoEventArgs> SoftwareStatusChanged;

        public event EventHandler<EventArgs> BasicInfoReceiving;

        public event EventHandler<ProductInfoEventArgs> BasicInfoReceived;

        public event EventHandler<EventArgs> ExtendedInfoReceiving;

        public event EventHandler<ProductInfoEventArgs> ExtendedInfoReceived;

        public event EventHandler<EventArgs> LifeTimerInfoReceiving;

        public event EventHandler<ProductInfoEventArgs> LifeTimerInfoReceived;

        public event EventHandler<EventArgs> CdmaInfoReceiving;

        public event EventHandler<ProductInfoEventArgs> CdmaInfoReceived;

        /// <summary>
        /// Gets a value indicating whether failed rows are shown; the display policy decides.
        /// </summary>
        public bool CanShowFailedItem
        {
            // With no policy, failed rows get no warning column.
            get { return this.displayPolicy != null && this.displayPolicy.CanProductInfoShowsWarningColumn(); }
        }

        public void Activate()
        {
            // Each Activate adds one more subscription, so two Activate calls without a Deactivate
            // between them make every state change handled twice.
            this.wezen.StateChanged += this.HandleWezenStateChanged;
            if (this.productSoftwareStatus != null)
            {
                this.productSoftwareStatus.StatusChanged += this.HandleSoftwareStatusChanged;
            }

            // The current state is replayed, so the view is enabled or disabled at once.
            this.HandleWezenStateChanged(this.wezen, new WezenStateChangedEventArgs(null, new WezenState(this.wezen.ConnectionId, this.wezen.IsProductConnected, this.wezen.IsReady)));
        }

        /// <summary>
        /// Detaches only what Activate attached; the reader subscriptions from the constructor stay
        /// in place.
        /// </summary>
        public void Deactivate()
        {
            this.wezen.StateChanged -= this.HandleWezenStateChanged;
            if (this.productSoftwareStatus != null)
            {
                this.productSoftwareStatus.StatusChanged -= this.HandleSoftwareStatusChanged;
            }
        }

        public void OnBasicProductInfoRequired()
        {
            // Receiving fires before the read starts, so listeners see it ahead of the matching
            // Received event. The null user state comes back as a null UserState on that Received
            // event.
            this.Raise(this.BasicInfoReceiving, EventArgs.Empty);
            this.reader.ReadBasicInfoAsync(this.wezen, null);
        }

        public void OnExtendedProductInfoRequired()
        {
            this.Raise(this.ExtendedInfoReceiving, EventArgs.Empty);
            this.reader.ReadExtendedInfoAsync(this.wezen, null);
        }

        public void OnLifeTimerInfoRequired()
        {
            this.Raise(this.LifeTimerInfoReceiving, EventArgs.Empty);
            this.reader.ReadLifeTimerInfoAsync(this.wezen, null);
        }

        public void OnCdmaInfoRequired()
        {
            this.Raise(this.CdmaInfoReceiving, EventArgs.Empty);
            this.reader.ReadCdmaInfoAsync(this.wezen, null);
        }

        public void SetReadProductBasicInfoAutomatically(bool readInfoAutomatically)
        {
            this.preferences.SetValue(ReadBasicInfoAutomaticallyPreference, readInfoAutomatically);
        }

        public bool GetReadBasicProductInfoAutomatically()
        {
            // The key falls back to false when it was never set, so automatic basic reads stay off
            // until SetReadProductBasicInfoAutomatically stores true.
            return this.preferences.GetValue(ReadBasicInfoAutomaticallyPreference, false);
        }

        public bool GetProductConnected()
        {
            return this.wezen.IsProductConnected;
        }

        private void Raise<T>(EventHandler<T> handler, T args) where T : EventArgs
        {
            if (handler != null)
            {
                handler(this, args);
            }
        }

        /// <summary>
        /// Succeeded when every row was read; the rows go on to the view either way.
        /// </summary>
        private void Report(ProductInfoEventArgs e, string completedMessage, string failedMessage)
        {
            // Starts true, so an empty list, as from a product that is not connected and ready,
            // reports success. With eight rows and one error, succeeded ends false and the failed
            // message is reported.
            bool succeeded = true;
            foreach (ProductInfoItem item in e.Information)
            {
                succeeded &= item.Error == null;
            }

            if (this.reporting != null)
            {
                this.reporting.ReportAction(Resources.Feature_DisplayName, succeeded ? completedMessage : failedMessage, succeeded);
            }
        }

        private ProductInfoItem CreateSoftwareStatusItem()
        {
            // With no status service the row shows NotAvailable, which SoftwareStatusRow looks up
            // as the string named SoftwareStatus_NotAvailable.
            return SoftwareStatusRow.Create(Resources.ResourceManager, this.productSoftwareStatus != null ? this.productSoftwareStatus.Status : SoftwareStatus.NotAvailable);
        }

        private void HandleWezenStateChanged(object sender, WezenStateChangedEventArgs e)
        {
            this.Raise(this.ProductStateChanged, e);
            // A basic read starts only when the new state is both connected and ready and the
            // preference is on. Activate's replay also comes through here, so activating with a
            // ready product starts a read at once.
            if (e.NewState.IsProductConnected && e.NewState.IsReady && this.GetReadBasicProductInfoAutomatically())
            {
                this.OnBasicProductInfoRequired();
            }
        }

        private void HandleSoftwareStatusChanged(object sender, EventArgs e)
        {
            // The row holds the status as read at this moment and is sent alone, with a null user
            // state.
            this.Raise(this.SoftwareStatusChanged, new ProductInfoEventArgs(new[] { this.CreateSoftwareStatusItem() }, null));
        }

        private void HandleReadBasicInfoCompleted(object sender, ProductInfoEventArgs e)
        {
            // Success is judged on the product rows before the status row is added, so the status
            // row never changes the report.
            this.Report(e, Resources.ReadingBasicInfoCompletedMessage, Resources.ReadingBasicInfoFailedMessage);
            // The copy leaves the reader's list untouched. The status row is added only when the
            // product gave rows, so a read with no rows stays empty in the view.
            var items = new List<ProductInfoItem>(e.Information);
            if (items.Count > 0)
            {
                items.Add(this.CreateSoftwareStatusItem());
            }

            this.Raise(this.BasicInfoReceived, new ProductInfoEventArgs(items, e.UserState));
        }

        private void HandleReadExtendedInfoCompleted(object sender, ProductInfoEventArgs e)
        {
            this.Report(e, Resources.ReadingExtendedInfoCompletedMessage, Resources.ReadingExtendedInfoFailedMessage);
            // Extended, life timer and CDMA results go on to the view unchanged, user state
            // included.
            this.Raise(this.ExtendedInfoReceived, e);
        }

        private void HandleReadLifeTimerInfoCompleted(object sender, ProductInfoEventArgs e)
        {
            this.Report(e, Resources.ReadingLifeTimerInfoCompletedMessage, Resources.ReadingLifeTimerInfoFailedMessage);
            this.Raise(this.LifeTimerInfoReceived, e);
        }

        private void HandleReadCdmaInfoCompleted(object sender, ProductInfoEventArgs e)
        {
            this.Report(e, Resources.ReadCdmaInfoSuceeded, Resources.ReadCdmaInfoFailed);
            this.Raise(this.CdmaInfoReceived, e);
        }
    }
}
