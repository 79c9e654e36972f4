#region Using statements
using System;
using Newtonsoft.Json.Linq;
using Nokia.Murzim.Connectivity;
using Nokia.Murzim.Connectivity.ProtocolParsers.JsonRpc_20;
using Nokia.Murzim.GenericBaseFeature;
#endregion

namespace Nokia.Murzim.Ncsd
{
    #region class MurzimNcsd
    /// <summary>
    /// Reads the product information of the phone OS with one JSON-RPC request per value; each
    /// result holds the value under a key named like the method without "Read".
    /// </summary>
    public class MurzimNcsd : GenericSingleton<IMurzimNcsd>, IMurzimNcsd
    {
        #region class NcsdRead
        /// <summary>
        /// The parameters of a read request.
        /// </summary>
        internal class NcsdRead
        {
            /// <summary>
            /// Gets the message version; always 0, as in the NV requests.
            /// </summary>
            public int MessageVersion
            {
                get { return 0; }
            }
        }
        #endregion

        #region Constructor
        /// <summary>
        /// Initializes a new instance of the <see cref="MurzimNcsd"/> class.
        /// </summary>
        /// <param name="murzimConnection">Murzim connection instance to be used.</param>
        protected MurzimNcsd(IMurzimConnection murzimConnection)
            : base(murzimConnection)
        {
        }
        #endregion

        #region Singleton
        /// <summary>
        /// Creates an instance of the MurzimNcsd class.
        /// </summary>
        /// <param name="murzimConnection">Murzim connection instance to be used.</param>
        /// <returns>Instance of the IMurzimNcsd interface</returns>
        public static IMurzimNcsd CreateInstance(IMurzimConnection murzimConnection)
        {
            return CreateInstance<MurzimNcsd>(murzimConnection);
        }
        #endregion

        #region Public methods
        /// <inheritdoc />
        public string ReadTypeDesignator()
        {
            return this.Read("ReadTypeDesignator", "TypeDesignator");
        }

        /// <inheritdoc />
        public string ReadProductCode()
        {
            return this.Read("ReadProductCode", "ProductCode");
        }

        /// <inheritdoc />
        public string ReadModuleCode()
        {
            return this.Read("ReadModuleCode", "ModuleCode");
        }

        /// <inheritdoc />
        public string ReadBasicProductCode()
        {
            return this.Read("ReadBasicProductCode", "BasicProductCode");
        }

        /// <inheritdoc />
        public string ReadPsn()
        {
            return this.Read("ReadPsn", "Psn");
        }

        /// <inheritdoc />
        public string ReadImei()
        {
            return this.Read("ReadSerialNumber", "SerialNumber");
        }

        /// <inheritdoc />
        public string ReadHwVersion()
        {
            return this.Read("ReadHWVersion", "HWVersion");
        }

        /// <inheritdoc />
        public string ReadSwVersion()
        {
            return this.Read("ReadSwVersion", "SwVersion");
        }

        /// <inheritdoc />
        public string ReadEnoSwVersion()
        {
            return this.Read("ReadEnoSwVersion", "EnoSwVersion");
        }

        /// <inheritdoc />
        public string ReadModemSwVersion()
        {
            return this.Read("ReadModemSwVersion", "ModemSwVersion");
        }

        /// <inheritdoc />
        public string ReadLifeTimer()
        {
            return this.Read("ReadLifeTimer", "LifeTimer");
        }
        #endregion

        #region Private methods
        /// <summary>
        /// Sends one read request (5 s) and gives the result's value under the key; an error
        /// reply throws from the messaging, a result without the key throws
        /// InvalidResponseException.
        /// </summary>
        private string Read(string method, string key)
        {
            CheckReadyForUse();
            JsonRpcRequest request = new JsonRpcRequest(method);
            request.Parameters = new NcsdRead();

            JsonRpcResponse response = MurzimMessagingInstance.SendAndReceive(request, new TimeSpan(0, 0, 0, 5));
            JObject result = response.Result == null ? null : JObject.FromObject(response.Result);
            JToken value = result == null ? null : result[key];
            if (value == null)
            {
                throw new InvalidResponseException("The reply to " + method + " holds no " + key + ".");
            }

            return (string)value;
        }
        #endregion
    }
    #endregion
}
