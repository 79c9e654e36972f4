using System;
using System.Collections.Generic;
using Nokia.CareSuite.Diagnostics;
using Nokia.CareSuite.ProductAdaptation;
using Nokia.CareSuite.ProductModeManagement;

namespace Nokia.CareSuite.PlugIns.PapiProductModeSelection
{
    /// <summary>
    /// Shows the product's mode in the view and changes it when the user picks another one; both
    /// run in the worker dialogs.
    /// </summary>
    internal sealed class PapiProductModeSelectionPresenter : IActivatable
    {
        /// <summary>
        /// The modes a user can pick, in the order they are listed.
        /// </summary>
        private static readonly PapiProductMode[] SelectableProductModes = { PapiProductMode.Normal, PapiProductMode.Local, PapiProductMode.Test };

        private readonly IPapiProductModeSelectionView view;
        private readonly IPapiProductModeSelectionModel model;

        /// <summary>
        /// The mode the product was last seen in; the view's selection follows it.
        /// </summary>
        private PapiProductMode currentProductMode = PapiProductMode.Unknown;

        public PapiProductModeSelectionPresenter(IPapiProductModeSelectionView view, IPapiProductModeSelectionModel model)
        {
            if (view == null)
            {
                throw new ArgumentNullException("view");
            }

            if (model == null)
            {
                throw new ArgumentNullException("model");
            }

            this.view = view;
            this.model = model;
        }

        /// <summary>
        /// Fills the list of modes; the view stays disabled until it is activated with a product.
        /// </summary>
        public void InitializeView()
        {
            var items = new List<ProductModeListItem>();
            foreach (PapiProductMode productMode in SelectableProductModes)
            {
                items.Add(new ProductModeListItem(productMode, productMode.ToString()));
            }

            this.view.SetProductModeListItems(items);
            this.view.SetIsEnabled(false);
        }

        public void Activate()
        {
            this.model.ProductModeChanged += this.HandleProductModeChanged;
            this.model.ConnectionInvalidated += this.HandleConnectionInvalidated;
            this.model.Activate();
            this.UpdateConnection(this.model.IsProductConnected);
        }

        public void Deactivate()
        {
            this.model.Deactivate();
            this.model.ProductModeChanged -= this.HandleProductModeChanged;
            this.model.ConnectionInvalidated -= this.HandleConnectionInvalidated;
        }

        public void OnRefreshButtonClicked()
        {
            this.RetrieveProductMode();
        }

        /// <summary>
        /// Changes the product to the picked mode; when that fails, the selection goes back to the
        /// mode the product is in.
        /// </summary>
        public void OnSelectedProductModeChanged()
        {
            ProductModeListItem selected = this.view.GetSelectedProductModeListItem();
            if (selected == null || selected.ProductMode == this.currentProductMode)
            {
                return;
            }

            WorkerDialogResult<PapiProductMode> result = this.view.ShowProductModeChangeWorkerDialog(selected.ProductMode);
            if (result.Error != null)
            {
                Tracer<PapiProductModeSelectionPresenter>.WriteError(result.Error);
                this.ShowProductMode(this.currentProductMode);
                return;
            }

            this.ShowProductMode(result.Value);
        }

        private void UpdateConnection(bool isProductConnected)
        {
            this.view.SetIsEnabled(isProductConnected);
            if (isProductConnected)
            {
                this.RetrieveProductMode();
            }
        }

        private void RetrieveProductMode()
        {
            WorkerDialogResult<PapiProductMode> result = this.view.ShowProductModeRetrievalWorkerDialog();
            if (result.Error != null)
            {
                Tracer<PapiProductModeSelectionPresenter>.WriteError(result.Error);
                return;
            }

            this.ShowProductMode(result.Value);
        }

        /// <summary>
        /// The current mode is set before the selection, so the selection change it causes is not
        /// taken for a user's pick.
        /// </summary>
        private void ShowProductMode(PapiProductMode productMode)
        {
            this.currentProductMode = productMode;
            this.view.SetSelectedProductModeListItem(productMode);
        }

        private void HandleProductModeChanged(object sender, PapiProductModeChangedEventArgs e)
        {
            this.ShowProductMode(e.ProductMode);
        }

        private void HandleConnectionInvalidated(object sender, ConnectionInvalidatedEventArgs e)
        {
            this.UpdateConnection(e.IsProductConnected);
        }
    }
}
