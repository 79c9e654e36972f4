using System;

namespace Nokia.Chi.Product.Information
{
    /// <summary>
    /// This interface defines generic operations for encoding and retrieving basic device information data.
    /// It does not have platform, OS, or communication specific requirements as to how the information
    /// is gathered.
    /// </summary>
    public interface IChiInformation : IInitializable, IReleasable
    {
        /// <summary>
        /// Gets or sets the configure timeout.
        /// </summary>
        /// <value>
        /// The configure timeout.
        /// </value>
        long ConfigureTimeout { get; set; }

        /// <summary>
        /// Gets the type designator.
        /// </summary>
        string GetTypeDesignator();

        /// <summary>
        /// This operation provides the main product code programmed for this hardware
        /// </summary>
        /// <returns>Product code</returns>
        string GetProductCode();

        /// <summary>
        /// This operation gets the serial number (PSN / Chi) from the DUT
        /// </summary>
        /// <returns>the serial number</returns>
        string GetPsn();

        /// <summary>
        /// This operation gets the basic product code
        /// </summary>
        /// <returns>string containing basic product code</returns>
        string GetBasicProductCode();

        /// <summary>
        /// This operation gets the hardware module code from the DUT
        /// </summary>
        /// <returns>string containing the module code</returns>
        string GetModuleCode();

        /// <summary>
        /// This operation is used to get the H/W code of the phone
        /// </summary>
        /// <returns>string containing the H/W code</returns>
        string GetHwVersion();

        /// <summary>
        /// This operation is used to get the S/W version of the phone
        /// </summary>
        /// <returns>string containing the S/W version</returns>
        string GetSwVersion();

        /// <summary>
        /// This operation is used to get the ENOSW of the phone
        /// </summary>
        /// <returns>string containing S/W version</returns>
        string GetEnoswVersion();

        /// <summary>
        /// This operation is used to get the modem SW of the phone
        /// </summary>
        /// <returns>string containing S/W version</returns>
        string GetModemSwVersion();

        /// <summary>
        /// This operation is used to write the PSN
        /// </summary>
        /// <param name="psn"> new psn to be written to hardware</param>
        /// <returns>true if successful</returns>
        bool WritePsn(string psn);

        /// <summary>
        /// This operation is used to write the HWID
        /// </summary>
        /// <param name="hwid"> new hw version to be written to hardware</param>
        /// <returns>true if successful</returns>
        bool WriteHwid(string hwid);

        /// <summary>
        /// This operation is used to write the module code ID
        /// </summary>
        /// <param name="module"> new module to be written to hardware</param>
        /// <returns>true if successful</returns>
        bool WriteModuleCode(string module);

        /// <summary>
        /// This operation is used to write the basic product code
        /// </summary>
        /// <param name="basicprodcode"> new basic product code to be written to hardware</param>
        /// <returns>true if successful</returns>
        bool WriteBasicProductCode(string basicprodcode);

        /// <summary>
        /// This operation is used to write the product code
        /// </summary>
        /// <param name="prodcode"> new product code to be written to hardware</param>
        /// <returns>true if successful</returns>
        bool WriteProductCode(string prodcode);

        /// <summary>
        /// This operation is used to test the upload server version
        /// </summary>
        /// <returns>ServerVersion structure containing version, releasedate, versioncomment</returns>
        ServerVersion TestServerVersion();
    }

    /// <summary>
    /// This structure contains information for the software version
    /// </summary>
    public struct ServerVersion
    {
        /// <summary>
        /// upload server version
        /// </summary>
        public String version;

        /// <summary>
        /// release date of the sw version
        /// </summary>
        public DateTime releaseDate;

        /// <summary>
        /// comment for the sw version
        /// </summary>
        public String versionComment;
    }
}
