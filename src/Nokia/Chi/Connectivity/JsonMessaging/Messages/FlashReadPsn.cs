namespace Nokia.Chi.Connectivity.JsonMessaging.Messages
{
    using Nokia.Chi.Connectivity.ProtocolParsers.JsonRpc_20;
    using Newtonsoft.Json.Linq;

    /// <summary>
    /// Message class FLASHGetPsnMessage.
    /// </summary>
    public class FlashGetPsnMessage : JsonRpcRequest
    {

        /// <summary>
        /// Initializes a new instance of the FlashGetPsnMessage class.
        /// </summary>
        public FlashGetPsnMessage()
            : base()
        {
            // The method name is also the result key that ParseReadResult reads back.
            Method = "NOKH";
            Parameters = new FlashReadPsnParameters();
        }
    }

    /// <summary>
    /// Parameter class for Flash PSN reading.
    /// </summary>
    internal class FlashReadPsnParameters 
    {
        /// <summary>
        /// Initializes a new instance of the FlashReadPsnParameters class.
        /// </summary>
        public FlashReadPsnParameters()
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

        /// <summary>
        /// Gets ASIC index value.
        /// </summary>
        public int AsicIndex
        {
            get
            {
                // Always asks for ASIC 0.
                return 0;
            }
        }
    }

    /// <summary>
    /// Message class FLASHPsnReadResponse.
    /// </summary>
    public class FlashPsnReadResponse : JsonRpcResponse
    {
        /// <summary>
        /// Initializes a new instance of the FlashPsnReadResponse class.
        /// </summary>
        /// <param name="response">Read json RPC response.</param>
        public FlashPsnReadResponse(JsonRpcResponse response)
        {
            // Copies the generic response so that typed parsing can run on it.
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
            // A Result that is null or isn't an object throws.
            string resultStr = this.Result.ToString();
            JObject o = JObject.Parse(resultStr);
            // Must stay equal to the Method name set on the request. A missing key gives null.
            return (string) o.SelectToken("NOKH");
        }
    }
}
