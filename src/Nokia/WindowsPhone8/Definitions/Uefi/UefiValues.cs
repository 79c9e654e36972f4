namespace Nokia.WindowsPhone8.Definitions.Uefi
{
    /// <summary>
    /// The entry types of a Boot Manager info query reply. The values are this project's own
    /// choice; the simulated phone in stubs/ uses the same ones.
    /// </summary>
    public enum UefiValues
    {
        /// <summary>
        /// The block size of a transfer: a four-byte big-endian number.
        /// </summary>
        BootManagerBlockSize = 1,

        /// <summary>
        /// The flashing application's protocol and application versions: four bytes.
        /// </summary>
        FlashProtocolVersion = 2
    }
}
