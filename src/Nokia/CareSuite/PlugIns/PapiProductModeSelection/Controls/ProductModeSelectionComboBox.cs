namespace Nokia.CareSuite.PlugIns.PapiProductModeSelection.Controls
{
    /// <summary>
    /// The mode drop-down of the Papi view: 037's combo box, which ignores mouse wheel scroll
    /// events.
    /// </summary>
    internal sealed class ProductModeSelectionComboBox : Nokia.CareSuite.PlugIns.WezenProductMode.Controls.ProductModeSelectionComboBox
    {
    }
}
