namespace Nokia.CareSuite.PlugIns.MurzimProductInfo
{
    using System;
    using System.Drawing;
    using System.Text;
    using System.Windows.Forms;
    using Nokia.CareSuite.PlugIns.MurzimProductInfo.Properties;
    using Nokia.CareSuite.ProductAdaptation;

    /// <summary>
    /// Handles the view's events and fills the view from the model's reads.
    /// </summary>
    internal class MurzimProductInfoPresenter : IActivatable
    {
        private readonly IMurzimProductInfoModel model;
        private readonly IMurzimProductInfoView view;
        private readonly ISystemContext systemContext;

        /// <summary>
        /// Initializes a new instance of the <see cref="MurzimProductInfoPresenter"/> class.
        /// </summary>
        /// <param name="view">The view.</param>
        /// <param name="model">The model.</param>
        internal MurzimProductInfoPresenter(IMurzimProductInfoView view, IMurzimProductInfoModel model)
            : this(view, model, new SystemContext())
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="MurzimProductInfoPresenter"/> class.
        /// </summary>
        /// <param name="view">The view.</param>
        /// <param name="model">The model.</param>
        /// <param name="systemContext">The thread pool and clipboard.</param>
        internal MurzimProductInfoPresenter(IMurzimProductInfoView view, IMurzimProductInfoModel model, ISystemContext systemContext)
        {
            if (view == null)
            {
                throw new ArgumentNullException("view");
            }

            if (model == null)
            {
                throw new ArgumentNullException("model");
            }

            if (systemContext == null)
            {
                throw new ArgumentNullException("systemContext");
            }

            this.view = view;
            this.model = model;
            this.systemContext = systemContext;

            model.ProductStateChanged += this.HandleProductStateChanged;
            model.SoftwareStatusChanged += this.HandleSoftwareStatusChanged;
            model.BasicInfoReceiving += this.HandleBasicInfoReceiving;
            model.BasicInfoReceived += this.UnlessViewClosed(this.HandleBasicInfoReceived);
            model.ExtendedInfoReceiving += this.HandleExtendedInfoReceiving;
            model.ExtendedInfoReceived += this.UnlessViewClosed(this.HandleExtendedInfoReceived);
            model.LifeTimerInfoReceiving += this.HandleLifeTimerInfoReceiving;
            model.LifeTimerInfoReceived += this.UnlessViewClosed(this.HandleLifeTimerInfoReceived);
        }

        /// <summary>
        /// Activates the model and shows the stored read-automatically setting.
        /// </summary>
        public void Activate()
        {
            this.view.SetReadInfoAutomaticallyCheckBoxChacked(this.model.GetReadBasicProductInfoAutomatically());
            this.model.Activate();
        }

        /// <summary>
        /// Deactivates the model.
        /// </summary>
        public void Deactivate()
        {
            this.model.Deactivate();
        }

        /// <summary>
        /// Shows the error of a failed row.
        /// </summary>
        /// <param name="exception">The row's error; null for a row that did not fail.</param>
        public void OnWarningCellClicked(Exception exception)
        {
            if (exception != null)
            {
                this.view.ShowWarningDialog(exception);
            }
        }

        /// <summary>
        /// Starts reading the basic info.
        /// </summary>
        public void OnBasicSectionExpanded()
        {
            this.view.FitBasicProductInfoHeight();
            this.model.OnBasicProductInfoRequired();
        }

        /// <summary>
        /// Starts reading the extended info.
        /// </summary>
        public void OnExtendedSectionExpanded()
        {
            this.view.FitExtendedProductInfoHeight();
            this.model.OnExtendedProductInfoRequired();
        }

        /// <summary>
        /// Starts reading the life timer info.
        /// </summary>
        public void OnLifeTimerSectionExpanded()
        {
            this.view.FitLifeTimerProductInfoHeight();
            this.model.OnLifeTimerInfoRequired();
        }

        /// <summary>
        /// Stores the read-automatically setting.
        /// </summary>
        /// <param name="readInfoAutomatically">The check box state.</param>
        public void OnReadInfoAutomaticallyCheckBoxCheckedChanged(bool readInfoAutomatically)
        {
            this.model.SetReadProductBasicInfoAutomatically(readInfoAutomatically);
        }

        /// <summary>
        /// Puts the copied rows on the clipboard.
        /// </summary>
        /// <param name="clipboardText">The rows, tab separated.</param>
        public void CopyToClipboard(StringBuilder clipboardText)
        {
            this.systemContext.SetClipboardDataObject(clipboardText.ToString(), true, 10, 300);
        }

