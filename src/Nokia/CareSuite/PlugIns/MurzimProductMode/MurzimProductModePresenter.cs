using System;
using System.Threading;
using System.Windows.Forms;
using Nokia.CareSuite.PlugIns.MurzimProductMode.Properties;

namespace Nokia.CareSuite.PlugIns.MurzimProductMode
{
    /// <summary>
    /// Handles the view's events and shows the model's product mode.
    /// </summary>
    internal sealed class MurzimProductModePresenter : IActivatable
    {
        private readonly IMurzimProductModeView view;
        private readonly IMurzimProductModeModel model;

        /// <summary>
        /// The mode last shown; a selection of this mode is no request to change it.
        /// </summary>
        private OperatingMode shownProductMode = OperatingMode.Undefined;

        /// <summary>
        /// Initializes a new instance of the <see cref="MurzimProductModePresenter"/> class.
        /// </summary>
        /// <param name="view">The view.</param>
        /// <param name="model">The model.</param>
        public MurzimProductModePresenter(IMurzimProductModeView view, IMurzimProductModeModel model)
        {
            this.view = view;
            this.model = model;
            this.model.ProductModeChanged += this.HandleProductModeChanged;
        }

        /// <summary>
        /// Fills the mode list; the view stays disabled until a mode is read.
        /// </summary>
        public void InitializeView()
        {
            this.view.SetProductModeListItems(new[]
                {
                    new ProductModeListItem(OperatingMode.Normal, Resources.ProductMode_Normal),
                    new ProductModeListItem(OperatingMode.Test, Resources.ProductMode_Test),
                    new ProductModeListItem(OperatingMode.PowerOff, Resources.ProductMode_PowerOff),
                    new ProductModeListItem(OperatingMode.Uefi, Resources.ProductMode_Uefi),
                });
            this.view.SetIsEnabled(false);
        }

        /// <summary>
        /// Activates the model and reads the mode.
        /// </summary>
        void IActivatable.Activate()
        {
            ((IActivatable)this.model).Activate();
            this.RefreshAsync();
        }

        /// <summary>
        /// Deactivates the model.
        /// </summary>
        void IActivatable.Deactivate()
        {
            ((IActivatable)this.model).Deactivate();
        }

        /// <summary>
        /// Reads the mode again.
        /// </summary>
        public void OnRefreshButtonClicked()
        {
            this.RefreshAsync();
        }

        /// <summary>
        /// Changes the mode to the selected one with the worker dialog; an error is shown and the
        /// mode read again.
        /// </summary>
        public void OnSelectedProductModeChanged()
        {
            ProductModeListItem selected = this.view.GetSelectedProductModeListItem();
            if (selected == null || selected.ProductMode == this.shownProductMode)
            {
                return;
            }

            WorkerDialogResult<OperatingMode> result = this.view.ShowProductModeChangeWorkerDialog(selected.ProductMode);
            if (result.Error != null)
            {
                this.view.ShowError(Resources.ModeChangeFailed, result.Error);
                this.RefreshAsync();
                return;
            }

            this.ShowProductMode(result.Value);
        }

        private void RefreshAsync()
        {
            this.view.SetIsEnabled(false);
            ThreadPool.QueueUserWorkItem(state =>
                {
                    try
                    {
                        this.model.Refresh();
                    }
                    catch (Exception ex)
                    {
                        // A view closed during the read is gone: nothing is shown on it.
                        var control = this.view as Control;
                        if (control != null && control.IsDisposed)
                        {
                            return;
                        }

                        this.view.ShowError(Resources.ModeRetrievalFailed, ex);
                        this.view.SetIsEnabled(this.model.IsProductConnected);
                    }
                });
        }

        private void ShowProductMode(OperatingMode productMode)
        {
            // The shown mode is set before the selection, so the selection change it causes is
            // no request to change the mode.
            this.shownProductMode = productMode;
            this.view.SetSelectedProductModeListItem(productMode);
            this.view.SetIsEnabled(this.model.IsProductConnected);
        }

        private void HandleProductModeChanged(object sender, ProductModeChangedEventArgs e)
        {
            this.ShowProductMode(e.ProductMode);
        }
    }
}
