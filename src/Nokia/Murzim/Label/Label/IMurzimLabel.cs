namespace Nokia.Murzim.Label.Label
{
    /// <summary>
    /// Reads the label values of the phone (its identity as printed on the label) while it runs
    /// the UEFI Phone Info App.
    /// </summary>
    public interface IMurzimLabel : IInitializable, IReleasable
    {
        /// <summary>
        /// Reads the type designator.
        /// </summary>
        /// <returns>The type designator.</returns>
        string ReadTypeDesignator();

        /// <summary>
        /// Reads the product code.
        /// </summary>
        /// <returns>The product code.</returns>
        string ReadProductCode();

        /// <summary>
        /// Reads the module code.
        /// </summary>
        /// <returns>The module code.</returns>
        string ReadModuleCode();

        /// <summary>
        /// Reads the product serial number.
        /// </summary>
        /// <returns>The PSN.</returns>
        string ReadPsn();

        /// <summary>
        /// Reads the IMEI.
        /// </summary>
        /// <returns>The IMEI.</returns>
        string ReadImei();

        /// <summary>
        /// Reads the hardware id.
        /// </summary>
        /// <returns>The hardware id.</returns>
        string ReadHwId();

        /// <summary>
        /// Reads the basic transceiver code.
        /// </summary>
        /// <returns>The basic transceiver code.</returns>
        string ReadBasicTransceiverCode();

        /// <summary>
        /// Reads the version of the Phone Info App's data.
        /// </summary>
        /// <returns>The version.</returns>
        string ReadVersion();
    }
}
