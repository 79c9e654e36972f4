#region Using statements
using System;
using System.Collections.Generic;
using System.Linq;
using Newtonsoft.Json;
using Nokia.Murzim.Connectivity;
using Nokia.Murzim.Connectivity.ProtocolParsers.JsonRpc_20;
using Nokia.Murzim.GenericBaseFeature;
#endregion

namespace Nokia.Murzim.Ncsd.Nv
{
    #region class MurzimNv
    /// <summary>
    /// This class provides functionalities to read and write NV data.
    /// </summary>
    public class MurzimNv : GenericSingleton<IMurzimNv>, IMurzimNv
    {
        #region class CustomJsonRpcResponse
        /// <summary>
        /// Implementation of JsonRpcResponseWithResult specifically for this these types. We shouldn't bring
        /// classes from somewhere else and that's why we don't inherit the original JsonRpcResponseWithResult
        /// class, but does the same thing.
        /// </summary>
        internal class CustomJsonRpcResponse
        {
            #region Constructors
            /// <summary>
            /// The "jsonrpc" member is REQUIRED.  It must be exactly "2.0".
            /// </summary>
            [JsonProperty(PropertyName = "jsonrpc")]
            public string JsonRpc { get { return "2.0"; } }

            /// <summary>
            /// The "result" member is REQUIRED on success and MUST be object.
            /// </summary>
            [JsonProperty(PropertyName = "result", NullValueHandling = NullValueHandling.Ignore)]
            public NvReadData Result { get; set; }

            /// <summary>
            /// The "error" member is REQUIRED on failure.
            /// </summary>
            [JsonProperty(PropertyName = "error", NullValueHandling = NullValueHandling.Ignore)]
            public object Error { get; set; }

            /// <summary>
            /// The "id" member is REQUIRED.
            /// </summary>
            [JsonProperty(PropertyName = "id")]
            public object Id { get; set; }
            #endregion
        }
        #endregion

        #region class NvReadData
        /// <summary>
        /// The class stores data for the NV item, with number of bytes specified.
        /// </summary>
        internal class NvReadData
        {
            #region Public properties
            /// <summary>
            /// Json.NET binds this by name to the "NVData" member of the result object. Renaming
            /// the property breaks reading.
            /// </summary>
            public IList<byte> NVData { get; set; }
            #endregion
        }
        #endregion

        #region class EFSReadResponse
        /// <summary>
        /// Implemetation for EFS read request.
        /// </summary>
        internal class EFSReadResponse
        {
            #region Constructors
            /// <summary>
            /// The "jsonrpc" member is REQUIRED.  It must be exactly "2.0".
            /// </summary>
            [JsonProperty(PropertyName = "jsonrpc")]
            public string JsonRpc { get { return "2.0"; } }

            /// <summary>
            /// The "result" member is REQUIRED on success and MUST be object.
            /// </summary>
            [JsonProperty(PropertyName = "result", NullValueHandling = NullValueHandling.Ignore)]
            public EFSReadData Result { get; set; }

            /// <summary>
            /// The "error" member is REQUIRED on failure.
            /// </summary>
            [JsonProperty(PropertyName = "error", NullValueHandling = NullValueHandling.Ignore)]
            public object Error { get; set; }

            /// <summary>
            /// The "id" member is REQUIRED.
            /// </summary>
            [JsonProperty(PropertyName = "id")]
            public object Id { get; set; }
            #endregion
        }
        #endregion

        #region class EFSReadData
        /// <summary>
        /// Implements the EFS read result data.
        /// </summary>
        internal class EFSReadData
        {
            #region Public properties
            /// <summary>
            /// Bound by name to the "EFSData" member of the result. Renaming the property breaks
            /// reading.
            /// </summary>
            public IList<byte> EFSData { get; set; }
            #endregion
        }
        #endregion

        #region class EfsDataRead
        /// <summary>
        /// Class for EFS data read - JSON coding.
        /// </summary>
        internal class EfsDataRead
        {
            #region Constructors
            public EfsDataRead(string filePath)
            {
                FilePath = filePath;
            }
            #endregion

            #region Properties
            /// <summary>
            /// Due to test tool issue it's decided to add variable for message version
            /// </summary>
            public int MessageVersion
            {
                // Json.NET serializes getter-only public properties, so every request carries
                // MessageVersion 0.
                get { return 0; }
            }

