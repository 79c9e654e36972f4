using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Nokia.CareSuite.PlugIns.MurzimProductMode.Properties;

namespace Nokia.CareSuite.PlugIns.MurzimProductMode
{
    /// <summary>
    /// A modal progress dialog that changes the product mode in the background and closes when
    /// the change has ended; <see cref="Error"/> and <see cref="Result"/> tell how it ended.
    /// </summary>
    internal sealed class ProductModeChangeWorkerDialog : Form, IProductModeChangeWorkerDialogView
    {
        private readonly BackgroundWorker worker = new BackgroundWorker();
        private ProductModeChangeWorkerDialogPresenter presenter;

        /// <summary>
        /// Initializes a new instance of the <see cref="ProductModeChangeWorkerDialog"/> class.
        /// </summary>
        public ProductModeChangeWorkerDialog()
        {
            this.Text = Resources.Feature_DisplayName;
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.StartPosition = FormStartPosition.CenterParent;
            this.ControlBox = false;
            this.ShowInTaskbar = false;
            this.ClientSize = new Size(300, 70);
            this.Controls.Add(new Label { Name = "messageLabel", Text = Resources.ModeChangeInProgress, Location = new Point(12, 12), Size = new Size(276, 20) });
            this.Controls.Add(new ProgressBar { Style = ProgressBarStyle.Marquee, Location = new Point(12, 38), Size = new Size(276, 16) });
            this.worker.DoWork += (sender, e) => e.Result = this.presenter.DoWork();
            this.worker.RunWorkerCompleted += (sender, e) => this.presenter.OnWorkCompleted(e.Error, e.Error == null ? (OperatingMode)e.Result : OperatingMode.Undefined);
        }

        /// <inheritdoc />
        public Exception Error { get; set; }

        /// <inheritdoc />
        public OperatingMode Result { get; set; }

        /// <summary>
        /// Sets the mode change to run when the dialog is shown.
        /// </summary>
        /// <param name="model">The product mode model.</param>
        /// <param name="targetProductMode">The mode to change to.</param>
        public void Initialize(IMurzimProductModeModel model, OperatingMode targetProductMode)
        {
            this.presenter = new ProductModeChangeWorkerDialogPresenter(this, new ProductModeChangeWorkerDialogModel(model, targetProductMode));
        }

        /// <inheritdoc />
        public void RunWorkerAsync()
        {
            this.worker.RunWorkerAsync();
        }

        /// <inheritdoc />
        protected override void OnShown(EventArgs e)
        {
            base.OnShown(e);
            this.presenter.OnShown();
        }

        /// <inheritdoc />
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                this.worker.Dispose();
            }

            base.Dispose(disposing);
        }
    }

    /// <summary>
    /// Runs the mode change of the worker dialog.
    /// </summary>
    internal sealed class ProductModeChangeWorkerDialogPresenter
    {
        private readonly IProductModeChangeWorkerDialogView view;
        private readonly IProductModeChangeWorkerDialogModel model;

        /// <summary>
        /// Initializes a new instance of the <see cref="ProductModeChangeWorkerDialogPresenter"/> class.
        /// </summary>
        /// <param name="view">The dialog.</param>
        /// <param name="model">The dialog's model.</param>
        public ProductModeChangeWorkerDialogPresenter(IProductModeChangeWorkerDialogView view, IProductModeChangeWorkerDialogModel model)
        {
            this.view = view;
            this.model = model;
        }

        /// <summary>
        /// Starts the change once the dialog shows.
        /// </summary>
        public void OnShown()
        {
            this.view.RunWorkerAsync();
        }

        /// <summary>
        /// Changes the mode, in the background; the model's mode events wait until it has ended.
        /// </summary>
        /// <returns>The mode the product is in afterwards.</returns>
        public OperatingMode DoWork()
        {
            this.model.SuppressConnectionEvents(true);
            try
            {
                return this.model.SetProductMode(this.model.TargetProductMode);
            }
            finally
            {
                this.model.SuppressConnectionEvents(false);
            }
        }

        /// <summary>
        /// Keeps how the change ended and closes the dialog.
        /// </summary>
        /// <param name="error">The error of a failed change, null when it succeeded.</param>
        /// <param name="result">The mode the product is in.</param>
        public void OnWorkCompleted(Exception error, OperatingMode result)
        {
            this.view.Error = error;
            this.view.Result = result;
            this.view.Close();
        }
    }

    /// <summary>
    /// The worker dialog's view of the product mode model.
    /// </summary>
    internal sealed class ProductModeChangeWorkerDialogModel : IProductModeChangeWorkerDialogModel
    {
        private readonly IMurzimProductModeModel model;

        /// <summary>
        /// Initializes a new instance of the <see cref="ProductModeChangeWorkerDialogModel"/> class.
        /// </summary>
        /// <param name="model">The product mode model.</param>
        /// <param name="targetProductMode">The mode to change to.</param>
        public ProductModeChangeWorkerDialogModel(IMurzimProductModeModel model, OperatingMode targetProductMode)
        {
            this.model = model;
            this.TargetProductMode = targetProductMode;
        }

        /// <inheritdoc />
        public OperatingMode TargetProductMode { get; private set; }

        /// <inheritdoc />
        public void SuppressConnectionEvents(bool suppress)
        {
            if (suppress)
            {
                this.model.SuppressEvents();
            }
            else
            {
                this.model.ResumeEvents();
            }
        }

        /// <inheritdoc />
        public OperatingMode SetProductMode(OperatingMode productMode)
        {
            return this.model.SetProductMode(productMode);
        }

        /// <inheritdoc />
        public OperatingMode GetProductMode()
        {
            return this.model.GetProductMode();
        }
    }
}
