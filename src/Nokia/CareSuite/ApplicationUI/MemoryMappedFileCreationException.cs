using System;

namespace Nokia.CareSuite.ApplicationUI
{
    /// <summary>
    /// Exception that is thrown when an application specific error occurs while creating memory mapped file.
    /// </summary>
    [Serializable]
    public sealed class MemoryMappedFileCreationException : Exception
    {
        #region Constructors (3)

        /// <summary>
        /// Initializes a new instance of the <see cref="MemoryMappedFileCreationException"/> class.
        /// </summary>
        public MemoryMappedFileCreationException()
            : base()
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="MemoryMappedFileCreationException"/> class.
        /// </summary>
        /// <param name="message">The message.</param>
        public MemoryMappedFileCreationException(String message)
            : base(message)
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="MemoryMappedFileCreationException"/> class.
        /// </summary>
        /// <param name="message">The message.</param>
        /// <param name="inner">The inner.</param>
        public MemoryMappedFileCreationException(string message, Exception inner)
                : base(message, inner)
        {
        }
        #endregion
    }
}
