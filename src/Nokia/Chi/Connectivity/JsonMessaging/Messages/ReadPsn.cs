namespace Nokia.Chi.Connectivity.JsonMessaging.Messages
{
    using Nokia.Chi.Connectivity.ProtocolParsers.JsonRpc_20;
    using Newtonsoft.Json.Linq;

    /// <summary>
    /// Message class GetPSNMessage.
    /// </summary>
    public class GetPsnMessage : JsonRpcRequest
    {
        /// <summary>
        /// Initializes a new instance of the GetPsnMessage class.
        /// </summary>
        public GetPsnMessage()
            : base()
        {
            // The device method name is the only thing that ties this request to a PSN read.
            Method = "ReadPsn";
            Parameters = new ReadPsnParameters();
        }
    }

    /// <summary>
    /// Parameter class for PSN reading.
    /// </summary>
    internal class ReadPsnParameters
    {
        /// <summary>
        /// Initializes a new instance of the ReadPsnParameters class.
        /// </summary>
        public ReadPsnParameters()
        {
        }

        /// <summary>
        /// Gets version number for the message.
        /// </summary>
        public int MessageVersion 
        {
            get
            {
                // Serialized as MessageVersion 0 on every request of this kind.
                return 0;
            }
        }

        /// <summary>
        /// Gets ASIC index value.
        /// </summary>
        public int AsicIndex
        {
            get
            {
                // Always asks for ASIC 0, so a PSN from any other index can't be read with this
                // message.
                return 0;
            }
        }
    }

    /// <summary>
    /// Message class PsnReadResponse
    /// </summary>
    public class PsnReadResponse : JsonRpcResponse
    {
        /// <summary>
        /// Initializes a new instance of the PsnReadResponse class.
        /// </summary>
        /// <param name="response">Read json RPC response</param>
        public PsnReadResponse(JsonRpcResponse response)
        {
            // Copies the fields of a parsed generic response so that typed parsing can be added on
            // top of it.
            this.Id = response.Id;
            this.Result = response.Result;
            this.Error = response.Error;
        }

        /// <summary>
        /// Method that parses result of the read operation from response message.
        /// </summary>
        /// <returns>Resulted PSN as string.</returns>
        public string ParseReadResult()
        {
            // Result is formatted back to JSON text and then parsed again. A null Result throws
            // here, and so does a Result that isn't a JSON object.
            string resultStr = this.Result.ToString();
            JObject o = JObject.Parse(resultStr);
            // When the result has no "Psn" key, the return value is null and nothing is thrown.
            return (string) o.SelectToken("Psn");
        }
    }
   
    /// <summary>
    /// Message class ReadBasicProductCodeMessage.
    /// </summary>
    public class ReadBasicProductCodeMessage : JsonRpcRequest
    {
        /// <summary>
        /// Initializes a new instance of the ReadBasicProductCodeMessage class.
        /// </summary>
        public ReadBasicProductCodeMessage()
            : base()
        {
            // The device method name must match what the phone expects exactly, including case.
            Method = "ReadBasicProductCode";
            Parameters = new ReadBasicProductCodeParameters();
        }
    }

    /// <summary>
    /// Parameter class for basic product code reading.
    /// </summary>
    internal class ReadBasicProductCodeParameters
    {
        /// <summary>
        /// Initializes a new instance of the ReadBasicProductCodeParameters class.
        /// </summary>
        public ReadBasicProductCodeParameters()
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
    /// Message class ReadBasicProductCodeResponse.
    /// </summary>
    public class ReadBasicProductCodeResponse : JsonRpcResponse
    {
        /// <summary>
        /// Initializes a new instance of the ReadBasicProductCodeResponse class.
        /// </summary>
        /// <param name="response">Read json RPC response.</param>
        public ReadBasicProductCodeResponse(JsonRpcResponse response)
        {
            // Id, Result and Error are taken over from the generic response unchanged.
            this.Id = response.Id;
            this.Result = response.Result;
            this.Error = response.Error;
        }

        /// <summary>
        /// Method that parses result of the read operation from response message.
        /// </summary>
        /// <returns>Resulted product code string, null if there was none.</returns>
        public string ParseReadResult()
        {
            // A Result that is null or isn't an object throws before the lookup is made.
            string resultStr = this.Result.ToString();
            JObject o = JObject.Parse(resultStr);
            // The return value is null when the "BasicProductCode" key is missing.
            return (string) o.SelectToken("BasicProductCode");
        }
    }
}
