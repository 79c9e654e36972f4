using System;
using Nokia.Chi.Product.Nta2.Nokia.Nta2.IsiAdaptation.Converter;
using Nokia.NtaBlockLibrary;

namespace Nokia.Chi.Product.Nta2
{
    /// <summary>
    /// Runs NTA block sequences on the device's test server (TS_NTA_SEQ_CONTROL_REQ).
    /// </summary>
    public interface IChiNta2 : IInitializable, IReleasable
    {
        /// <summary>
        /// Initializes the instance with the converter that turns blocks into ISI sub-blocks and back.
        /// </summary>
        /// <exception cref="WrongConnectionTypeException">The connection is not a FUSE connection.</exception>
        void Initialize(IsiConverter converter);

        /// <summary>
        /// Sends the sequence to the device and waits for its block responses; comment items are not sent.
        /// </summary>
        /// <exception cref="TimeoutException">No result came within the given time.</exception>
        BlockResponse SendSequenceRequest(BlockSequence seq, TimeSpan timeSpan);

        /// <summary>
        /// Waits for the block responses of a sequence already sent.
        /// </summary>
        /// <exception cref="TimeoutException">No result came within the given time.</exception>
        BlockResponse WaitForResults(TimeSpan timeSpan);
    }
}
