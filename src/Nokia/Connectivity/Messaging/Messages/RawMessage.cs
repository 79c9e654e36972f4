namespace Nokia.Connectivity.Messaging.Messages
{
    /// <summary>
    /// A message whose bytes are passed on as they are, with no protocol header (used for
    /// JSON-RPC text and raw UEFI commands).
    /// </summary>
    public class RawMessage : Message
    {
        /// <summary>
        /// Creates an empty message; bytes are added with <see cref="Message.Add"/>.
        /// </summary>
        public RawMessage()
        {
        }

        /// <summary>
        /// Creates a message holding the given bytes.
        /// </summary>
        /// <param name="contents">The bytes of the message.</param>
        /// <param name="isiFrame">Whether the bytes carry an ISI header; a raw message sends
        /// them unchanged either way (ISI frames are built with <see cref="IsiMessage"/>).</param>
        public RawMessage(byte[] contents, bool isiFrame)
        {
            this.Add(contents);
        }
    }
}
