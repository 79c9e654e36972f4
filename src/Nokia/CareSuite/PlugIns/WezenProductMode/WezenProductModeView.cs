/*
 * A plug-in control that builds its model and presenter in the constructor and forwards activation
 * to the presenter, which forwards it to the model. The model pushes mode strings through the
 * presenter into UpdateProductMode, and a refresh click pulls a fresh value the same way. Calls
 * from other threads are re-run on the control's thread with Invoke.
 */
using Nokia.CareSuite.ProductAdaptation;
using System;
using System.Diagnostics.CodeAnalysis;
using System.Windows.Forms;

namespace Nokia.CareSuite.PlugIns.WezenProductMode
{
    /// <summary>
    /// Represents a Wezen product mode control that allows to read a product mode from the product
    /// connected.
    /// </summary>
    [Nokia.RD.PlugIn.Attributes.PlugIn]
    [FeatureImplementation("Wezen")]
    [Feature("Product Mode", typeof(Properties.Resources), "Feature_DisplayName", "Feature_Icon")]
    public sealed partial class WezenProductModeView : UserControl, IWezenProductModeView, IActivatable
    {
        private WezenProductModePresenter presenter;

        [CLSCompliant(false)]
        public WezenProductModeView(IWezen wezen)
        {
            // The controls must exist before the presenter is wired, because every update writes
            // to the combo box.
            InitializeComponent();
            WezenProductModeModel model = new WezenProductModeModel(wezen);            
            this.presenter = new WezenProductModePresenter(this, model);
        }

        void IActivatable.Activate()
        {
            ((IActivatable)this.presenter).Activate();
        }

        void IActivatable.Deactivate()
        {            
            ((IActivatable)this.presenter).Deactivate();
        }

        /// <summary>
        /// Updates the product mode.
        /// </summary>
        /// <param name="productMode">The product mode to set.</param>
        public void UpdateProductMode(string productMode)
        {
            // Invoke blocks until the UI thread runs the same call again, where InvokeRequired is
            // false.
            if (this.InvokeRequired)
            {
                MethodInvoker handler = () => this.UpdateProductMode(productMode);
                this.Invoke(handler);
            }
            else
            {
                // The combo box holds only the current mode: it is cleared, given that one item
                // and set to index 0 by the exact match.
                this.productModesComboBox.Items.Clear();
                this.productModesComboBox.Items.Add(productMode);
                this.productModesComboBox.SelectedIndex = this.productModesComboBox.FindStringExact(productMode);
            }
        }

        public void SetRefreshButtonEnabledState(bool state)
        {
            if (this.InvokeRequired)
            {
                MethodInvoker handler = () => this.SetRefreshButtonEnabledState(state);
                this.Invoke(handler);
            }
            else
            {
                this.refreshButton.Enabled = state;
            }
        }

        private void HandleRefreshButtonClick(object sender, EventArgs e)
        {
            // The presenter reads model.ProductMode here on the UI thread, so a slow product read
            // holds up the interface.
            this.presenter.HandleRefresh();
        }
    }
}
