/*
 * Acts as the view of a model-view-presenter trio for choosing a device operating mode. The
 * constructor builds the model from the four device interfaces, passes the view and model to the
 * presenter, and lets the presenter fill the view. The refresh button and combo box selection are
 * forwarded to the presenter. The presenter calls back through the explicit view members, and most
 * of them hop to the UI thread with Invoke when called from another thread. A mode change runs in
 * a modal worker dialog that shares the same model, and its error and result come back as a
 * WorkerDialogResult.
 */
using System.Windows.Forms;
using Nokia.CareSuite.PlugIns.MurzimProductMode.Properties;
using Nokia.CareSuite.ProductAdaptation;
using Nokia.CareSuite.UI.Controls;
using Nokia.RD.PlugIn.Attributes;

namespace Nokia.CareSuite.PlugIns.MurzimProductMode
{
    /// <summary>
    /// Implements the Murzim Product Mode user control.
    /// </summary>
    [PlugIn]
    [Feature("Product Mode", typeof(Resources), "Feature_DisplayName", "Feature_Icon")]
    [FeatureImplementation("Murzim")]
    public sealed partial class MurzimProductModeView : UserControl, IMurzimProductModeView, IActivatable
    {
        #region Data members
        private MurzimProductModePresenter presenter;
        private MurzimProductModeModel model;
        /// <summary>
        /// Last list item reported to the presenter, compared against the combo box selection so
        /// that an unchanged selection is not reported again.
        /// </summary>
        private ProductModeListItem selectedProductModeListItem;
        #endregion

        #region Delegates
        /// <summary>
        /// These delegate types give Control.Invoke a signature with a return value, so the
        /// marshalled call can hand its result back to the calling thread.
        /// </summary>
        private delegate ProductModeListItem GetProductModeListItemCallback(OperatingMode productMode);

        private delegate ProductModeListItem GetSelectedProductModeListItemCallback();

        private delegate bool SetSelectedProductModeListItemCallback(OperatingMode productMode);
        #endregion

        #region Constructors
        /// <summary>
        /// Initializes a new instance of the <see cref="MurzimProductModeView"/> class.
        /// </summary>
        /// <param name="murzimNcsd">Murzim NCSD interface.</param>
        /// <param name="murzimLabel">Murzim Label interface for reading phone info.</param>
        /// <param name="murzimUefi">Murzim UEFI interface.</param>
        /// <param name="chiTest">CHi Test interface.</param>
        [System.CLSCompliant(false)]
        public MurzimProductModeView(IMurzimNcsd murzimNcsd, IMurzimLabel murzimLabel, IMurzimUefi murzimUefi, IChiTest chiTest)
        {
            InitializeComponent();

            // Seeds the tracked selection with whatever the combo box holds right after
            // construction, so a later change event for that same item is ignored.
            this.selectedProductModeListItem = (ProductModeListItem)this.productModesComboBox.SelectedItem;

            // The model must exist before the presenter, and InitializeView runs last because the
            // presenter may call back into view members that touch the controls created above.
            this.model = new MurzimProductModeModel(murzimNcsd, murzimLabel, murzimUefi, chiTest);
            this.presenter = new MurzimProductModePresenter(this, model);
            this.presenter.InitializeView();
        }
        #endregion

        #region IActivable implementation
        /// <summary>
        /// Activation is not handled here and passes straight to the presenter.
        /// </summary>
        void IActivatable.Activate()
        {
            ((IActivatable)presenter).Activate();
        }

        void IActivatable.Deactivate()
        {
            ((IActivatable)presenter).Deactivate();
        }
        #endregion

        #region IMurzimProductModeView implementation
        void IMurzimProductModeView.SetIsEnabled(bool isEnabled)
        {
            if (this.InvokeRequired)
            {
                // Invoke blocks until the UI thread has run the call, and the re-entered call then
                // finds InvokeRequired false and updates the controls.
                this.Invoke(new System.Action<bool>(((IMurzimProductModeView)this).SetIsEnabled), isEnabled);
                return;
            }
            this.refreshButton.Enabled = isEnabled;
            this.productModesComboBox.Enabled = isEnabled;
        }

        void IMurzimProductModeView.SetProductModeListItems(System.Collections.Generic.IEnumerable<ProductModeListItem> listItems)
        {
            if (this.InvokeRequired)
            {
                this.Invoke(
                    new System.Action<System.Collections.Generic.IEnumerable<ProductModeListItem>>
                        (((IMurzimProductModeView)this).SetProductModeListItems), listItems);
                return;
            }
            // The enumerable is copied to an array once because Items.AddRange takes an array, so
            // a lazily built sequence is enumerated a single time.
            this.productModesComboBox.Items.Clear();
            System.Collections.Generic.List<ProductModeListItem> itemsList = new System.Collections.Generic.List
                <ProductModeListItem>(listItems);
            ProductModeListItem[] items = itemsList.ToArray();
            this.productModesComboBox.Items.AddRange(items);
        }

        ProductModeListItem IMurzimProductModeView.GetProductModeListItem(OperatingMode productMode)
        {
            if (productModesComboBox.InvokeRequired)
            {
                return (ProductModeListItem)productModesComboBox.Invoke(
                    new GetProductModeListItemCallback(((IMurzimProductModeView)this).GetProductModeListItem),
                    productMode);
            }

            // Linear search that returns the first item whose mode matches, or null if none does,
            // for example when the list is still empty.
            foreach (ProductModeListItem item in productModesComboBox.Items)
            {
                if (item.ProductMode == productMode)
                {
                    return item;
                }
            }

            return null;
        }

