namespace Nokia.CareSuite.PlugIns.PapiProductModeSelection.Controls
{
    /// <summary>
    /// The mode drop-down of the Papi view: the Wezen view's combo box, which ignores mouse wheel scroll
    /// events.
    /// </summary>
    internal sealed class ProductModeSelectionComboBox : Nokia.CareSuite.PlugIns.WezenProductMode.Controls.ProductModeSelectionComboBox
    {
    }
}
