using System;
namespace Nokia.CareSuite.PlugIns.WezenProductMode
{
    /// <summary>
    /// Represents a model that handles high level tasks related to this feature.
    /// </summary>
    public interface IWezenProductModeModel
    {
        /// <summary>
        /// Occurs when the product mode has been changed.
        /// </summary>
        event EventHandler<ProductModeChangedEventArgs> ProductModeChanged;

        /// <summary>
        /// Gets the product mode.
        /// </summary>
        string ProductMode { get; }
    }
}
