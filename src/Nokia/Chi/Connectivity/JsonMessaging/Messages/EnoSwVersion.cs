namespace Nokia.Chi.Connectivity.JsonMessaging.Messages
{
    using Newtonsoft.Json.Linq;
    using Nokia.Chi.Connectivity.ProtocolParsers.JsonRpc_20;

    /// <summary>
    /// Message class GetENOSwVersionMessage.
    /// </summary>
    public class GetEnoSwVersionMessage : JsonRpcRequest
    {
        /// <summary>
        /// Initializes a new instance of the GetENOSwVersionMessage class.
        /// </summary>
        public GetEnoSwVersionMessage()
            : base()
        {
            // The device method name must match the phone's handler exactly.
            Method = "ReadEnoSwVersion";
            Parameters = new GetEnoSwVersionParameters();
        }
    }

    /// <summary>
    /// Parameter class for reading eno sw version.
    /// </summary>
    internal class GetEnoSwVersionParameters
    {
        /// <summary>
        /// Initializes a new instance of the GetENOSwVersionParameters class.
        /// </summary>
        public GetEnoSwVersionParameters()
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
    /// Message class GetENOSwVersionResponse.
    /// </summary>
    public class GetEnoSwVersionResponse : JsonRpcResponse
    {
        /// <summary>
        /// Initializes a new instance of the GetENOSwVersionResponse class.
        /// </summary>
        /// <param name="response">Read json RPC response.</param>
        public GetEnoSwVersionResponse(JsonRpcResponse response)
        {
            // Copies the generic response so that typed parsing can run on it.
            this.Id = response.Id;
            this.Result = response.Result;
            this.Error = response.Error;
        }

        /// <summary>
        /// Method that parses result of the read operation from response message.
        /// </summary>
        /// <returns>Resulted ENO sw version as string.</returns>
        public string ParseReadResult()
        {
            // A Result that is null or isn't an object throws here.
            string resultStr = this.Result.ToString();
            JObject o = JObject.Parse(resultStr);
            // The return value is null when the "EnoSwVersion" key is missing.
            return (string) o.SelectToken("EnoSwVersion");
        }
    }
}
