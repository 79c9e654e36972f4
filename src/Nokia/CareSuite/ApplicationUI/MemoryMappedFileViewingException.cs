using System;

namespace Nokia.CareSuite.ApplicationUI
{
    /// <summary>
    /// Exception that is thrown when an application specific error occurs while viewing memory mapped file.
    /// </summary>
    [Serializable]
    public sealed class MemoryMappedFileViewingException : Exception
    {
        #region Constructors (3)

        /// <summary>
        /// Initializes a new instance of the <see cref="MemoryMappedFileViewingException"/> class.
        /// </summary>
        public MemoryMappedFileViewingException()
            : base()
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="MemoryMappedFileViewingException"/> class.
        /// </summary>
        /// <param name="message">The message.</param>
        public MemoryMappedFileViewingException(String message)
            : base(message)
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="MemoryMappedFileViewingException"/> class.
        /// </summary>
        /// <param name="message">The message.</param>
        /// <param name="inner">The inner.</param>
        public MemoryMappedFileViewingException(string message, Exception inner)
                : base(message, inner)
        {
        }
        #endregion
    }
}
