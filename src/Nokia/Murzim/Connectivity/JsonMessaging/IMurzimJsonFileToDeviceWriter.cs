namespace Nokia.Murzim.Connectivity.JsonMessaging
{
    /// <summary>
    /// Interface used for writing json file to device. Write Json file "byte for byte" to device. Preferably called only by executables.
    /// </summary>
    public interface IMurzimJsonFileToDeviceWriter : IInitializable, IReleasable
    {
        /// <summary>
        /// Each non-blank line of the file is sent as one request, in file order, and its reply is
        /// awaited before the next line.
        /// </summary>
        void SendJsonMessagesFromFileToDevice(string filePath);
    }
}
