using System;

namespace Nokia.CareSuite.PlugIns
{
    /// <summary>
    /// Represents the result of an worker dialog.
    /// </summary>
    internal class WorkerDialogResult
    {
        #region Data members
        /// <summary>
        /// May be null. It is readonly, so a result never changes after construction.
        /// </summary>
        private readonly Exception error;
        #endregion

        #region Constructors
        /// <summary>
        /// Initializes a new instance of the <see cref="WorkerDialogResult"/> class.
        /// </summary>
        /// <param name="error">The error.</param>
        public WorkerDialogResult(Exception error)
        {
            this.error = error;
        }
        #endregion

        #region Properties
        /// <summary>
        /// Gets the error.
        /// </summary>
        public Exception Error
        {
            get { return this.error; }
        }
        #endregion
    }

    /// <summary>
    /// Represents the result of an worker dialog.
    /// </summary>
    internal class WorkerDialogResult<T> : WorkerDialogResult
    {
        #region Data members
        /// <summary>
        /// The view fills this from the dialog's Result even when Error is set, so check Error
        /// before trusting it.
        /// </summary>
        private readonly T value;
        #endregion

        #region Constructors
        /// <summary>
        /// Initializes a new instance of the <see cref="WorkerDialogResult"/> class.
        /// </summary>
        /// <param name="error">The error.</param>
        /// <param name="value">The value.</param>
        public WorkerDialogResult(Exception error, T value)
            : base(error)
        {
            this.value = value;
        }
        #endregion

        #region Properties
        /// <summary>
        /// Gets the value.
        /// </summary>
        public T Value
        {
            get { return this.value; }
        }
        #endregion
    }
}
