/*
 * Links a product-info model to its view across four sections: basic, extended, life timer and
 * CDMA. The constructor subscribes to the model's events. For each section, a Receiving event
 * clears the grid, hides the warning column and shows a spinner, and the matching Received event
 * hides the spinner and rebuilds the rows. A Received event with no items collapses the section.
 * User actions from the view, such as expanding a section, toggling the auto-read checkbox or
 * copying to the clipboard, go to the model or the system context. Failed items appear as red
 * error rows only when the model's CanShowFailedItem is true; otherwise they are dropped.
 */
namespace Nokia.CareSuite.PlugIns.WezenCdmaProductInfo
{
    using System;
    using System.Drawing;
    using System.Text;
    using Nokia.CareSuite.ProductAdaptation;

    public class WezenCdmaProductInfoPresenter : IActivatable
    {
        private readonly IWezenCdmaProductInfoModel model;
        private readonly IWezenCdmaProductInfoView view;
        private readonly ISystemContext systemContext;

        /// <summary>
        /// The two-argument form uses the real thread-pool and clipboard context; the
        /// three-argument form lets a different ISystemContext be supplied.
        /// </summary>
        internal WezenCdmaProductInfoPresenter(
            IWezenCdmaProductInfoView view, IWezenCdmaProductInfoModel model) : this(view, model, new SystemContext())
        {
        }

        internal WezenCdmaProductInfoPresenter(
            IWezenCdmaProductInfoView view, IWezenCdmaProductInfoModel model, ISystemContext systemContext)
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
            // All view updates are driven by these model events. They are attached once here, so
            // Activate and Deactivate only switch the model on and off.
            model.ProductStateChanged += this.HandleProductStateChanged;
            model.SoftwareStatusChanged += this.HandleSoftwareStatusChanged;
            model.BasicInfoReceiving += this.HandleBasicInfoReceiving;
            model.BasicInfoReceived += this.HandleBasicInfoReceived;
            model.ExtendedInfoReceiving += this.HandleExtendedInfoReceiving;
            model.ExtendedInfoReceived += this.HandleExtendedInfoReceived;
            model.LifeTimerInfoReceiving += this.HandleLifeTimerInfoReceiving;
            model.LifeTimerInfoReceived += this.HandleLifeTimerInfoReceived;
            model.CdmaInfoReceiving += this.HandleCdmaInfoReceiving;
            model.CdmaInfoReceived += this.HandleCdmaInforeceived;            
        }

        public void Activate()
        {
            this.model.Activate();
            // After activation, the checkbox is refreshed from the model's stored auto-read
            // setting so the view matches it.
            this.OnVisibleChanged();
        }

        public void Deactivate()
        {
            this.model.Deactivate();
        }
       
        /// <summary>
        /// A null exception means the clicked cell has no error, so no dialog is shown.
        /// </summary>
        public void OnWarningCellClicked(Exception exception)
        {
            if (exception != null)
            {
                this.view.ShowWarningDialog(exception);
            }
        }

        public void OnBasicSectionExpanded()
        {
            // The section is sized first, then the model is asked for data. The model's Receiving
            // and Received events later refill the section and fit it again.
            this.view.FitBasicProductInfoHeight();
            this.model.OnBasicProductInfoRequired();
        }

        public void OnExtendedSectionExpanded()
        {
            this.view.FitExtendedProductInfoHeight();
            this.model.OnExtendedProductInfoRequired();
        }

        public void OnLifeTimerSectionExpanded()
        {
            this.view.FitLifeTimerProductInfoHeight();
            this.model.OnLifeTimerInfoRequired();
        }

        public void OnCdmaSectionExpanded()
        {
            this.view.FitCdmaProductInfoHeight();
            this.model.OnCdmaInfoRequired();
        }

        public void OnReadInfoAutomaticallyCheckBoxCheckedChanged(bool readInfoAutomatically)
        {
            this.model.SetReadProductBasicInfoAutomatically(readInfoAutomatically);
        }

