namespace Nokia.WindowsPhone8.Definitions.Uefi
{
    /// <summary>
    /// The UEFI application that answers on the phone, as byte 5 of an info query reply names it.
    /// The values are this project's own choice; the simulated phone in stubs/ uses the same ones.
    /// </summary>
    public enum WindowsPhone8UefiApp
    {
        /// <summary>
        /// The Boot Manager.
        /// </summary>
        BootManager = 1,

        /// <summary>
        /// The flashing application.
        /// </summary>
        FlashApp = 2,

        /// <summary>
        /// The Phone Info App.
        /// </summary>
        PhoneInfoApp = 3
    }
}