            /// <summary>
            /// File path containting EFS data.
            /// </summary>
            public string FilePath { get; set; }
            #endregion
        }
        #endregion

        #region class EfsDataDelete
        /// <summary>
        /// Class for EFS data delete - JSON coding.
        /// </summary>
        internal class EfsDataDelete
        {
            #region Constructors
            public EfsDataDelete(string filePath)
            {
                FilePath = filePath;
            }
            #endregion

            #region Properties
            /// <summary>
            /// Due to test tool issue it's decided to add variable for message version
            /// </summary>
            public int MessageVersion
            {
                // Always sent as 0, the same as in the other request classes.
                get { return 0; }
            }

            /// <summary>
            /// Serialized under the property name, so the device expects the key "FilePath".
            /// </summary>
            public string FilePath { get; set; }
            #endregion
        }
        #endregion

        #region class NvItemRead
        /// <summary>
        /// Helper class for sending NV data with JSON RPC.
        /// </summary>
        internal class NvItemRead
        {
            /// <summary>
            /// Default constructor.
            /// </summary>
            /// <param name="itemId"></param>
            public NvItemRead(int itemId)
            {
                ID = itemId;
            }

            /// <summary>
            /// Due to test tool issue it's decided to add variable for message version
            /// </summary>
            public int MessageVersion
            {
                get
                {
                    // Always sent as 0, the same as in the other request classes.
                    return 0;
                }
            }

            /// <summary>
            /// NV item ID.
            /// </summary>
            public int ID { get; set; }
        }
        #endregion

        #region class NvItemWrite

        /// <summary>
        /// Helper clas for sending NV data with JSON RPC.
        /// </summary>
        internal class NvItemWrite
        {
            /// <summary>
            /// Default constructor.
            /// </summary>
            /// <param name="itemId"></param>
            /// <param name="itemData"></param>
            public NvItemWrite(int itemId, IList<byte> itemData)
            {
                ID = itemId;
                // The list is stored by reference. The callers pass a fresh copy of the caller's
                // array, so later changes to that array do not alter the request.
                NVData = itemData;
            }

            /// <summary>
            /// Due to test tool issue it's decided to add variable for message version
            /// </summary>
            public int MessageVersion
            {
                get
                {
                    // Always sent as 0, the same as in the other request classes.
                    return 0;
                }
            }

            /// <summary>
            /// NV item ID.
            /// </summary>
            public int ID { get; set; }

            /// <summary>
            /// NV item data.
            /// </summary>
            public IList<byte> NVData { get; set; }
        }
        #endregion

        #region class NvEfsItem

        /// <summary>
        /// Helper clas for sending EFS data with JSON RPC.
        /// </summary>
        internal class NvEfsItem
        {
            /// <summary>
            /// Default constructor.
            /// </summary>
            /// <param name="filePath">Path (and filename where the EFS data is to be stored)</param>
            /// <param name="bytes">Data to store</param>
            public NvEfsItem(string filePath, IList<byte> bytes, string itemType)
            {
                FilePath = filePath;
                // Stored by reference, as with NvItemWrite. The callers pass a fresh copy.
                Data = bytes;
                ItemType = itemType;
            }

            /// <summary>
            /// Due to test tool issue it's decided to add variable for message version
            /// </summary>
            public int MessageVersion
            {
                get
                {
                    // Always sent as 0, the same as in the other request classes.
                    return 0;
                }
            }

            /// <summary>
            /// Path (and filename where the EFS data is to be stored)
            /// (relative path by default info/com_test/efsData.bin)
            /// </summary>
            public string FilePath { get; set; }

            /// <summary>
            /// Data to store
            /// </summary>
            public IList<byte> Data { get; set; }

            /// <summary>
            /// Type of EFS item (Item or Data)
            /// </summary>
            public string ItemType { get; set; }
        }
        #endregion

        #region Constructor
        /// <summary>
        /// Default Constructor.
        /// </summary>
        /// <param name="murzimConnection">Murzim connection instance to be used.</param>
        protected MurzimNv(IMurzimConnection murzimConnection)
            : base(murzimConnection)
        {
        }
        #endregion

