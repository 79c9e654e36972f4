namespace Nokia.NtaBlockLibrary.InstrumentSubBlocks
{
    /// <summary>
    /// Kinds of instrumentation part that a block item can carry.
    /// </summary>
    public enum InstrumentExtensionType
    {
        /// <summary>
        /// The item is a comment of the sequence; it is handled on the host and not sent.
        /// </summary>
        HandleComment
    }

    /// <summary>
    /// An instrumentation part of a block item.
    /// </summary>
    public class InstrumentExtension
    {
        /// <summary>
        /// Gets or sets the kind of the part.
        /// </summary>
        public InstrumentExtensionType InstrumentExtentionType { get; set; }
    }
}