        public void OnVisibleChanged()
        {
            var readInfoAutomatically = this.model.GetReadBasicProductInfoAutomatically();
            this.view.SetReadInfoAutomaticallyCheckBoxChacked(readInfoAutomatically);
        }

        public void CopyToClipboard(StringBuilder clipboardText)
        {
            // Throws if clipboardText is null. With copy set to true, the text stays on the
            // clipboard after the application exits; a busy clipboard is retried up to 10 times,
            // 300 ms apart.
            this.systemContext.SetClipboardDataObject(clipboardText.ToString(), true, 10, 300);
        }

        /// <summary>
        /// Only the software-status row is coloured, by exact string match against the resource
        /// texts. For example, a value equal to SoftwareStatus_OutOfDate gives Red, NotAvailable
        /// gives DarkOrange, and any unrecognised value or any other row name gives Black.
        /// </summary>
        private Color GetCellColor(string name, string value)
        {
            if (name != Properties.Resources.SoftwareStatus)
            {
                return Color.Black;
            }

            if (value == Properties.Resources.SoftwareStatus_UpToDate)
            {
                return Color.Green;
            }

            if (value == Properties.Resources.SoftwareStatus_OutOfDate)
            {
                return Color.Red;
            }

            if (value == Properties.Resources.SoftwareStatus_NotUpgradeable)
            {
                return Color.Red;
            }

            if (value == Properties.Resources.SoftwareStatus_NotAvailable)
            {
                return Color.DarkOrange;
            }

            return Color.Black;
        }

        /// <summary>
        /// Updates existing basic rows in place instead of rebuilding the grid. Unlike the Received
        /// handler, it passes the item's error through without replacing the value and does not
        /// consult CanShowFailedItem.
        /// </summary>
        private void HandleSoftwareStatusChanged(object sender, ProductInfoEventArgs e)
        {
            foreach (var item in e.Information)
            {
                this.view.UpdateBasicProductInfoRow(
                    item.Name, item.Value, item.Error, this.GetCellColor(item.Name, item.Value));
            }
        }

        /// <summary>
        /// Only the basic section is expanded when a read starts; the other sections' Receiving
        /// handlers leave expansion as it is.
        /// </summary>
        private void HandleBasicInfoReceiving(object sender, EventArgs e)
        {
            this.view.ClearBasicInfo();
            this.view.SetBasicWarningColumnVisible(false);
            this.view.ShowBasicInfoSpinningControl();
            this.view.FitBasicProductInfoHeight();
            this.view.ExpandBasicInfoSection();
        }