        /// <summary>
        /// Only the software status row is coloured: up to date green, out of date and not
        /// upgradeable red, not available dark orange.
        /// </summary>
        private static Color GetCellColor(string name, string value)
        {
            if (name != Resources.SoftwareStatus)
            {
                return Color.Black;
            }
            else if (value == Resources.SoftwareStatus_UpToDate)
            {
                return Color.Green;
            }
            else if (value == Resources.SoftwareStatus_OutOfDate || value == Resources.SoftwareStatus_NotUpgradeable)
            {
                return Color.Red;
            }
            else if (value == Resources.SoftwareStatus_NotAvailable)
            {
                return Color.DarkOrange;
            }

            return Color.Black;
        }

        /// <summary>
        /// Adds the rows of one read through addRow; a failed row shows the error value in red
        /// and turns the warning column on, and only when the display policy allows it.
        /// </summary>
        private void AddRows(ProductInfoEventArgs e, Action<string, string, Exception, Color> addRow, Action<bool> setWarningColumnVisible, bool colourCoded)
        {
            bool canShowFailedItem = this.model.DisplayPolicyInfo();
            foreach (ProductInfoItem info in e.Information)
            {
                if (info.Error == null)
                {
                    addRow(info.Name, info.Value, null, colourCoded ? GetCellColor(info.Name, info.Value) : Color.Black);
                }
                else if (canShowFailedItem)
                {
                    setWarningColumnVisible(true);
                    addRow(info.Name, Resources.ErrorValue, info.Error, Color.Red);
                }
            }
        }

        /// <summary>
        /// Passes a read's end on to the handler only while the view is open: a view closed
        /// during the read is gone, and nothing is shown on it.
        /// </summary>
        private EventHandler<ProductInfoEventArgs> UnlessViewClosed(EventHandler<ProductInfoEventArgs> handler)
        {
            return (sender, e) =>
                {
                    var control = this.view as Control;
                    if (control == null || !control.IsDisposed)
                    {
                        handler(sender, e);
                    }
                };
        }

        private void HandleSoftwareStatusChanged(object sender, ProductInfoEventArgs e)
        {
            foreach (ProductInfoItem info in e.Information)
            {
                this.view.UpdateBasicProductInfoRow(info.Name, info.Value, info.Error, GetCellColor(info.Name, info.Value));
            }
        }

        private void HandleBasicInfoReceiving(object sender, EventArgs e)
        {
            this.view.ClearBasicInfo();
            this.view.SetBasicWarningColumnVisible(false);
            this.view.ShowBasicInfoSpinningControl();
            this.view.FitBasicProductInfoHeight();
            this.view.ExpandBasicInfoSection();
        }

        private void HandleBasicInfoReceived(object sender, ProductInfoEventArgs e)
        {
            this.view.HideBasicInfoSpinningControl();
            this.view.ClearBasicInfo();
            this.view.SetBasicWarningColumnVisible(false);
            if (e.Information.Count == 0)
            {
                this.view.CollapseBasicInfoSection();
                return;
            }

            this.AddRows(e, this.view.AddBasicProductInfoRow, this.view.SetBasicWarningColumnVisible, true);
            this.view.FitBasicProductInfoHeight();
            this.view.ExpandBasicInfoSection();
        }

        private void HandleExtendedInfoReceiving(object sender, EventArgs e)
        {
            this.view.ClearExtendedInfo();
            this.view.SetExtendedWarningColumnVisible(false);
            this.view.ShowExtendedInfoSpinningControl();
            this.view.FitExtendedProductInfoHeight();
        }

        private void HandleExtendedInfoReceived(object sender, ProductInfoEventArgs e)
        {
            this.view.HideExtendedInfoSpinningControl();
            this.view.ClearExtendedInfo();
            this.view.SetExtendedWarningColumnVisible(false);
            if (e.Information.Count == 0)
            {
                this.view.CollapseExtendedInfoSection();
                return;
            }

            this.AddRows(e, this.view.AddExtendedProductInfoRow, this.view.SetExtendedWarningColumnVisible, false);
            this.view.FitExtendedProductInfoHeight();
        }

        private void HandleLifeTimerInfoReceiving(object sender, EventArgs e)
        {
            this.view.ClearLifeTimerInfo();
            this.view.SetLifeTimerWarningColumnVisible(false);
            this.view.ShowLifeTimerInfoSpinningControl();
            this.view.FitLifeTimerProductInfoHeight();
        }

        private void HandleLifeTimerInfoReceived(object sender, ProductInfoEventArgs e)
        {
            this.view.HideLifeTimerInfoSpinningControl();
            this.view.ClearLifeTimerInfo();
            this.view.SetLifeTimerWarningColumnVisible(false);
            if (e.Information.Count == 0)
            {
                this.view.CollapseLifeTimerInfoSection();
                return;
            }

            this.AddRows(e, this.view.AddLifeTimerProductInfoRow, this.view.SetLifeTimerWarningColumnVisible, false);
            this.view.FitLifeTimerProductInfoHeight();
        }

        private void HandleProductStateChanged(object sender, ProductStateChangedEventArgs e)
        {
            this.view.SetEnabled(e.IsProductConnected && e.IsReady);
        }
    }
}
