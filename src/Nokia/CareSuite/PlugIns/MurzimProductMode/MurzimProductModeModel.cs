using System;
using System.Globalization;
using System.Threading;
using Nokia.CareSuite.PlugIns.MurzimProductMode.Properties;
using Nokia.CareSuite.ProductAdaptation;
using Nokia.Chi.Product.DeviceControl;
using Nokia.Murzim.Connectivity.JsonMessaging;
using Nokia.Murzim.Connectivity.ProtocolParsers.JsonRpc_20;
using Nokia.Murzim.Uefi.BootManager;
using Nokia.Murzim.Uefi.PhoneInfoApp;
using Nokia.RD.MessageAPI.Mtc.Tables;

namespace Nokia.CareSuite.PlugIns.MurzimProductMode
{
    /// <summary>
    /// Reads and changes the operating mode of a Murzim phone. In the phone OS the test server
    /// tells and changes the mode (Normal, Test, PowerOff) and NCSD reboots the phone to UEFI; in
    /// UEFI the Boot Manager or the Phone Info App boots the phone back to its OS.
    /// </summary>
    public sealed class MurzimProductModeModel : IMurzimProductModeModel, IActivatable
    {
        /// <summary>
        /// How long a reboot may take before the phone runs the software asked for.
        /// </summary>
        private static readonly TimeSpan RebootTimeout = TimeSpan.FromSeconds(30);

        private static readonly TimeSpan RebootPollInterval = TimeSpan.FromMilliseconds(500);

        private readonly IMurzimNcsd murzimNcsd;
        private readonly IMurzimLabel murzimLabel;
        private readonly IMurzimUefi murzimUefi;
        private readonly IChiTest chiTest;
        private readonly object eventSync = new object();
        private int suppressCount;
        private OperatingMode? pendingProductMode;

        /// <summary>
        /// The adaptations' state last seen; each adaptation tells of one change of the phone.
        /// </summary>
        private Tuple<bool, bool, bool, bool> lastState;

        /// <summary>
        /// Initializes a new instance of the <see cref="MurzimProductModeModel"/> class.
        /// </summary>
        /// <param name="murzimNcsd">NCSD of the phone OS.</param>
        /// <param name="murzimLabel">The Phone Info App.</param>
        /// <param name="murzimUefi">The UEFI Boot Manager.</param>
        /// <param name="chiTest">The test server of the phone OS.</param>
        public MurzimProductModeModel(IMurzimNcsd murzimNcsd, IMurzimLabel murzimLabel, IMurzimUefi murzimUefi, IChiTest chiTest)
        {
            this.murzimNcsd = murzimNcsd;
            this.murzimLabel = murzimLabel;
            this.murzimUefi = murzimUefi;
            this.chiTest = chiTest;
        }

        /// <inheritdoc />
        public event EventHandler<ProductModeChangedEventArgs> ProductModeChanged;

        /// <inheritdoc />
        public bool IsProductConnected
        {
            get
            {
                return this.murzimNcsd.IsProductConnected || this.murzimLabel.IsProductConnected
                    || this.murzimUefi.IsProductConnected || this.chiTest.IsProductConnected;
            }
        }

        /// <summary>
        /// Follows the phone's state: a change shows the mode it is in now.
        /// </summary>
        void IActivatable.Activate()
        {
            this.murzimNcsd.StateChanged += this.HandleStateChanged;
            this.murzimLabel.StateChanged += this.HandleStateChanged;
            this.murzimUefi.StateChanged += this.HandleStateChanged;
        }

        /// <summary>
        /// Stops following the phone's state.
        /// </summary>
        void IActivatable.Deactivate()
        {
            this.murzimNcsd.StateChanged -= this.HandleStateChanged;
            this.murzimLabel.StateChanged -= this.HandleStateChanged;
            this.murzimUefi.StateChanged -= this.HandleStateChanged;
        }

        /// <inheritdoc />
        public OperatingMode GetProductMode()
        {
            if (!this.IsProductConnected)
            {
                return OperatingMode.Undefined;
            }

            if (this.murzimUefi.IsReady || this.murzimLabel.IsReady)
            {
                return OperatingMode.Uefi;
            }

            if (!this.chiTest.IsReady)
            {
                return OperatingMode.Undefined;
            }

            switch (this.WithDeviceControl(deviceControl => deviceControl.ReadDeviceState().CurrentState))
            {
                case DeviceMode.Normal:
                    return OperatingMode.Normal;
                case DeviceMode.Test:
                    return OperatingMode.Test;
                case DeviceMode.PowerOff:
                    return OperatingMode.PowerOff;
                default:
                    return OperatingMode.Undefined;
            }
        }

        /// <inheritdoc />
        public OperatingMode SetProductMode(OperatingMode operatingMode)
        {
            if (operatingMode == OperatingMode.Undefined)
            {
                throw new ArgumentOutOfRangeException("operatingMode", operatingMode, Resources.ModeUndefinedCannotBeSet);
            }

            OperatingMode current = this.GetProductMode();
            if (current == OperatingMode.Uefi && operatingMode != OperatingMode.Uefi)
            {
                this.BootToOs();
                current = this.GetProductMode();
            }

            if (current != operatingMode)
            {
                if (!this.chiTest.IsReady)
                {
                    throw new InvalidOperationException(Resources.ProductNotReady);
                }

                if (operatingMode == OperatingMode.Uefi)
                {
                    this.RebootToUefi();
                }
                else
                {
                    this.ChangeOsMode(operatingMode);
                }
            }

            OperatingMode productMode = this.GetProductMode();
            this.OnProductModeChanged(productMode);
            return productMode;
        }