        /// <summary>
        /// Example: three items where one has an error. With CanShowFailedItem true, three rows are
        /// added, the warning column is shown, and the failed row reads ErrorValue in red. With it
        /// false, two rows are added and the column stays hidden.
        /// </summary>
        private void HandleBasicInfoReceived(object sender, ProductInfoEventArgs e)
        {
            this.view.HideBasicInfoSpinningControl();
            this.view.ClearBasicInfo();
            this.view.SetBasicWarningColumnVisible(false);
            // An empty result collapses the section and returns early, skipping the fit and expand
            // below.
            if (e.Information.Count == 0)
            {
                this.view.CollapseBasicInfoSection();
                return;
            }

            foreach (var item in e.Information)
            {
                string name = item.Name;
                string value = item.Value;
                Color color = this.GetCellColor(name, value);
                if (item.Error != null && this.model.CanShowFailedItem)
                {
                    this.view.SetBasicWarningColumnVisible(true);
                    value = Properties.Resources.ErrorValue;
                    color = Color.Red;
                    this.view.AddBasicProductInfoRow(name, value, item.Error, color);
                }
                else if (item.Error == null)
                {
                    this.view.AddBasicProductInfoRow(name, value, item.Error, color);
                }
            }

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

        /// <summary>
        /// Extended rows are always black unless they are error rows, because GetCellColor is not
        /// applied here. Unlike basic, the section is not expanded afterwards.
        /// </summary>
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

            foreach (var item in e.Information)
            {
                string name = item.Name;
                string value = item.Value;
                Color color = Color.Black;
                if (item.Error != null && this.model.CanShowFailedItem)
                {
                    this.view.SetExtendedWarningColumnVisible(true);
                    value = Properties.Resources.ErrorValue;
                    color = Color.Red;
                    this.view.AddExtendedProductInfoRow(name, value, item.Error, color);
                }
                else if (item.Error == null)
                {
                    this.view.AddExtendedProductInfoRow(name, value, item.Error, color);
                }
            }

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

            // Counts the rows actually shown, which can be fewer than the items received when
            // failed items are hidden.
            var rowAdded = 0;
            foreach (var item in e.Information)
            {
                string name = item.Name;
                string value = item.Value;
                Color color = Color.Black;
                if (item.Error != null && this.model.CanShowFailedItem)
                {
                    this.view.SetLifeTimerWarningColumnVisible(true);
                    value = Properties.Resources.ErrorValue;
                    color = Color.Red;
                    this.view.AddLifeTimerProductInfoRow(name, value, item.Error, color);
                    rowAdded++;
                }
                else if (item.Error == null)
                {
                    this.view.AddLifeTimerProductInfoRow(name, value, item.Error, color);
                    rowAdded++;
                }
            }

            // Example: two items that both failed, with CanShowFailedItem false, leave rowAdded at
            // 0, so a single "Not available" row is added instead of a blank grid. A truly empty
            // result never reaches this point because it collapses above.
            if (rowAdded == 0)
            {
                this.view.AddLifeTimerProductInfoRow("Not available", string.Empty, null, Color.Black);
            }

            this.view.FitLifeTimerProductInfoHeight();
        }

        /// <summary>
        /// CDMA rows use GetCellColor like the basic section. Failed items follow the same
        /// show-or-drop rule.
        /// </summary>
        private void HandleCdmaInforeceived(object sender, ProductInfoEventArgs e)
        {
            this.view.HideCdmaInfoSpinningControl();
            this.view.ClearCdmaInfo();
            this.view.SetCdmaWarningColumnVisible(false);
            if (e.Information.Count == 0)
            {
                this.view.CollapseCdmaInfoSection();
                return;
            }

            foreach (var item in e.Information)
            {
                string name = item.Name;
                string value = item.Value;
                Color color = this.GetCellColor(name, value);
                if (item.Error != null && this.model.CanShowFailedItem)
                {
                    this.view.SetCdmaWarningColumnVisible(true);
                    value = Properties.Resources.ErrorValue;
                    color = Color.Red;
                    this.view.AddCdmaProductInfoRow(name, value, item.Error, color);
                }
                else if(item.Error == null)
                {
                    this.view.AddCdmaProductInfoRow(name, value, item.Error, color);
                }
            }

            this.view.FitCdmaProductInfoHeight();
        }

        /// <summary>
        /// Clears and shows the spinner in the same order as the other Receiving handlers; the
        /// section's expansion is left unchanged.
        /// </summary>
        private void HandleCdmaInfoReceiving(object sender, EventArgs e)
        {
            this.view.ClearCdmaInfo();
            this.view.SetCdmaWarningColumnVisible(false);
            this.view.ShowCdmaInfoSpinningControl();
            this.view.FitCdmaProductInfoHeight();
        }

        /// <summary>
        /// The view is enabled only when the product is both connected and ready; if either is
        /// false, the view is disabled.
        /// </summary>
        private void HandleProductStateChanged(object sender, WezenStateChangedEventArgs e)
        {
            this.view.SetEnabled(e.NewState.IsProductConnected && e.NewState.IsReady);
        }
    }
}