        #region Singleton
        /// <summary>
        /// Create an instance of the MurzimNv class
        /// </summary>
        /// <param name="murzimConnection">Murzim connection instance to be used.</param>
        /// <returns>Instance of the IMurzimNv interface</returns>
        public static IMurzimNv CreateInstance(IMurzimConnection murzimConnection)
        {
            // Delegates to the generic singleton factory, which is given the connection to use.
            return CreateInstance<MurzimNv>(murzimConnection);
        }


        #endregion

        #region Public methods
        #region WriteNvItem
        /// <summary>
        /// Writes NV data based on given feature data type. If the NV data is larger
        /// than can be transmitted by single iapi-path transfer, it will use the fixedstart transfer
        /// implicitiy.
        /// </summary>
        /// <param name="itemId">ID of the NV item</param>
        /// <param name="nvitemData">NV item data to be written</param>
        public void WriteNvItem(int itemId, byte[] nvitemData)
        {
            // The readiness check runs before any request is built, so an unready instance never
            // sends anything.
            CheckReadyForUse();
            JsonRpcRequest request = new JsonRpcRequest("WriteNVData");
            // A null nvitemData throws ArgumentNullException from the List constructor before
            // anything is sent.
            request.Parameters = new NvItemWrite(itemId, new List<byte>(nvitemData));

            // The TimeSpan arguments are days, hours, minutes and seconds, so this is a
            // five-second timeout. The response is discarded, so success is not checked here
            // beyond what SendAndReceive itself does.
            MurzimMessagingInstance.SendAndReceive(request, new TimeSpan(0, 0, 0, 5));
        }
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
        [Obsolete("This method will be removed during August 2012, use WriteEfsNvItem(filePath, efsData) instead.", false)]
        public void WriteEfsNvItem(string filePath, byte[] efsData, string itemType)
        {
            CheckReadyForUse();
            JsonRpcRequest request = new JsonRpcRequest("WriteEFSData");
            // The itemType is passed through unchecked, unlike the two-argument overload, which
            // derives it from the length.
            request.Parameters = new NvEfsItem(filePath, new List<byte>(efsData), itemType);

            MurzimMessagingInstance.SendAndReceive(request, new TimeSpan(0, 0, 0, 5));
        }

        /// <summary>
        /// Writes EFS data to specified file path. If the data (file) is larger
        /// than can be transmitted by single iapi-path transfer, it will use the 
        /// fixedstart transfer implicitiy.
        /// </summary>
        /// <param name="filePath">Path (and filename where the EFS data is to be stored) (relative path by default info/com_test/efsData.bin)</param>
        /// <param name="efsData">Data to store</param>
        public void WriteEfsNvItem(string filePath, byte[] efsData)
        {
            CheckReadyForUse();

            // The item type is derived from the data length here, so callers of this overload
            // never choose it themselves.
            string itemType = "Item";

            // Lengths below 106 bytes are sent as "Item", and 106 bytes or more as "Data". For
            // example, a 105-byte array is an Item and a 106-byte array is Data.
            if (efsData.Length >= 106)
            {
                itemType = "Data";
            }

            JsonRpcRequest request = new JsonRpcRequest("WriteEFSData");
            request.Parameters = new NvEfsItem(filePath, new List<byte>(efsData), itemType);

            MurzimMessagingInstance.SendAndReceive(request, new TimeSpan(0, 0, 0, 5));
        }
        #endregion
        #region ReadNvItem
        /// <summary>
        /// Reads NV data based on given feature data type.
        /// </summary>
        /// <param name="itemId">ID of the NV item</param>
        public byte[] ReadNvItem(int itemId)
        {
            CheckReadyForUse();
            JsonRpcRequest request = new JsonRpcRequest("ReadNVData");
            request.Parameters = new NvItemRead(itemId);

            JsonRpcResponse response = MurzimMessagingInstance.SendAndReceive(request, new TimeSpan(0, 0, 0, 5));
            // The generic response is serialized back to JSON and parsed again into a typed class,
            // so that "result" binds to NvReadData. A response with no "result" leaves Result
            // null, and the next line then throws NullReferenceException.
            CustomJsonRpcResponse jsonResponse = JsonConvert.DeserializeObject<CustomJsonRpcResponse>(JsonConvert.SerializeObject(response));

            // Copying into a new List and then an array gives the caller an array independent of
            // the deserialized object.
            return new List<byte>(jsonResponse.Result.NVData).ToArray();
        }
        #endregion

        #region WriteNvItemVerify

