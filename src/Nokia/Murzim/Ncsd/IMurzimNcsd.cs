namespace Nokia.Murzim.Ncsd
{
    /// <summary>
    /// Reads the product information that NCSD of the phone OS holds.
    /// </summary>
    public interface IMurzimNcsd : IInitializable, IReleasable
    {
        /// <summary>
        /// Reads the type designator, e.g. RM-1045.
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
        /// Reads the basic product code.
        /// </summary>
        /// <returns>The basic product code.</returns>
        string ReadBasicProductCode();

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
        /// Reads the hardware version.
        /// </summary>
        /// <returns>The hardware version.</returns>
        string ReadHwVersion();

        /// <summary>
        /// Reads the software version.
        /// </summary>
        /// <returns>The software version.</returns>
        string ReadSwVersion();

        /// <summary>
        /// Reads the ENO software version.
        /// </summary>
        /// <returns>The ENO software version.</returns>
        string ReadEnoSwVersion();

        /// <summary>
        /// Reads the modem software version.
        /// </summary>
        /// <returns>The modem software version.</returns>
        string ReadModemSwVersion();

        /// <summary>
        /// Reads the life timer, the time the phone has been on.
        /// </summary>
        /// <returns>The life timer.</returns>
        string ReadLifeTimer();
    }
}
