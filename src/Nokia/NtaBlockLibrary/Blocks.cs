using System.Collections.Generic;
using Nokia.NtaBlockLibrary.InstrumentSubBlocks;

namespace Nokia.NtaBlockLibrary
{
    /// <summary>
    /// A sequence of blocks that the NTA test server on the device runs in one go.
    /// </summary>
    public class BlockSequence
    {
        private readonly List<BlockItem> items = new List<BlockItem>();

        /// <summary>
        /// Gets or sets the sequence id; the device echoes it in its response.
        /// </summary>
        public short Id { get; set; }

        /// <summary>
        /// Gets the items of the sequence, in the order they run.
        /// </summary>
        public List<BlockItem> Items
        {
            get { return this.items; }
        }
    }

    /// <summary>
    /// One item of a block sequence or of a block response: a sub-block and the
    /// instrumentation parts that go with it.
    /// </summary>
    public class BlockItem
    {
        private readonly List<InstrumentExtension> instrumentationParts = new List<InstrumentExtension>();

        /// <summary>
        /// Gets or sets the sub-block: a request in a sequence, a response in a block response.
        /// </summary>
        public SubBlock SubBlock { get; set; }

        /// <summary>
        /// Gets the instrumentation parts of the item; an item with a
        /// <see cref="InstrumentExtensionType.HandleComment"/> part is a comment and is not sent.
        /// </summary>
        public List<InstrumentExtension> InstrumentationParts
        {
            get { return this.instrumentationParts; }
        }
    }

    /// <summary>
    /// The device's answer to a block sequence.
    /// </summary>
    public class BlockResponse
    {
        private readonly List<BlockItem> items = new List<BlockItem>();

        /// <summary>
        /// Gets or sets the status of the whole sequence as the device reports it (0 is success).
        /// </summary>
        public byte Status { get; set; }

        /// <summary>
        /// Gets or sets the id of the sequence that the response belongs to.
        /// </summary>
        public short Id { get; set; }

        /// <summary>
        /// Gets the response items, one per sub-block that the device returned.
        /// </summary>
        public List<BlockItem> Items
        {
            get { return this.items; }
        }
    }

    /// <summary>
    /// Base of every block: a request that a sequence carries, or a response.
    /// </summary>
    public abstract class SubBlock
    {
    }

    /// <summary>
    /// Base of the blocks that the device returns; each carries its own status and info words.
    /// </summary>
    public abstract class ResponseSubBlock : SubBlock
    {
        /// <summary>
        /// Gets or sets the status the device reports for this block.
        /// </summary>
        public int Status { get; set; }

        /// <summary>
        /// Gets or sets the additional info word the device reports for this block.
        /// </summary>
        public int Info { get; set; }
    }
}
