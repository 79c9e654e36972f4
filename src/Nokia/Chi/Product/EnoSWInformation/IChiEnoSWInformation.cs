namespace Nokia.Chi.Product.EnoSWInformation
{
    using System;

    /// <summary>
    /// Product information of a phone read and written over JSON-RPC (ENO software).
    /// </summary>
    public interface IChiEnoSWInformation : IInitializable, IReleasable
    {
        /// <summary>
        /// Gets or sets the timeout of each request.
        /// </summary>
        TimeSpan ConfigureTimeout { get; set; }

        /// <summary>
        /// Reads the type designator from the FUSE product identity.
        /// </summary>
        string GetTypeDesignator();

        /// <summary>
        /// Reads the product serial number.
        /// </summary>
        string GetPsn();

        /// <summary>
        /// Reads the hardware version.
        /// </summary>
        string GetHwVersion();

        /// <summary>
        /// Reads the software version.
        /// </summary>
        string GetSwVersion();

        /// <summary>
        /// Reads the IMEI.
        /// </summary>
        string GetImei();

        /// <summary>
        /// Writes a 9-character PSN and reads it back; true if it matches.
        /// </summary>
        bool WritePsn(string psn);

        /// <summary>
        /// Writes a 4-character HWID and reads it back; true if it matches.
        /// </summary>
        bool WriteHwid(string hwid);

        /// <summary>
        /// Reads the basic product code.
        /// </summary>
        string GetBasicProductCode();

        /// <summary>
        /// Writes a 7-character basic product code and reads it back; true if it matches.
        /// </summary>
        bool WriteBasicProductCode(string basicprodcode);
    }
}
