using System;

namespace Nokia.CareSuite.PlugIns.MurzimProductMode
{
    /// <summary>
    /// The ProductModeChangeWorkerDialog view interface.
    /// </summary>
    /// <remarks>
    /// Used between the Presenter and View.
    /// </remarks>
    internal interface IProductModeChangeWorkerDialogView
    {
        #region Properties
        /// <summary>
        /// Gets or sets an <see cref="Exception"/> that occurred during running the
        /// background operation.
        /// </summary>
        Exception Error { get; set; }

        /// <summary>
        /// Gets or sets the result of the background operation.
        /// </summary>
        OperatingMode Result { get; set; }
        #endregion

        #region Methods
        /// <summary>
        /// Runs the worker asynchronously.
        /// </summary>
        void RunWorkerAsync();

        /// <summary>
        /// Closes the dialog.
        /// </summary>
        void Close();
        #endregion
    }
}
