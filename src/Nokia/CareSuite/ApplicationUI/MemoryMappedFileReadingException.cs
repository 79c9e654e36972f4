using System;

namespace Nokia.CareSuite.ApplicationUI
{
    /// <summary>
    /// Exception that is thrown when an application specific error occurs while reading from memory mapped file.
    /// </summary>
    [Serializable]
    public sealed class MemoryMappedFileReadingException : Exception
    {
        #region Constructors (3)

        /// <summary>
        /// Initializes a new instance of the <see cref="MemoryMappedFileReadingException"/> class.
        /// </summary>
        public MemoryMappedFileReadingException()
            : base()
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="MemoryMappedFileReadingException"/> class.
        /// </summary>
        /// <param name="message">The message.</param>
        public MemoryMappedFileReadingException(String message)
            : base(message)
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="MemoryMappedFileReadingException"/> class.
        /// </summary>
        /// <param name="message">The message.</param>
        /// <param name="inner">The inner.</param>
        public MemoryMappedFileReadingException(string message, Exception inner)
                : base(message, inner)
        {
        }
        #endregion
    }
}
