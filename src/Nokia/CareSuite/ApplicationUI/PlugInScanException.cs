using System;

namespace Nokia.CareSuite.ApplicationUI
{
    /// <summary>
    /// Represents plugin scan error
    /// </summary>
    [Serializable]
    public sealed class PlugInScanException : Exception
    {
        #region Constructors (3)

        /// <summary>
        /// Initializes a new instance of the <see cref="PlugInScanException"/> class.
        /// </summary>
        public PlugInScanException()
            : base()
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="PlugInScanException"/> class.
        /// </summary>
        /// <param name="message">The message.</param>
        public PlugInScanException(String message)
            : base(message)
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="PlugInScanException"/> class.
        /// </summary>
        /// <param name="message">The message.</param>
        /// <param name="innerException">The inner exception.</param>
        public PlugInScanException(String message, Exception innerException)
            : base(message, innerException)
        {
        }
        #endregion
    }
}
