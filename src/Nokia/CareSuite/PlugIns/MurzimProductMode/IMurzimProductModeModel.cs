using System;

namespace Nokia.CareSuite.PlugIns.MurzimProductMode
{
    /// <summary>
    /// The MurzimProductMode model interface.
    /// </summary>
    /// <remarks>
    /// Used between the Presenter and Model.
    /// </remarks>
    public interface IMurzimProductModeModel
    {
        /// <summary>
        /// Fires when product mode is changed.
        /// </summary>
        event EventHandler<ProductModeChangedEventArgs> ProductModeChanged;

        /// <summary>
        /// Gets value indicating whether product is connected or not.
        /// </summary>
        bool IsProductConnected { get; }

        /// <summary>
        /// Sets product mode to the given <paramref name="operatingMode"/>.
        /// </summary>
        /// <param name="operatingMode">Operating mode.</param>
        /// <returns>The actual operating mode that could be set.</returns>
        OperatingMode SetProductMode(OperatingMode operatingMode);

        /// <summary>
        /// Gets the product mode.
        /// </summary>
        /// <returns>One of the values from <see cref="OperatingMode"/> enumeration.</returns>
        OperatingMode GetProductMode();

        /// <summary>
        /// Suppresses events.
        /// </summary>
        void SuppressEvents();

        /// <summary>
        /// Resumes events.
        /// </summary>
        void ResumeEvents();

        /// <summary>
        /// Refresh the product mode.
        /// </summary>
        void Refresh();
    }
}