        /// <inheritdoc />
        public void SuppressEvents()
        {
            lock (this.eventSync)
            {
                this.suppressCount++;
            }
        }

        /// <inheritdoc />
        public void ResumeEvents()
        {
            OperatingMode? pending;
            lock (this.eventSync)
            {
                this.suppressCount--;
                pending = this.suppressCount == 0 ? this.pendingProductMode : null;
                if (pending.HasValue)
                {
                    this.pendingProductMode = null;
                }
            }

            if (pending.HasValue)
            {
                this.OnProductModeChanged(pending.Value);
            }
        }

        /// <inheritdoc />
        public void Refresh()
        {
            this.murzimNcsd.Refresh();
            this.OnProductModeChanged(this.GetProductMode());
        }

        private static DeviceMode ToDeviceMode(OperatingMode operatingMode)
        {
            switch (operatingMode)
            {
                case OperatingMode.Test:
                    return DeviceMode.Test;
                case OperatingMode.PowerOff:
                    return DeviceMode.PowerOff;
                default:
                    return DeviceMode.Normal;
            }
        }

        /// <summary>
        /// Raises <see cref="ProductModeChanged"/>, or keeps the mode for when events resume.
        /// </summary>
        private void OnProductModeChanged(OperatingMode productMode)
        {
            lock (this.eventSync)
            {
                if (this.suppressCount > 0)
                {
                    this.pendingProductMode = productMode;
                    return;
                }
            }

            EventHandler<ProductModeChangedEventArgs> handler = this.ProductModeChanged;
            if (handler != null)
            {
                handler(this, new ProductModeChangedEventArgs(productMode));
            }
        }

        private T WithDeviceControl<T>(Func<IChiDeviceControl, T> use)
        {
            IChiDeviceControl deviceControl = ChiDeviceControl.CreateInstance(this.chiTest.GetConnection());
            try
            {
                deviceControl.Initialize();
                return use(deviceControl);
            }
            finally
            {
                deviceControl.Release();
            }
        }

        /// <summary>
        /// Changes the mode of the phone OS through its test server.
        /// </summary>
        private void ChangeOsMode(OperatingMode operatingMode)
        {
            int status = this.WithDeviceControl(deviceControl => deviceControl.ChangeDeviceEnoswState(ToDeviceMode(operatingMode)));
            if (status != (int)MtcStateRespStatus.MTC_OK)
            {
                throw new InvalidOperationException(string.Format(CultureInfo.CurrentCulture, Resources.ModeChangeRefused, operatingMode, status));
            }
        }

        /// <summary>
        /// Asks NCSD to reboot the phone to the UEFI Boot Manager and waits until it runs it.
        /// </summary>
        private void RebootToUefi()
        {
            IMurzimMessaging messaging = MurzimMessaging.CreateInstance(this.murzimNcsd.GetConnection());
            try
            {
                messaging.Initialize();
                JsonRpcRequest request = new JsonRpcRequest("RebootToUefi");
                request.Parameters = new { MessageVersion = 0 };
                messaging.Send(request, TimeSpan.FromSeconds(5));
            }
            finally
            {
                messaging.Release();
            }

            this.WaitUntil(() => this.murzimUefi.IsReady, OperatingMode.Uefi);
        }

        /// <summary>
        /// Lets the running UEFI application boot the phone to its OS and waits until it runs it.
        /// </summary>
        private void BootToOs()
        {
            if (this.murzimLabel.IsReady)
            {
                IMurzimPhoneInfoApp phoneInfoApp = MurzimPhoneInfoApp.CreateInstance(this.murzimLabel.GetConnection());
                try
                {
                    phoneInfoApp.Initialize();
                    phoneInfoApp.ContinueBoot();
                }
                finally
                {
                    phoneInfoApp.Release();
                }
            }
            else
            {
                IMurzimBootManager bootManager = MurzimBootManager.CreateInstance(this.murzimUefi.GetConnection());
                try
                {
                    bootManager.Initialize();
                    bootManager.ContinueBoot();
                }
                finally
                {
                    bootManager.Release();
                }
            }

            this.WaitUntil(() => this.chiTest.IsReady, OperatingMode.Normal);
        }

        /// <summary>
        /// Asks the phone what it runs until the condition holds; throws TimeoutException when the
        /// reboot takes too long.
        /// </summary>
        private void WaitUntil(Func<bool> runsWanted, OperatingMode operatingMode)
        {
            DateTime deadline = DateTime.UtcNow + RebootTimeout;
            while (true)
            {
                this.murzimNcsd.Refresh();
                if (runsWanted())
                {
                    return;
                }

                if (DateTime.UtcNow >= deadline)
                {
                    throw new TimeoutException(string.Format(CultureInfo.CurrentCulture, Resources.ModeChangeTimeout, operatingMode));
                }

                Thread.Sleep(RebootPollInterval);
            }
        }

        private void HandleStateChanged(object sender, ProductStateChangedEventArgs e)
        {
            var state = Tuple.Create(this.IsProductConnected, this.murzimUefi.IsReady, this.murzimLabel.IsReady, this.chiTest.IsReady);
            if (!state.Equals(this.lastState))
            {
                this.lastState = state;
                this.OnProductModeChanged(this.GetProductMode());
            }
        }
    }
}
