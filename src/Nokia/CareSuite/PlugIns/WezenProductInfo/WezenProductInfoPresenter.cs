/*
 * Connects a product-info model to its view for three sections: basic, extended and life timer.
 * The constructor subscribes to the model's events, and each section then follows a
 * Receiving/Received pair. Receiving clears the rows and shows a spinner. Received hides the
 * spinner, rebuilds the rows, and collapses the section when no items arrive. User actions from
 * the view reach the model through the public On… methods. Activate starts the model and syncs the
 * auto-read checkbox from it.
 */
namespace Nokia.CareSuite.PlugIns.WezenProductInfo
{
    using System;
    using System.Drawing;
    using System.Text;
    using Nokia.CareSuite.PlugIns.WezenProductInfo.Properties;
    using Nokia.CareSuite.ProductAdaptation;
    using Nokia.Wezen.Connectivity;

    /// <summary>
    /// Activation is forwarded to the model, which is what raises the events that drive every view
    /// update here.
    /// </summary>
    public class WezenProductInfoPresenter : IActivatable
    {
        // FIELDS
        private readonly IWezenProductInfoModel model;
        private readonly IWezenProductInfoView view;
        private readonly ISystemContext systemContext;

        // CONSTRUCTORS
        internal WezenProductInfoPresenter(IWezenProductInfoView view, IWezenProductInfoModel model)
            : this(view, model, new SystemContext())
        {
        }

        /// <summary>
        /// All three arguments are checked before any field is set or any event is subscribed, so a
        /// null argument throws before the model gains a reference to this presenter.
        /// </summary>
        internal WezenProductInfoPresenter(IWezenProductInfoView view, IWezenProductInfoModel model, ISystemContext systemContext)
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

            // These subscriptions make the model hold this presenter; the handlers write only to
            // the view.
            model.ProductStateChanged += HandleProductStateChanged;
            model.SoftwareStatusChanged += HandleSoftwareStatusChanged;
            model.BasicInfoReceiving += HandleBasicInfoReceiving;
            model.BasicInfoReceived += HandleBasicInfoReceived;
            model.ExtendedInfoReceiving += HandleExtendedInfoReceiving;
            model.ExtendedInfoReceived += HandleExtendedInfoReceived;
            model.LifeTimerInfoReceiving += HandleLifeTimerInfoReceiving;
            model.LifeTimerInfoReceived += HandleLifeTimerInfoReceived;
        }

        // METHODS
        public void Activate()
        {
            // The model is activated before the checkbox is synced, so the checkbox reflects the
            // model's stored auto-read setting.
            model.Activate();
            OnVisibleChanged();
        }

        public void Deactivate()
        {
            model.Deactivate();
        }

        public void OnWarningCellClicked(Exception exception)
        {
            // A null exception means the clicked cell has no error, so the click is ignored.
            if (exception != null)
            {
                view.ShowWarningDialog(exception);
            }
        }

        public void OnBasicSectionExpanded()
        {
            // Height is fitted before the model is asked for data, because the model's
            // Receiving/Received events may follow this request.
            view.FitBasicProductInfoHeight();
            model.OnBasicProductInfoRequired();
        }

        public void OnExtendedSectionExpanded()
        {
            view.FitExtendedProductInfoHeight();
            model.OnExtendedProductInfoRequired();
        }

        public void OnLifeTimerSectionExpanded()
        {
            view.FitLifeTimerProductInfoHeight();
            model.OnLifeTimerInfoRequired();
        }

        public void OnReadInfoAutomaticallyCheckBoxCheckedChanged(bool readInfoAutomatically)
        {
            // Only forwards the choice; the checkbox is set back from the model in
            // OnVisibleChanged.
            model.SetReadProductBasicInfoAutomatically(readInfoAutomatically);
        }

        public void OnVisibleChanged()
        {
            bool automatically = model.GetReadBasicProductInfoAutomatically();
            view.SetReadInfoAutomaticallyCheckBoxChacked(automatically);
        }

        public void CopyToClipboard(StringBuilder clipboardText)
        {
            // clipboardText must not be null, because ToString is called on it directly.
            this.systemContext.SetClipboardDataObject(clipboardText.ToString(), true, 10, 300);
        }

        /// <summary>
        /// Only the software status row is coloured; every other row is black. For example, name
        /// SoftwareStatus with value OutOfDate gives Red, but the same value under another name
        /// gives Black. An unrecognised status value also gives Black.
        /// </summary>
        private Color GetCellColor(string name, string value)
        {
            if (name != Resources.SoftwareStatus)
            {
                return Color.Black;
            }
            else if (value == Resources.SoftwareStatus_UpToDate)
            {
                return Color.Green;
            }
            else if (value == Resources.SoftwareStatus_OutOfDate)
            {
                return Color.Red;
            }
            else if (value == Resources.SoftwareStatus_NotUpgradeable)
            {
                return Color.Red;
            }
            else if (value == Resources.SoftwareStatus_NotAvailable)
            {
                return Color.DarkOrange;
            }
            else
            {
                return Color.Black;
            }
        }