        /// <summary>
        /// This function writes the NV item to the phone and executes the read function to verify that the write function
        /// was executed properly. It returns true if this was the case, false otherwise.
        /// </summary>
        /// <param name="itemId">NV item ID</param>
        /// <param name="nvitemData">NV Data</param>
        public bool WriteNvItemVerify(int itemId, byte[] nvitemData)
        {
            CheckReadyForUse();

            {
                // The write must finish before the read below, because the read-back is what is
                // compared. Both steps use their own request object.
                JsonRpcRequest request = new JsonRpcRequest("WriteNVData");
                request.Parameters = new NvItemWrite(itemId, new List<byte>(nvitemData));

                MurzimMessagingInstance.SendAndReceive(request, new TimeSpan(0, 0, 0, 5));
            }

            byte[] readArray;

            {
                JsonRpcRequest request = new JsonRpcRequest("ReadNVData");
                request.Parameters = new NvItemRead(itemId);

                JsonRpcResponse response = MurzimMessagingInstance.SendAndReceive(request, new TimeSpan(0, 0, 0, 5));
                // The same serialize-then-deserialize round trip as in ReadNvItem. A missing
                // "result" throws here rather than returning false.
                CustomJsonRpcResponse jsonResponse = JsonConvert.DeserializeObject<CustomJsonRpcResponse>(JsonConvert.SerializeObject(response));

                readArray = new List<byte>(jsonResponse.Result.NVData).ToArray();
            }

            // Only the first nvitemData.Length bytes are compared, so any extra bytes read back
            // are ignored. If the read returns fewer bytes than were written, the index lookup
            // throws IndexOutOfRangeException. An empty nvitemData always yields true.
            bool r = !nvitemData.Where((t, i) => t != readArray[i]).Any();

            return r;
        }

        #endregion

        #region ReadEfsData
        /// <summary>
        /// Reads data from an existing EFS file.
        /// </summary>
        /// <param name="filePath">Path (and filename where the EFS data is to be stored) (relative path by default info/com_test/efsData.bin)</param>
        /// <returns>Array of bytes containing EFS data in file asked</returns>
        public byte[] ReadEfsData(string filePath)
        {
            CheckReadyForUse();
            JsonRpcRequest request = new JsonRpcRequest("ReadEFSData");
            request.Parameters = new EfsDataRead(filePath);

            JsonRpcResponse response = MurzimMessagingInstance.SendAndReceive(request, new TimeSpan(0, 0, 0, 5));
            // The round trip binds "result" to EFSReadData. If the device reports an error
            // instead, Result is null and the next line throws.
            EFSReadResponse jsonResponse = JsonConvert.DeserializeObject<EFSReadResponse>(JsonConvert.SerializeObject(response));

            return new List<byte>(jsonResponse.Result.EFSData).ToArray();
        }

        #endregion
        #region DeleteEfsData
        /// <summary>
        /// Deletes a file or directory with specified argument
        /// </summary>
        /// <param name="filePath">Path (and filename where the EFS data is to be stored) (relative path by default info/com_test/efsData.bin)</param>
        public void DeleteEfsData(string filePath)
        {
            CheckReadyForUse();
            JsonRpcRequest request = new JsonRpcRequest("DeleteEFSData");
            request.Parameters = new EfsDataDelete(filePath);

            MurzimMessagingInstance.SendAndReceive(request, new TimeSpan(0, 0, 0, 5));
        }

        #endregion

        #region FlushNvData
        /// <summary>
        /// Flushes NV data
        /// </summary>
        public void FlushNvData()
        {
            CheckReadyForUse();
            JsonRpcRequest request = new JsonRpcRequest("FlushNVData");
            // FlushNVData takes no parameters, so none are set on the request.
            request.Parameters = null;

            MurzimMessagingInstance.SendAndReceive(request, new TimeSpan(0, 0, 0, 5));
        }
        #endregion
        #endregion


        #region IInitializable implementation
        /// <summary>
        /// Explicit interface implementations forward to the base class, so callers reach them
        /// through IInitializable and IReleasable.
        /// </summary>
        void IInitializable.Initialize()
        {
            base.Initialize();
        }
        #endregion

        #region IReleasable implementation
        /// <summary>
        /// Forwards to the base class release.
        /// </summary>
        void IReleasable.Release()
        {
            base.Release();
        }
        #endregion
    }
    #endregion
}
