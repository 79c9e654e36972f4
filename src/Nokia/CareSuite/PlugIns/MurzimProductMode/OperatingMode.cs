namespace Nokia.CareSuite.PlugIns.MurzimProductMode
{
    /// <summary>
    /// Lists operating modes.
    /// </summary>
    /// <remarks>
    /// Operating modes should be used only with the Murzim plug-in.
    /// </remarks>
    public enum OperatingMode
    {
        /// <summary>
        /// Specifies normal operating mode
        /// </summary>
        Normal,

        /// <summary>
        /// Specifies test operating mode
        /// </summary>
        Test,

        /// <summary>
        /// Specifies OFF mode, with charging singal on.
        /// </summary>
        PowerOff,

        /// <summary>
        /// Specifies UEFI mode.
        /// </summary>
        Uefi,

        /// <summary>
        /// Specifies undefined mode.
        /// </summary>
        Undefined
    }
}