        ProductModeListItem IMurzimProductModeView.GetSelectedProductModeListItem()
        {
            if (productModesComboBox.InvokeRequired)
            {
                return (ProductModeListItem)productModesComboBox.Invoke(
                    new GetSelectedProductModeListItemCallback(((IMurzimProductModeView)this).GetSelectedProductModeListItem));
            }

            // Yields null when nothing is selected.
            return this.productModesComboBox.SelectedItem as ProductModeListItem;
        }

        bool IMurzimProductModeView.SetSelectedProductModeListItem(OperatingMode productMode)
        {
            if (productModesComboBox.InvokeRequired)
            {
                return (bool)productModesComboBox.Invoke(
                    new SetSelectedProductModeListItemCallback(
                        ((IMurzimProductModeView)this).SetSelectedProductModeListItem),
                    productMode);
            }

            foreach (ProductModeListItem item in productModesComboBox.Items)
            {
                if (item.ProductMode == productMode)
                {
                    // Setting SelectedItem to a different item raises SelectedIndexChanged, so a
                    // selection made by the presenter also goes through
                    // HandleProductModesComboBoxSelectedIndexChanged and reaches
                    // OnSelectedProductModeChanged.
                    productModesComboBox.SelectedItem = item;
                    return true;
                }
            }

            return false;
        }

        WorkerDialogResult<OperatingMode> IMurzimProductModeView.ShowProductModeChangeWorkerDialog(OperatingMode targetProductMode)
        {
            // ShowDialog blocks until the worker dialog closes, so Error and Result are final when
            // they are read below, and the dialog is disposed after they are packed.
            using (ProductModeChangeWorkerDialog dialog = new ProductModeChangeWorkerDialog())
            {
                // ParentForm is null when the control is not hosted in a form, and the dialog then
                // keeps its default icon.
                if (this.ParentForm != null)
                {
                    dialog.Icon = ParentForm.Icon;
                }

                dialog.Initialize(model, targetProductMode);
                dialog.ShowDialog(this);
                return new WorkerDialogResult<OperatingMode>(dialog.Error, dialog.Result);
            }
        }

        /// <summary>
        /// Sets Refresh button state to enable
        /// </summary>
        /// <param name="state">Button state, can be enabled(true) or disabled(false)</param>
        public void SetRefreshButtonEnabledState(bool state)
        {
            if (this.InvokeRequired)
            {
                // The anonymous method captures state, so the UI thread sets the same value the
                // caller passed.
                this.Invoke((MethodInvoker)delegate { SetRefreshButtonEnabledState(state); });
                return;
            }

            this.refreshButton.Enabled = state;
        }
        #endregion

        #region UI event handlers
        private void HandleRefreshButtonClick(object sender, System.EventArgs e)
        {
            this.presenter.OnRefreshButtonClicked();
        }

        private void HandleProductModesComboBoxSelectedIndexChanged(object sender, System.EventArgs e)
        {
            ProductModeListItem listItem = (ProductModeListItem)productModesComboBox.SelectedItem;

            // Compares references, so repeated events for the item already reported do not reach
            // the presenter.
            if (this.selectedProductModeListItem == listItem)
            {
                return;
            }

            this.selectedProductModeListItem = listItem;
            this.presenter.OnSelectedProductModeChanged();
        }
        #endregion

        #region Feature specific error message interface implementation

        /// <summary>
        /// Shows the error.
        /// </summary>
        /// <param name="message">The message.</param>
        /// <param name="exception">The exception.</param>
        void IMurzimProductModeView.ShowError(string message, System.Exception exception)
        {
            if (this.InvokeRequired)
            {
                this.Invoke(new MethodInvoker(() => ((IMurzimProductModeView)this).ShowError(message, exception)));
                return;
            }

            // A non-null exception is shown in an exception dialog. A message without an exception
            // is shown as an OK-only warning that carries the feature display name.
            if (exception != null)
            {
                using (Controls.ExceptionDialog errorDialog = new Controls.ExceptionDialog(message, exception))
                {
                    errorDialog.Icon = this.GetIconFormMainForm();
                    errorDialog.ShowDialog(this);
                }
            }
            else
            {
                using (Nokia.CareSuite.UI.Controls.WarningDialog.WarningDialog warningDialog =
                    new Nokia.CareSuite.UI.Controls.WarningDialog.WarningDialog(
                        message,
                        Resources.Feature_DisplayName,
                        MessageBoxButtons.OK))
                {
                    warningDialog.Icon = this.GetIconFormMainForm();
                    warningDialog.ShowDialog(this);
                }
            }
        }

        /// <summary>
        /// Walks up the ParentForm chain to the outermost form. For a control inside a child form
        /// whose parent is the main window, the main window's icon is returned, and null is
        /// returned when the control has no form.
        /// </summary>
        private System.Drawing.Icon GetIconFormMainForm()
        {
            Form parent = this.ParentForm;
            while (parent != null && parent.ParentForm != null)
            {
                parent = parent.ParentForm;
            }

            if (parent == null)
            {
                return null;
            }

            return parent.Icon;
        }
        #endregion
    }
}