        /// <summary>
        /// Rewrites existing basic rows in place instead of adding rows, and recomputes each
        /// colour. Unlike HandleBasicInfoReceived, it does not swap ErrorValue in for an item that
        /// has an error.
        /// </summary>
        private void HandleSoftwareStatusChanged(object sender, ProductInfoEventArgs e)
        {
            foreach (ProductInfoItem info in e.Information)
            {
                view.UpdateBasicProductInfoRow(info.Name, info.Value, info.Error, GetCellColor(info.Name, info.Value));
            }
        }

        private void HandleBasicInfoReceiving(object sender, EventArgs e)
        {
            // The basic section is expanded while loading, whereas the extended and life-timer
            // Receiving handlers leave their sections as they are.
            view.ClearBasicInfo();
            view.SetBasicWarningColumnVisible(false);
            view.ShowBasicInfoSpinningControl();
            view.FitBasicProductInfoHeight();
            view.ExpandBasicInfoSection();
        }

        private void HandleBasicInfoReceived(object sender, ProductInfoEventArgs e)
        {
            view.HideBasicInfoSpinningControl();
            // Rows are cleared again so that rows from the previous read never mix with the new
            // ones. The warning column stays hidden until a failed item is actually shown.
            view.ClearBasicInfo();
            view.SetBasicWarningColumnVisible(false);

            // An empty result collapses the section instead of showing an empty table.
            if (e.Information.Count == 0)
            {
                view.CollapseBasicInfoSection();
                return;
            }

            foreach (ProductInfoItem info in e.Information)
            {
                string itemName = info.Name;
                string itemValue = info.Value;
                Color colorOfValue = this.GetCellColor(itemName, itemValue);

                // A failed item is shown only when the model allows it: its value becomes
                // ErrorValue in red, and the warning column is turned on. When the model disallows
                // it, neither branch runs and the item is dropped. For example, three items with
                // one failure and CanShowFailedItem false produce two rows.
                if ((info.Error != null) && this.model.CanShowFailedItem)
                {
                    this.view.SetBasicWarningColumnVisible(true);
                    itemValue = Resources.ErrorValue;
                    colorOfValue = Color.Red;
                    this.view.AddBasicProductInfoRow(itemName, itemValue, info.Error, colorOfValue);
                }
                else if (info.Error == null)
                {
                    this.view.AddBasicProductInfoRow(itemName, itemValue, info.Error, colorOfValue);
                }
            }

            view.FitBasicProductInfoHeight();
            view.ExpandBasicInfoSection();
        }

        private void HandleExtendedInfoReceiving(object sender, EventArgs e)
        {
            view.ClearExtendedInfo();
            view.SetExtendedWarningColumnVisible(false);
            // Unlike the basic section, the extended section is not expanded here.
            view.ShowExtendedInfoSpinningControl();
            view.FitExtendedProductInfoHeight();
        }

        private void HandleExtendedInfoReceived(object sender, ProductInfoEventArgs e)
        {
            view.HideExtendedInfoSpinningControl();
            view.ClearExtendedInfo();
            view.SetExtendedWarningColumnVisible(false);

            if (e.Information.Count == 0)
            {
                view.CollapseExtendedInfoSection();
                return;
            }

            foreach (ProductInfoItem info in e.Information)
            {
                string itemName = info.Name;
                string itemValue = info.Value;
                // Extended values are always black unless they failed, because GetCellColor
                // applies only to the software status row of the basic section.
                Color colorOfValue = Color.Black;

                if ((info.Error != null) && this.model.CanShowFailedItem)
                {
                    this.view.SetExtendedWarningColumnVisible(true);
                    itemValue = Resources.ErrorValue;
                    colorOfValue = Color.Red;
                    this.view.AddExtendedProductInfoRow(itemName, itemValue, info.Error, colorOfValue);
                }
                else if (info.Error == null)
                {
                    this.view.AddExtendedProductInfoRow(itemName, itemValue, info.Error, colorOfValue);
                }
            }

            view.FitExtendedProductInfoHeight();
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

            foreach (ProductInfoItem info in e.Information)
            {
                string itemName = info.Name;
                string itemValue = info.Value;
                Color colorOfValue = Color.Black;

                // The same rule as the other sections applies: failed items appear as red
                // ErrorValue rows only if the model allows it, and are skipped otherwise.
                if ((info.Error != null) && this.model.CanShowFailedItem)
                {
                    this.view.SetLifeTimerWarningColumnVisible(true);
                    itemValue = Resources.ErrorValue;
                    colorOfValue = Color.Red;
                    this.view.AddLifeTimerProductInfoRow(itemName, itemValue, info.Error, colorOfValue);
                }
                else if (info.Error == null)
                {
                    this.view.AddLifeTimerProductInfoRow(itemName, itemValue, info.Error, colorOfValue);
                }
            }

            this.view.FitLifeTimerProductInfoHeight();
        }

        private void HandleProductStateChanged(object sender, WezenStateChangedEventArgs e)
        {
            // The view is enabled only when the product is both connected and ready. A connected
            // product that is not ready yet leaves the view disabled.
            this.view.SetEnabled(e.NewState.IsProductConnected && e.NewState.IsReady);
        }
    }
}
