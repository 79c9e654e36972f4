using Newtonsoft.Json;

namespace Nokia.Murzim.Connectivity.ProtocolParsers.JsonRpc_20
{
    /// <summary>
    /// A JSON-RPC 2.0 request: {"jsonrpc":"2.0","method":...,"params":...,"id":...}.
    /// </summary>
    public class JsonRpcRequest
    {
        /// <summary>
        /// Creates a request for the method; Json.NET also builds requests read from text through
        /// this constructor.
        /// </summary>
        /// <param name="method">The name of the method to call.</param>
        public JsonRpcRequest(string method)
        {
            this.Method = method;
        }

        /// <summary>
        /// The protocol version, always "2.0".
        /// </summary>
        [JsonProperty(PropertyName = "jsonrpc")]
        public string JsonRpc
        {
            get { return "2.0"; }
        }

        /// <summary>
        /// The name of the method to call.
        /// </summary>
        [JsonProperty(PropertyName = "method")]
        public string Method { get; set; }

        /// <summary>
        /// The parameters object; left out of the text when null.
        /// </summary>
        [JsonProperty(PropertyName = "params", NullValueHandling = NullValueHandling.Ignore)]
        public object Parameters { get; set; }

        /// <summary>
        /// The id that the response repeats.
        /// </summary>
        [JsonProperty(PropertyName = "id")]
        public object Id { get; set; }
    }
}
