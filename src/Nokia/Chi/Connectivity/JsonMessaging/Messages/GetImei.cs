namespace Nokia.Chi.Connectivity.JsonMessaging.Messages
{
    using Nokia.Chi.Connectivity.ProtocolParsers.JsonRpc_20;
    using Newtonsoft.Json.Linq;

    /// <summary>
    /// Message class GetImeiMessage.
    /// </summary>
    public class GetImeiMessage : JsonRpcRequest
    {
        /// <summary>
        /// Initializes a new instance of the GetImeiMessage class.
        /// </summary>
        public GetImeiMessage()
            : base()
        {
            // The method reads the serial number. The reply key is "SerialNumber".
            Method = "ReadSerialNumber";
            Parameters = new GetImeiParameters();
        }
    }

    /// <summary>
    /// Parameter class for Imei number reading.
    /// </summary>
    internal class GetImeiParameters
    {
        /// <summary>
        /// Initializes a new instance of the GetImeiParameters class.
        /// </summary>
        public GetImeiParameters()
        {
        }

        /// <summary>
        /// Gets version number for the message.
        /// </summary>
        public int MessageVersion
        {
            get
            {
                // Serialized as MessageVersion 0.
                return 0;
            }
        }
    }

    /// <summary>
    /// Message class GetImeiResponse
    /// </summary>
    public class GetImeiResponse : JsonRpcResponse
    {
        /// <summary>
        /// Initializes a new instance of the GetImeiResponse class.
        /// </summary>
        /// <param name="response">Read json RPC response</param>
        public GetImeiResponse(JsonRpcResponse response)
        {
            // Copies the generic response so that typed parsing can run on it.
            this.Id = response.Id;
            this.Result = response.Result;
            this.Error = response.Error;
        }

        /// <summary>
        /// Method that parses result of the read operation from response message.
        /// </summary>
        public string ParseReadResult()
        {
            // A Result that is null or isn't an object throws.
            string resultStr = this.Result.ToString();
            JObject o = JObject.Parse(resultStr);
            // The return value is null when the key is missing.
            return (string) o.SelectToken("SerialNumber");
        }
    }
}
