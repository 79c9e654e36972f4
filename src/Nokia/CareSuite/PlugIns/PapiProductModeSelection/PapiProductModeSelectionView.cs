/*
 * A Windows Forms control for choosing a product mode, acting as the view in a
 * model-view-presenter trio. The constructor builds the model from the papi and product mode
 * manager, then hands it to a presenter that drives the control through the
 * IPapiProductModeSelectionView methods. Button clicks and combo box selection changes go to the
 * presenter. The view methods re-run themselves on the UI thread through Invoke when called from
 * another thread, and the dialog methods show modal worker dialogs and return their error and
 * result.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

using Nokia.CareSuite.PlugIns.PapiProductModeSelection.Controls;
using Nokia.CareSuite.ProductAdaptation;
using Nokia.CareSuite.ProductModeManagement;
using Nokia.CareSuite.UI.Controls;
using Nokia.RD.PlugIn.Attributes;

namespace Nokia.CareSuite.PlugIns.PapiProductModeSelection
{
    [FeatureAttribute("Product Mode", typeof(Properties.Resources), "Feature_DisplayName", "Feature_Icon")]
    [FeatureImplementationAttribute("Papi")]
    [PlugIn]
    public sealed class PapiProductModeSelectionView : UserControl, IPapiProductModeSelectionView
    {
        private PapiProductModeSelectionPresenter presenter;
        private IPapiProductModeManager productModeManager;
        private ProductModeListItem selectedProductModeListItem;
        private IPapi papi;
        private IContainer components;
        private ProductModeSelectionComboBox productModesComboBox;
        private CareSuiteButton refreshButton;
        private Label productModeLabel;

        [CLSCompliant(false)]
        public PapiProductModeSelectionView(IPapi papi, IPapiProductModeManager productModeManager)
        {
            InitializeComponent();
            // Records the combo box's starting selection so the first SelectedIndexChanged can be
            // compared against it. The designer sets no selection, so this is normally null.
            selectedProductModeListItem = (ProductModeListItem) productModesComboBox.SelectedItem;

            // The fields are assigned before the presenter is created and initialized, so any view
            // callback InitializeView makes, such as opening a dialog that uses productModeManager
            // or papi, sees them set.
            var model = new PapiProductModeSelectionModel(papi, productModeManager);
            this.productModeManager = productModeManager;
            this.papi = papi;
            this.presenter = new PapiProductModeSelectionPresenter(this, model);
            presenter.InitializeView();
        }

        /// <summary>
        /// These typed delegates let the getters and the retrieval dialog call themselves back
        /// through Invoke, whose object return value is then cast to the expected type.
        /// </summary>
        private delegate ProductModeListItem GetProductModeListItemCallback(PapiProductMode productMode);

        private delegate ProductModeListItem GetSelectedProductModeListItemCallback();

        private delegate bool SetSelectedProductModeListItemCallback(PapiProductMode productMode);

        private delegate WorkerDialogResult<PapiProductMode> ShowProductModeRetrievalWorkerDialogCallback();

        public void Activate()
        {
            presenter.Activate();
        }

        public void Deactivate()
        {
            presenter.Deactivate();
        }

        void IPapiProductModeSelectionView.SetIsEnabled(bool isEnabled)
        {
            if (InvokeRequired)
            {
                // Invoke is synchronous, so the caller continues only after both controls have
                // been updated on the UI thread.
                Invoke(new Action<bool>(((IPapiProductModeSelectionView) this).SetIsEnabled), new object[] { isEnabled });
            }
            else
            {
                refreshButton.Enabled = isEnabled;
                productModesComboBox.Enabled = isEnabled;
            }
        }

        void IPapiProductModeSelectionView.SetProductModeListItems(IEnumerable<ProductModeListItem> listItems)
        {
            if (InvokeRequired)
            {
                Invoke(new Action<IEnumerable<ProductModeListItem>>(((IPapiProductModeSelectionView) this).SetProductModeListItems), new object[] { listItems });
            }
            else
            {
                // Clearing first makes the call a full replacement, which also drops the entries
                // the designer put in the list. The enumerable is read once here, on the UI
                // thread, and copied into the array that AddRange needs.
                productModesComboBox.Items.Clear();
                List<ProductModeListItem> itemsList = new List<ProductModeListItem>(listItems);
                ProductModeListItem[] itemsArray = itemsList.ToArray();
                productModesComboBox.Items.AddRange(itemsArray);
            }
        }

        ProductModeListItem IPapiProductModeSelectionView.GetProductModeListItem(PapiProductMode productMode)
        {
            if (productModesComboBox.InvokeRequired)
            {
                return (ProductModeListItem) productModesComboBox.Invoke(new GetProductModeListItemCallback(((IPapiProductModeSelectionView) this).GetProductModeListItem), new object[] { productMode });
            }
            else
            {
                // A linear scan using PapiProductMode's == operator. It returns the first matching
                // item, or null when no entry matches.
                foreach (ProductModeListItem item in productModesComboBox.Items)
                {
                    if (item.ProductMode == productMode)
                    {
                        return item;
                    }
                }

                return null;
            }
        }

        ProductModeListItem IPapiProductModeSelectionView.GetSelectedProductModeListItem()
        {
            if (productModesComboBox.InvokeRequired)
            {
                return (ProductModeListItem) productModesComboBox.Invoke(new GetSelectedProductModeListItemCallback(((IPapiProductModeSelectionView) this).GetSelectedProductModeListItem));
            }
            else
            {
                // The as cast yields null when nothing is selected or the entry is not a
                // ProductModeListItem. This local shadows the field of the same name and leaves it
                // unchanged.
                ProductModeListItem selectedProductModeListItem = productModesComboBox.SelectedItem as ProductModeListItem;
                return selectedProductModeListItem;
            }
        }

        bool IPapiProductModeSelectionView.SetSelectedProductModeListItem(PapiProductMode productMode)
        {
            if (productModesComboBox.InvokeRequired)
            {
                return (bool) productModesComboBox.Invoke(new SetSelectedProductModeListItemCallback(((IPapiProductModeSelectionView) this).SetSelectedProductModeListItem), new object[] { productMode });
            }
            else
            {
                foreach (ProductModeListItem item in productModesComboBox.Items)
                {
                    if (item.ProductMode == productMode)
                    {
                        // Assigning SelectedItem raises SelectedIndexChanged when the index
                        // changes. HandleProductModesComboBoxSelectedIndexChanged then runs and
                        // reports the change to the presenter, just as it would for a pick made by
                        // the user.
                        productModesComboBox.SelectedItem = item;
                        return true;
                    }
                }

                // When no entry matches, the current selection is left as it was and false tells
                // the caller.
                return false;
            }
        }

        WorkerDialogResult<PapiProductMode> IPapiProductModeSelectionView.ShowProductModeRetrievalWorkerDialog()
        {
            if (InvokeRequired)
            {
                return (WorkerDialogResult<PapiProductMode>) Invoke(new ShowProductModeRetrievalWorkerDialogCallback(((IPapiProductModeSelectionView) this).ShowProductModeRetrievalWorkerDialog));
            }
            else
            {
                // ShowDialog blocks until the dialog closes. Error and Result are read inside the
                // using block, before the dialog is disposed.
                using (ProductModeRetrievalWorkerDialog dialog = new ProductModeRetrievalWorkerDialog())
                {
                    // The dialog takes the host form's icon only when this control sits on a form.
                    if (ParentForm != null)
                    {
                        dialog.Icon = ParentForm.Icon;
                    }

                    dialog.Initialize(productModeManager);
                    dialog.ShowDialog(this);
                    return new WorkerDialogResult<PapiProductMode>(dialog.Error, dialog.Result);
                }
            }
        }

        WorkerDialogResult<PapiProductMode> IPapiProductModeSelectionView.ShowProductModeChangeWorkerDialog(PapiProductMode targetProductMode)
        {
            // This method has no InvokeRequired branch, so the dialog is created and shown on
            // whichever thread calls it.
            using (ProductModeChangeWorkerDialog dialog = new ProductModeChangeWorkerDialog())
            {
                if (ParentForm != null)
                {
                    dialog.Icon = ParentForm.Icon;
                }

                // Unlike the retrieval dialog, this one also receives papi and the mode to switch
                // to.
                dialog.Initialize(productModeManager, papi, targetProductMode);
                dialog.ShowDialog(this);
                return new WorkerDialogResult<PapiProductMode>(dialog.Error, dialog.Result);
            }
        }
        
        private void HandleRefreshButtonClick(object sender, EventArgs e)
        {
            presenter.OnRefreshButtonClicked();
        }
        
        private void HandleProductModesComboBoxSelectedIndexChanged(object sender, EventArgs e)
        {
            ProductModeListItem selectedItem = (ProductModeListItem)productModesComboBox.SelectedItem;
            // Compares by reference. A SelectedIndexChanged that leaves the same item selected is
            // ignored, but a new ProductModeListItem for an equal mode still counts as a change.
            if (selectedProductModeListItem == selectedItem)
            {
                return;
            }

            selectedProductModeListItem = selectedItem;
            presenter.OnSelectedProductModeChanged();
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }

            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.productModeLabel = new Label();
            this.productModesComboBox = new ProductModeSelectionComboBox();
            this.refreshButton = new CareSuiteButton();
            this.SuspendLayout();
            // 
            // productModeLabel
            // 
            this.productModeLabel.AutoSize = true;
            this.productModeLabel.ForeColor = Color.White;
            this.productModeLabel.Location = new Point(15, 0);
            this.productModeLabel.Name = "productModeLabel";
            this.productModeLabel.Size = new Size(76, 13);
            this.productModeLabel.TabIndex = 2;
            this.productModeLabel.Text = "Product mode:";
            // 
            // productModesComboBox
            // 
            this.productModesComboBox.DropDownStyle = ComboBoxStyle.DropDownList;
            this.productModesComboBox.Font = new Font("Arial", 9F);
            this.productModesComboBox.FormattingEnabled = true;
            this.productModesComboBox.IntegralHeight = false;
            this.productModesComboBox.Items.AddRange(new object[] { "1", "2", "3" });
            this.productModesComboBox.Location = new Point(15, 16);
            this.productModesComboBox.Name = "productModesComboBox";
            this.productModesComboBox.Size = new Size(149, 23);
            this.productModesComboBox.TabIndex = 0;
            this.productModesComboBox.SelectedIndexChanged += new EventHandler(this.HandleProductModesComboBoxSelectedIndexChanged);
            // 
            // refreshButton
            // 
            this.refreshButton.BackColor = Color.Transparent;
            this.refreshButton.Image = Properties.Resources.RefreshButton;
            this.refreshButton.Location = new Point(163, 12);
            this.refreshButton.Name = "refreshButton";
            this.refreshButton.Size = new Size(30, 30);
            this.refreshButton.TabIndex = 1;
            this.refreshButton.UseVisualStyleBackColor = false;
            this.refreshButton.Click += new EventHandler(this.HandleRefreshButtonClick);
            // 
            // PapiProductModeSelectionView
            // 
            this.AutoScaleDimensions = new SizeF(6F, 13F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.BackColor = Color.FromArgb(89, 90, 90);
            this.Controls.Add(this.productModesComboBox);
            this.Controls.Add(this.productModeLabel);
            this.Controls.Add(this.refreshButton);
            this.Name = "PapiProductModeSelectionView";
            this.Size = new Size(208, 41);
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }

    /// <summary>
    /// Pairs a product mode with its display text. ToString returns the text, which is what the
    /// combo box shows for each entry.
    /// </summary>
    internal sealed class ProductModeListItem
    {
        private readonly PapiProductMode productMode;
        private readonly string text;

        public ProductModeListItem(PapiProductMode productMode, string text)
        {
            this.productMode = productMode;
            this.text = text;
        }

        public PapiProductMode ProductMode
        {
            get { return productMode; }
        }

        public string Text
        {
            get { return text; }
        }

        public override string ToString()
        {
            return text;
        }
    }

    /// <summary>
    /// The contract the presenter uses to read and change the control. It includes the two modal
    /// dialogs, and each dialog returns its outcome as a WorkerDialogResult.
    /// </summary>
    internal interface IPapiProductModeSelectionView : IActivatable
    {
        void SetIsEnabled(bool isEnabled);

        void SetProductModeListItems(IEnumerable<ProductModeListItem> listItems);

        ProductModeListItem GetProductModeListItem(PapiProductMode productMode);

        ProductModeListItem GetSelectedProductModeListItem();

        bool SetSelectedProductModeListItem(PapiProductMode productMode);

        WorkerDialogResult<PapiProductMode> ShowProductModeRetrievalWorkerDialog();

        WorkerDialogResult<PapiProductMode> ShowProductModeChangeWorkerDialog(PapiProductMode targetProductMode);
    }

    /// <summary>
    /// The model reports whether a product is connected and raises events when the product mode
    /// changes or the connection is invalidated.
    /// </summary>
    internal interface IPapiProductModeSelectionModel : IActivatable
    {
        bool IsProductConnected { get; }

        event EventHandler<PapiProductModeChangedEventArgs> ProductModeChanged;
        
        event EventHandler<ConnectionInvalidatedEventArgs> ConnectionInvalidated;
    }

    /// <summary>
    /// A worker dialog exposes a settable Error and Result pair, which is the same pair the view
    /// turns into a WorkerDialogResult after the dialog closes.
    /// </summary>
    internal interface IProductModeChangeWorkerDialogView
    {
        Exception Error { get; set; }

        PapiProductMode Result { get; set; }
        
        void RunWorkerAsync();

        void Close();
    }

    /// <summary>
    /// Besides setting and reading the mode, this model can suppress connection events while a
    /// change is in progress.
    /// </summary>
    internal interface IProductModeChangeWorkerDialogModel
    {
        PapiProductMode TargetProductMode { get; }
        void SuppressConnectionEvents(bool suppress);
        PapiProductMode SetProductMode(PapiProductMode productMode);
        PapiProductMode GetProductMode();
    }

    internal interface IProductModeRetrievalWorkerDialogView
    {
        Exception Error { get; set; }

        PapiProductMode Result { get; set; }
        
        void Close();

        void RunWorkerAsync();
    }

    internal interface IProductModeRetrievalWorkerDialogModel
    {
        PapiProductMode GetProductMode();
    }
}
