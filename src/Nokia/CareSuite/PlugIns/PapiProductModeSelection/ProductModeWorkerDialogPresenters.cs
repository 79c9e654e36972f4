using System;
using System.ComponentModel;
using Nokia.CareSuite.ProductAdaptation;
using Nokia.CareSuite.ProductModeManagement;

namespace Nokia.CareSuite.PlugIns.PapiProductModeSelection
{
    /// <summary>
    /// The job of the retrieval dialog: reads the mode.
    /// </summary>
    internal sealed class ProductModeRetrievalWorkerDialogPresenter
    {
        private readonly IProductModeRetrievalWorkerDialogModel model;

        public ProductModeRetrievalWorkerDialogPresenter(IProductModeRetrievalWorkerDialogModel model)
        {
            this.model = model;
        }

        /// <summary>
        /// Runs on the background worker.
        /// </summary>
        public void OnDoWork(DoWorkEventArgs e)
        {
            e.Result = this.model.GetProductMode();
        }
    }

    /// <summary>
    /// The job of the change dialog: the product restarts into the new mode, so its connection
    /// events are held back meanwhile, and the mode is read back afterwards.
    /// </summary>
    internal sealed class ProductModeChangeWorkerDialogPresenter
    {
        private readonly IProductModeChangeWorkerDialogModel model;

        public ProductModeChangeWorkerDialogPresenter(IProductModeChangeWorkerDialogModel model)
        {
            this.model = model;
        }

        /// <summary>
        /// Runs on the background worker.
        /// </summary>
        public void OnDoWork(DoWorkEventArgs e)
        {
            this.model.SuppressConnectionEvents(true);
            try
            {
                this.model.SetProductMode(this.model.TargetProductMode);
            }
            finally
            {
                this.model.SuppressConnectionEvents(false);
            }

            PapiProductMode productMode = this.model.GetProductMode();
            if (productMode != this.model.TargetProductMode)
            {
                throw new InvalidOperationException(string.Format("The product is in {0} mode, not in {1} mode.", productMode, this.model.TargetProductMode));
            }

            e.Result = productMode;
        }
    }

    /// <summary>
    /// Reads the mode through the mode manager.
    /// </summary>
    internal sealed class ProductModeRetrievalWorkerDialogModel : IProductModeRetrievalWorkerDialogModel
    {
        private readonly IPapiProductModeManager productModeManager;

        public ProductModeRetrievalWorkerDialogModel(IPapiProductModeManager productModeManager)
        {
            this.productModeManager = productModeManager;
        }

        public PapiProductMode GetProductMode()
        {
            return this.productModeManager.GetProductMode();
        }
    }

    /// <summary>
    /// Changes the mode through the mode manager and holds back the adaptation's connection events.
    /// </summary>
    internal sealed class ProductModeChangeWorkerDialogModel : IProductModeChangeWorkerDialogModel
    {
        private readonly IPapiProductModeManager productModeManager;
        private readonly IPapi papi;

        public ProductModeChangeWorkerDialogModel(IPapiProductModeManager productModeManager, IPapi papi, PapiProductMode targetProductMode)
        {
            this.productModeManager = productModeManager;
            this.papi = papi;
            this.TargetProductMode = targetProductMode;
        }

        public PapiProductMode TargetProductMode { get; private set; }

        public void SuppressConnectionEvents(bool suppress)
        {
            this.papi.SuppressConnectionEvents(suppress);
        }

        public PapiProductMode SetProductMode(PapiProductMode productMode)
        {
            return this.productModeManager.SetProductMode(productMode);
        }

        public PapiProductMode GetProductMode()
        {
            return this.productModeManager.GetProductMode();
        }
    }
}
