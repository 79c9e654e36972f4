#region Using statements
using Nokia.Murzim.GenericBaseFeature;

#endregion

namespace Nokia.Murzim.Ncsd.Nv
{
    #region IMurzimNv interface

    /// <summary>
    /// A public interface for the MurzimNv. This interface defines all the operations available
    /// for the MurzimNv instance.
    /// </summary>
    /// <see cref="Nokia.Murzim.GenericBaseFeature.IInitializable"/>
    /// <see cref="Nokia.Murzim.GenericBaseFeature.IReleasable"/>
    public interface IMurzimNv : IInitializable, IReleasable
    {
        #region WriteNvItem
        /// <summary>
        /// Writes NV data based on given feature data type.
        /// </summary>
        /// <param name="itemId">ID of the NV item</param>
        /// <param name="nvitemData">NV item data to be written</param>
        void WriteNvItem(int itemId, byte[] nvitemData);
        #endregion

        #region WriteEfsNvItem
        /// <summary>
        /// Writes EFS data to specified file path. If the data (file) is larger
        /// than can be transmitted by single iapi-path transfer, it will use the 
        /// fixedstart transfer implicitiy.
        /// </summary>
        /// <param name="filePath">Path (and filename where the EFS data is to be stored) (relative path by default info/com_test/efsData.bin)</param>
        /// <param name="efsData">Data to store</param>
        /// <param name="itemType">Type of EFS data Item (&lt; 106 bytes) OR Data (otherwise)</param>
        /// <remarks>This method should be deprecated because the picking of item type can be
        /// done on basis of length of data. Use the WriteEfsNvItem(filePath, efsData) instead.</remarks>
        [System.Obsolete("This method will be removed during August 2012, use WriteEfsNvItem(filePath, efsData) instead.", false)]
        void WriteEfsNvItem(string filePath, byte[] efsData, string itemType);

        /// <summary>
        /// Writes EFS data to specified file path. If the data (file) is larger
        /// than can be transmitted by single iapi-path transfer, it will use the 
        /// fixedstart transfer implicitiy.
        /// </summary>
        /// <param name="filePath">Path (and filename where the EFS data is to be stored) (relative path by default info/com_test/efsData.bin)</param>
        /// <param name="efsData">Data to store</param>
        void WriteEfsNvItem(string filePath, byte[] efsData);
        #endregion

        #region ReadNvItem
        /// <summary>
        /// Reads NV data based on given feature data type.
        /// </summary>
        /// <param name="itemId">ID of the NV item</param>
        byte[] ReadNvItem(int itemId);
        #endregion

        #region WriteNvItemVerify

        /// <summary>
        /// This function writes the NV item to the phone and executes the read function to verify that the write function
        /// was executed properly. It returns true if this was the case, false otherwise.
        /// </summary>
        /// <param name="itemId">NV item ID</param>
        /// <param name="nvitemData">NV Data</param>
        bool WriteNvItemVerify(int itemId, byte[] nvitemData);
        #endregion

        #region ReadEfsData
        /// <summary>
        /// Reads data from an existing EFS file.
        /// </summary>
        /// <param name="filePath">Path (and filename where the EFS data is to be stored) (relative path by default info/com_test/efsData.bin)</param>
        /// <returns>Array of bytes containing EFS data in file asked</returns>
        byte[] ReadEfsData(string filePath);
        #endregion

        #region DeleteEfsData
        /// <summary>
        /// Deletes a file or directory with specified argument
        /// </summary>
        /// <param name="filePath">Path (and filename where the EFS data is to be stored) (relative path by default info/com_test/efsData.bin)</param>
        void DeleteEfsData(string filePath);
        #endregion

        #region FlushNvData
        /// <summary>
        /// Flushes NV data
        /// </summary>
        void FlushNvData();
        #endregion

    }
    #endregion
}
