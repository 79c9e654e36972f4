namespace Nokia.CareSuite.PlugIns.MurzimProductInfo
{
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using Nokia.CareSuite.PlugIns.MurzimProductInfo.Properties;
    using Nokia.CareSuite.PlugIns.Policy;
    using Nokia.CareSuite.PlugIns.ProductSoftwareStatus;
    using Nokia.CareSuite.Preferences;
    using Nokia.CareSuite.ProductAdaptation;
    using Nokia.CareSuite.Reporting.ActionReporting;

    /// <summary>
    /// Reads the product info of a Murzim phone: through NCSD while the phone runs its OS, through
    /// the label values of the Phone Info App while it runs that UEFI application.
    /// </summary>
    internal class MurzimProductInfoModel : IMurzimProductInfoModel
    {
        /// <summary>
        /// The preference that holds the read-automatically setting.
        /// </summary>
        internal const string ReadBasicInfoAutomaticallyPreference = "MurzimProductInfo.ReadBasicInfoAutomatically";

        private readonly IMurzimNcsd murzimNcsd;
        private readonly IMurzimLabel murzimLabel;
        private readonly IPreferences preferences;
        private readonly IActionReporting reporting;
        private readonly IProductSoftwareStatus productSoftwareStatus;
        private readonly IDisplayPolicy displayPolicy;
        private readonly IMurzimProductInfoReader reader;

        /// <summary>
        /// The state last told, as connected and ready; both adaptations tell of one change.
        /// </summary>
        private Tuple<bool, bool> lastState;

        /// <summary>
        /// Initializes a new instance of the <see cref="MurzimProductInfoModel"/> class.
        /// </summary>
        public MurzimProductInfoModel(IMurzimNcsd murzimNcsd, IMurzimLabel murzimLabel, IPreferences preferences, IActionReporting reporting, IProductSoftwareStatus productSoftwareStatus, IDisplayPolicy displayPolicy)
            : this(murzimNcsd, murzimLabel, preferences, reporting, productSoftwareStatus, displayPolicy, new MurzimProductInfoReader(new SystemContext()))
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="MurzimProductInfoModel"/> class with the
        /// given reader.
        /// </summary>
        internal MurzimProductInfoModel(IMurzimNcsd murzimNcsd, IMurzimLabel murzimLabel, IPreferences preferences, IActionReporting reporting, IProductSoftwareStatus productSoftwareStatus, IDisplayPolicy displayPolicy, IMurzimProductInfoReader reader)
        {
            this.murzimNcsd = murzimNcsd;
            this.murzimLabel = murzimLabel;
            this.preferences = preferences;
            this.reporting = reporting;
            this.productSoftwareStatus = productSoftwareStatus;
            this.displayPolicy = displayPolicy;
            this.reader = reader;
            this.reader.ReadBasicInfoCompleted += this.HandleReadBasicInfoCompleted;
            this.reader.ReadExtendedInfoCompleted += this.HandleReadExtendedInfoCompleted;
            this.reader.ReadLifeTimerInfoCompleted += this.HandleReadLifeTimerInfoCompleted;
        }

        /// <inheritdoc />
        public event EventHandler<ProductStateChangedEventArgs> ProductStateChanged;

        /// <inheritdoc />
        public event EventHandler<ProductInfoEventArgs> SoftwareStatusChanged;

        /// <inheritdoc />
        public event EventHandler<EventArgs> BasicInfoReceiving;

        /// <inheritdoc />
        public event EventHandler<ProductInfoEventArgs> BasicInfoReceived;

        /// <inheritdoc />
        public event EventHandler<EventArgs> ExtendedInfoReceiving;

        /// <inheritdoc />
        public event EventHandler<ProductInfoEventArgs> ExtendedInfoReceived;

        /// <inheritdoc />
        public event EventHandler<EventArgs> LifeTimerInfoReceiving;

        /// <inheritdoc />
        public event EventHandler<ProductInfoEventArgs> LifeTimerInfoReceived;

        private bool IsProductConnected
        {
            get { return this.murzimNcsd.IsProductConnected || this.murzimLabel.IsProductConnected; }
        }

        private bool IsReady
        {
            get { return this.murzimNcsd.IsReady || this.murzimLabel.IsReady; }
        }

        /// <summary>
        /// Starts following the phone's state and the software status; reads the basic info
        /// when the phone is ready and the setting asks for it.
        /// </summary>
        public void Activate()
        {
            this.murzimNcsd.StateChanged += this.HandleStateChanged;
            this.murzimLabel.StateChanged += this.HandleStateChanged;
            this.productSoftwareStatus.StatusChanged += this.HandleSoftwareStatusChanged;
            this.OnProductStateChanged();
        }

        /// <summary>
        /// Stops following the phone's state and the software status.
        /// </summary>
        public void Deactivate()
        {
            this.murzimNcsd.StateChanged -= this.HandleStateChanged;
            this.murzimLabel.StateChanged -= this.HandleStateChanged;
            this.productSoftwareStatus.StatusChanged -= this.HandleSoftwareStatusChanged;
        }

        /// <inheritdoc />
        public void OnBasicProductInfoRequired()
        {
            Raise(this.BasicInfoReceiving, EventArgs.Empty);
            this.Read(this.reader.ReadBasicInfoAsync, this.reader.ReadBasicInfoAsync, this.BasicInfoReceived);
        }

        /// <inheritdoc />
        public void OnExtendedProductInfoRequired()
        {
            Raise(this.ExtendedInfoReceiving, EventArgs.Empty);
            this.Read(this.reader.ReadExtendedInfoAsync, this.reader.ReadExtendedInfoAsync, this.ExtendedInfoReceived);
        }

        /// <inheritdoc />
        public void OnLifeTimerInfoRequired()
        {
            Raise(this.LifeTimerInfoReceiving, EventArgs.Empty);
            this.Read(this.reader.ReadLifeTimerInfoAsync, this.reader.ReadLifeTimerInfoAsync, this.LifeTimerInfoReceived);
        }

        /// <inheritdoc />
        public void SetReadProductBasicInfoAutomatically(bool readInfoAutomatically)
        {
            this.preferences.SetValue(ReadBasicInfoAutomaticallyPreference, readInfoAutomatically);
        }

        /// <inheritdoc />
        public bool GetReadBasicProductInfoAutomatically()
        {
            return this.preferences.GetValue(ReadBasicInfoAutomaticallyPreference, false);
        }

        /// <inheritdoc />
        public bool DisplayPolicyInfo()
        {
            return this.displayPolicy.CanProductInfoShowsWarningColumn();
        }

        private static void Raise<T>(EventHandler<T> handler, T args) where T : EventArgs
        {
            if (handler != null)
            {
                handler(null, args);
            }
        }

        /// <summary>
        /// Reads through NCSD when the phone runs its OS, else through the label values when it
        /// runs the Phone Info App; with neither, the read gives no rows.
        /// </summary>
        private void Read(Action<IMurzimNcsd, object> readNcsd, Action<IMurzimLabel, object> readLabel, EventHandler<ProductInfoEventArgs> received)
        {
            if (this.murzimNcsd.IsReady)
            {
                readNcsd(this.murzimNcsd, null);
            }
            else if (this.murzimLabel.IsReady)
            {
                readLabel(this.murzimLabel, null);
            }
            else
            {
                Raise(received, new ProductInfoEventArgs(null, null));
            }
        }

        private void Report(string message, ProductInfoEventArgs e)
        {
            this.reporting.ReportAction(Resources.Feature_DisplayName, message, e.Information.All(item => item.Error == null));
        }

        private void OnProductStateChanged()
        {
            bool connected = this.IsProductConnected;
            bool ready = this.IsReady;
            this.lastState = Tuple.Create(connected, ready);
            Raise(this.ProductStateChanged, new ProductStateChangedEventArgs(connected, ready));
            if (connected && ready && this.GetReadBasicProductInfoAutomatically())
            {
                this.OnBasicProductInfoRequired();
            }
        }

        private void HandleStateChanged(object sender, ProductStateChangedEventArgs e)
        {
            if (!Tuple.Create(this.IsProductConnected, this.IsReady).Equals(this.lastState))
            {
                this.OnProductStateChanged();
            }
        }

        private void HandleSoftwareStatusChanged(object sender, EventArgs e)
        {
            var item = SoftwareStatusRow.Create(Resources.ResourceManager, this.productSoftwareStatus.Status);
            Raise(this.SoftwareStatusChanged, new ProductInfoEventArgs(new[] { item }, null));
        }

        private void HandleReadBasicInfoCompleted(object sender, ProductInfoEventArgs e)
        {
            // The software status row ends the basic rows; status changes update it in place.
            var rows = new List<ProductInfoItem>(e.Information);
            if (rows.Count > 0)
            {
                rows.Add(SoftwareStatusRow.Create(Resources.ResourceManager, this.productSoftwareStatus.Status));
            }

            var args = new ProductInfoEventArgs(rows, e.UserState);
            this.Report(Resources.ReadingBasicInfoCompletedMessage, args);
            Raise(this.BasicInfoReceived, args);
        }

        private void HandleReadExtendedInfoCompleted(object sender, ProductInfoEventArgs e)
        {
            this.Report(Resources.ReadingExtendedInfoCompletedMessage, e);
            Raise(this.ExtendedInfoReceived, e);
        }

        private void HandleReadLifeTimerInfoCompleted(object sender, ProductInfoEventArgs e)
        {
            this.Report(Resources.ReadingLifeTimerInfoCompletedMessage, e);
            Raise(this.LifeTimerInfoReceived, e);
        }
    }
}
