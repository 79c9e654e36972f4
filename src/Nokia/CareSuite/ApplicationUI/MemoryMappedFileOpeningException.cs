using System;

namespace Nokia.CareSuite.ApplicationUI
{
    /// <summary>
    /// Exception that is thrown when an application specific error occurs while opening memory mapped file.
    /// </summary>
    [Serializable]
    public sealed class MemoryMappedFileOpeningException : Exception
    {
        #region Constructors (3)

        /// <summary>
        /// Initializes a new instance of the <see cref="MemoryMappedFileOpeningException"/> class.
        /// </summary>
        public MemoryMappedFileOpeningException()
            : base()
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="MemoryMappedFileOpeningException"/> class.
        /// </summary>
        /// <param name="message">The message.</param>
        public MemoryMappedFileOpeningException(String message)
            : base(message)
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="MemoryMappedFileOpeningException"/> class.
        /// </summary>
        /// <param name="message">The message.</param>
        /// <param name="inner">The inner.</param>
        public MemoryMappedFileOpeningException(string message, Exception inner)
            : base(message, inner)
        {
        }
        #endregion
    }
}
