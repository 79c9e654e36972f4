using System.Collections.Generic;
using System;

namespace Nokia.CareSuite.PlugIns.MurzimProductMode
{
    /// <summary>
    /// The Murzim Product mode view interface.
    /// </summary>
    /// <remarks>
    /// Used between the Presenter and View.
    /// </remarks>
    internal interface IMurzimProductModeView
    {
        /// <summary>
        /// Sets Refresh button state to enable
        /// </summary>
        void SetRefreshButtonEnabledState(bool state);

        /// <summary>
        /// Sets the enabled state of this view.
        /// </summary>
        /// <param name="isEnabled">Enabled state.</param>
        void SetIsEnabled(bool isEnabled);

        /// <summary>
        /// Sets the product mode list items.
        /// </summary>
        /// <param name="listItems">Product mode list items.</param>
        void SetProductModeListItems(IEnumerable<ProductModeListItem> listItems);

        /// <summary>
        /// Gets the product ode list item for the given mode.
        /// </summary>
        /// <param name="productMode">The prdocut mode.</param>
        /// <returns>A <see cref="ProductModeListItem"/>.</returns>
        ProductModeListItem GetProductModeListItem(OperatingMode productMode);

        /// <summary>
        /// Gets the selected product mode list item.
        /// </summary>
        /// <returns>A <see cref="ProductModeListItem"/>.</returns>
        ProductModeListItem GetSelectedProductModeListItem();

        /// <summary>
        /// Sets the selected product mode list item using the given product mode.
        /// </summary>
        /// <param name="productMode">The product mode.</param>
        /// <returns><value>True</value> if an item with the given product mode could be found and set.</returns>
        bool SetSelectedProductModeListItem(OperatingMode productMode);

        /// <summary>
        /// Shows the product mode change worker dialog.
        /// </summary>
        /// <param name="targetProductMode">The target product mode.</param>
        /// <returns>A <see cref="WorkerDialogResult{T}"/>.</returns>
        WorkerDialogResult<OperatingMode> ShowProductModeChangeWorkerDialog(OperatingMode targetProductMode);

        /// <summary>
        /// Shows the error.
        /// </summary>
        /// <param name="message">The message.</param>
        /// <param name="exception">The exception.</param>
        void ShowError(string message, Exception exception);
    }
}
