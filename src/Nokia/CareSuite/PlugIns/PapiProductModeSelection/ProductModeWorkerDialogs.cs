using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Nokia.CareSuite.ProductAdaptation;
using Nokia.CareSuite.ProductModeManagement;

namespace Nokia.CareSuite.PlugIns.PapiProductModeSelection
{
    /// <summary>
    /// A modal progress dialog that runs one product mode job on a background worker once it is
    /// shown, and closes when the job is done; Error or Result then tell the outcome.
    /// </summary>
    internal abstract class ProductModeWorkerDialog : Form
    {
        private readonly BackgroundWorker worker;
        private Label messageLabel;
        private ProgressBar progressBar;

        protected ProductModeWorkerDialog(string message)
        {
            this.InitializeComponent();
            this.messageLabel.Text = message;
            this.worker = new BackgroundWorker();
            this.worker.DoWork += (sender, e) => this.Job(e);
            this.worker.RunWorkerCompleted += (sender, e) => this.HandleRunWorkerCompleted(e);
        }

        /// <summary>
        /// Gets or sets the error of the job; null when it succeeded.
        /// </summary>
        public Exception Error { get; set; }

        /// <summary>
        /// Gets or sets the product mode the job ended with.
        /// </summary>
        public PapiProductMode Result { get; set; }

        /// <summary>
        /// Gets or sets the job, run on the background worker.
        /// </summary>
        protected Action<DoWorkEventArgs> Job { get; set; }

        /// <summary>
        /// Starts the job on the background worker.
        /// </summary>
        public void RunWorkerAsync()
        {
            this.worker.RunWorkerAsync();
        }

        protected override void OnShown(EventArgs e)
        {
            base.OnShown(e);
            this.RunWorkerAsync();
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                this.worker.Dispose();
            }

            base.Dispose(disposing);
        }

        private void HandleRunWorkerCompleted(RunWorkerCompletedEventArgs e)
        {
            if (e.Error != null)
            {
                this.Error = e.Error;
            }
            else
            {
                this.Result = (PapiProductMode)e.Result;
            }

            this.Close();
        }

        private void InitializeComponent()
        {
            this.messageLabel = new Label();
            this.progressBar = new ProgressBar();
            this.SuspendLayout();
            // 
            // messageLabel
            // 
            this.messageLabel.AutoSize = true;
            this.messageLabel.Location = new Point(12, 12);
            this.messageLabel.Name = "messageLabel";
            // 
            // progressBar
            // 
            this.progressBar.Location = new Point(12, 36);
            this.progressBar.Name = "progressBar";
            this.progressBar.Size = new Size(260, 18);
            this.progressBar.Style = ProgressBarStyle.Marquee;
            // 
            // ProductModeWorkerDialog
            // 
            this.ClientSize = new Size(284, 66);
            this.ControlBox = false;
            this.Controls.Add(this.messageLabel);
            this.Controls.Add(this.progressBar);
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.ShowInTaskbar = false;
            this.StartPosition = FormStartPosition.CenterParent;
            this.Text = "Product Mode";
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }

    /// <summary>
    /// Reads the product's mode.
    /// </summary>
    internal sealed class ProductModeRetrievalWorkerDialog : ProductModeWorkerDialog, IProductModeRetrievalWorkerDialogView
    {
        public ProductModeRetrievalWorkerDialog()
            : base("Reading the product mode...")
        {
        }

        /// <summary>
        /// Prepares the dialog; the job starts when the dialog is shown.
        /// </summary>
        public void Initialize(IPapiProductModeManager productModeManager)
        {
            this.Job = new ProductModeRetrievalWorkerDialogPresenter(new ProductModeRetrievalWorkerDialogModel(productModeManager)).OnDoWork;
        }
    }

    /// <summary>
    /// Changes the product's mode.
    /// </summary>
    internal sealed class ProductModeChangeWorkerDialog : ProductModeWorkerDialog, IProductModeChangeWorkerDialogView
    {
        public ProductModeChangeWorkerDialog()
            : base("Changing the product mode...")
        {
        }

        /// <summary>
        /// Prepares the dialog; the job starts when the dialog is shown.
        /// </summary>
        public void Initialize(IPapiProductModeManager productModeManager, IPapi papi, PapiProductMode targetProductMode)
        {
            this.Job = new ProductModeChangeWorkerDialogPresenter(new ProductModeChangeWorkerDialogModel(productModeManager, papi, targetProductMode)).OnDoWork;
        }
    }
}
