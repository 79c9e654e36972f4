using System;

namespace Nokia.CareSuite.ApplicationUI
{
    /// <summary>
    /// Exception that is thrown when an application instance cannot be reserved.
    /// </summary>
    [Serializable]
    public sealed class ReserveApplicationInstanceException : Exception
    {
        #region Constructors (3)

        /// <summary>
        /// Initializes a new instance of the <see cref="ReserveApplicationInstanceException"/> class.
        /// </summary>
        public ReserveApplicationInstanceException()
            : base()
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="ReserveApplicationInstanceException"/> class.
        /// </summary>
        /// <param name="message">The message.</param>
        public ReserveApplicationInstanceException(String message)
            : base(message)
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="ReserveApplicationInstanceException"/> class.
        /// </summary>
        /// <param name="message">The message.</param>
        /// <param name="inner">The inner.</param>
        public ReserveApplicationInstanceException(string message, Exception inner)
                : base(message, inner)
        {
        }

        #endregion
    }
}
