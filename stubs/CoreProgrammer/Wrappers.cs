// Stand-in for the native flashing engine's (CoreProgrammer, C++/CLI) managed interfaces: the
// wrappers through which the engine reaches the caller's messaging, progress and diagnostics.
namespace CoreProgrammer
{
    /// <summary>
    /// One message's bytes, as the engine and the caller's messaging hand them on.
    /// </summary>
    public interface IMessageWrapper
    {
        /// <summary>
        /// Gives the message's bytes.
        /// </summary>
        byte[] GetData();

        /// <summary>
        /// Sets the message's bytes to the first length bytes of data.
        /// </summary>
        void SetData(byte[] data, int length);
    }

    /// <summary>
    /// The caller's messaging; each method returns 0 on success.
    /// </summary>
    public interface IMessagingWrapper
    {
        /// <summary>
        /// Sends a message without waiting for a reply.
        /// </summary>
        int Send(IMessageWrapper messageToSend);

        /// <summary>
        /// Sends a message and puts the reply into response.
        /// </summary>
        int SendAndReceive(IMessageWrapper messageToSend, IMessageWrapper response);
    }

    /// <summary>
    /// The caller's progress indication.
    /// </summary>
    public interface IProgressWrapper
    {
        /// <summary>
        /// Tells how many of the total bytes are programmed.
        /// </summary>
        void SendProgress(int total, int current);
    }

    /// <summary>
    /// The caller's diagnostics.
    /// </summary>
    public interface IDiagnosticWrapper
    {
        /// <summary>
        /// Hands on an informational message.
        /// </summary>
        void DiagnosticMessage(string message);

        /// <summary>
        /// Hands on an error message.
        /// </summary>
        void DiagnosticErrorMessage(string message);
    }

    /// <summary>
    /// A message held in memory.
    /// </summary>
    internal class MessageWrapper : IMessageWrapper
    {
        private byte[] data;

        public MessageWrapper(byte[] data)
        {
            this.data = data;
        }

        public byte[] GetData()
        {
            return this.data;
        }

        public void SetData(byte[] data, int length)
        {
            this.data = new byte[length];
            System.Array.Copy(data, this.data, length);
        }
    }
}
