namespace Nokia.Chi.Connectivity.JsonMessaging.Messages
{
    using Nokia.Chi.Connectivity.ProtocolParsers.JsonRpc_20;
    using Newtonsoft.Json.Linq;

    /// <summary>
    /// Message class GetSwVersionMessage.
    /// </summary>
    public class GetSwVersionMessage : JsonRpcRequest
    {
        /// <summary>
        /// Initializes a new instance of the GetSwVersionMessage class.
        /// </summary>
        public GetSwVersionMessage()
            : base()
        {
            // The device method name must match exactly.
            Method = "ReadSwVersion";
            Parameters = new GetSwVersionParameters();
        }
    }

    /// <summary>
    /// Parameter class for software version reading.
    /// </summary>
    internal class GetSwVersionParameters
    {
        /// <summary>
        /// Initializes a new instance of the GetSwVersionParameters class.
        /// </summary>
        public GetSwVersionParameters()
        {
        }

        /// <summary>
        /// Gets version number for the message.
        /// </summary>
        public int MessageVersion
        {
            get
            {
                // Serialized as MessageVersion 0. This request has no AsicIndex.
                return 0;
            }
        }
    }

    /// <summary>
    /// Message class GetSwVersionResponse
    /// </summary>
    public class GetSwVersionResponse : JsonRpcResponse
    {
        /// <summary>
        /// Initializes a new instance of the GetSwVersionResponse class.
        /// </summary>
        /// <param name="response">Read json RPC response</param>
        public GetSwVersionResponse(JsonRpcResponse response)
        {
            // Id, Result and Error come over unchanged.
            this.Id = response.Id;
            this.Result = response.Result;
            this.Error = response.Error;
        }

        /// <summary>
        /// Method that parses result of the read operation from response message.
        /// </summary>
        /// <returns>Resulted SWVersion as string.</returns>
        public string ParseReadResult()
        {
            // A Result that is null or isn't an object throws.
            string resultStr = this.Result.ToString();
            JObject o = JObject.Parse(resultStr);
            // The return value is null when the "SwVersion" key is missing.
            return (string) o.SelectToken("SwVersion");
        }
    }
}
