namespace Nokia.Chi.Connectivity.JsonMessaging.Messages
{
    using Nokia.Chi.Connectivity.ProtocolParsers.JsonRpc_20;
    using Newtonsoft.Json.Linq;

    /// <summary>
    /// Message class GetHWVersionMessage.
    /// </summary>
    public class GetHwVersionMessage : JsonRpcRequest
    {
        /// <summary>
        /// Initializes a new instance of the GetHwVersionMessage class.
        /// </summary>
        public GetHwVersionMessage()
            : base()
        {
            // Case matters. The write request uses the same "HWVersion" spelling.
            Method = "ReadHWVersion";
            Parameters = new GetHwVersionParameters();
        }
    }

    /// <summary>
    /// Parameter class for hw version reading.
    /// </summary>
    internal class GetHwVersionParameters
    {
        /// <summary>
        /// Initializes a new instance of the GetHwVersionParameters class.
        /// </summary>
        public GetHwVersionParameters()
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
    /// Message class GetHwVersionResponse
    /// </summary>
    public class GetHwVersionResponse : JsonRpcResponse
    {
        /// <summary>
        /// Initializes a new instance of the GetHwVersionResponse class.
        /// </summary>
        /// <param name="response">Read json RPC response</param>
        public GetHwVersionResponse(JsonRpcResponse response)
        {
            // Id, Result and Error come over unchanged.
            this.Id = response.Id;
            this.Result = response.Result;
            this.Error = response.Error;
        }

        /// <summary>
        /// Method that parses result of the read operation from response message.
        /// </summary>
        /// <returns>Resulted HW Version as string.</returns>
        public string ParseReadResult()
        {
            // A Result that is null or isn't an object throws.
            string resultStr = this.Result.ToString();
            JObject o = JObject.Parse(resultStr);
            // The key is "HWVersion", in the same case that WriteHwVersionParameters uses.
            return (string) o.SelectToken("HWVersion");
        }
    }
}
