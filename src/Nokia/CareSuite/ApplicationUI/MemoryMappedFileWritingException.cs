using System;

namespace Nokia.CareSuite.ApplicationUI
{
    /// <summary>
    /// Exception that is thrown when an application specific error occurs while writing to memory mapped file.
    /// </summary>
    [Serializable]
    public sealed class MemoryMappedFileWritingException : Exception
    {
        #region Constructors (3)

        /// <summary>
        /// Initializes a new instance of the <see cref="MemoryMappedFileWritingException"/> class.
        /// </summary>
        public MemoryMappedFileWritingException()
            : base()
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="MemoryMappedFileWritingException"/> class.
        /// </summary>
        /// <param name="message">The message.</param>
        public MemoryMappedFileWritingException(String message)
            : base(message)
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="MemoryMappedFileWritingException"/> class.
        /// </summary>
        /// <param name="message">The message.</param>
        /// <param name="inner">The inner.</param>
        public MemoryMappedFileWritingException(string message, Exception inner)
                : base(message, inner)
        {
        }
        #endregion
    }
}
