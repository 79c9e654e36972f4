using System;

namespace Nokia.CareSuite.ApplicationUI
{
    /// <summary>
    /// Exception that is thrown when switching to another application instance fails.
    /// </summary>
    [Serializable]
    public sealed class SwitchToCurrentApplicationInstanceException : Exception
    {
        #region Constructors (3)

        /// <summary>
        /// Initializes a new instance of the <see cref="SwitchToCurrentApplicationInstanceException"/> class.
        /// </summary>
        public SwitchToCurrentApplicationInstanceException()
            : base()
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="SwitchToCurrentApplicationInstanceException"/> class.
        /// </summary>
        /// <param name="message">The message.</param>
        public SwitchToCurrentApplicationInstanceException(String message)
            : base(message)
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="SwitchToCurrentApplicationInstanceException"/> class.
        /// </summary>
        /// <param name="message">The message.</param>
        /// <param name="inner">The inner.</param>
        public SwitchToCurrentApplicationInstanceException(string message, Exception inner)
            : base(message, inner)
        {
        }
        #endregion
    }
}
