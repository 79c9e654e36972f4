using Nokia.NtaBlockLibrary;

namespace Nokia.Chi.Product.Nta2.Nokia.Nta2.IsiAdaptation
{
    /// <summary>
    /// Turns one request block into the bytes of its ISI sub-block.
    /// </summary>
    public interface INta2SubblockConverter
    {
        /// <summary>
        /// Converts the block into ISI sub-block bytes (id, length, data).
        /// </summary>
        byte[] ToIsiMessage(SubBlock subblock);
    }

    /// <summary>
    /// Turns the bytes of one ISI response sub-block into its response block.
    /// </summary>
    public interface INta2ResponseSubblockConverter
    {
        /// <summary>
        /// Converts ISI sub-block bytes (id, length, data) into a response block.
        /// </summary>
        ResponseSubBlock ToResponseSublock(byte[] bytes);
    }
}
