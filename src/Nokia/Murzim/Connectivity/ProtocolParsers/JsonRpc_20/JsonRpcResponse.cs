using Newtonsoft.Json;

namespace Nokia.Murzim.Connectivity.ProtocolParsers.JsonRpc_20
{
    /// <summary>
    /// A JSON-RPC 2.0 response: {"jsonrpc":"2.0","result":...,"id":...} on success,
    /// {"jsonrpc":"2.0","error":{"code":...,"message":...},"id":...} on failure.
    /// </summary>
    public class JsonRpcResponse
    {
        /// <summary>
        /// The protocol version, always "2.0".
        /// </summary>
        [JsonProperty(PropertyName = "jsonrpc")]
        public string JsonRpc
        {
            get { return "2.0"; }
        }

        /// <summary>
        /// The result on success, as Json.NET read it.
        /// </summary>
        [JsonProperty(PropertyName = "result", NullValueHandling = NullValueHandling.Ignore)]
        public object Result { get; set; }

        /// <summary>
        /// The error object on failure, as Json.NET read it.
        /// </summary>
        [JsonProperty(PropertyName = "error", NullValueHandling = NullValueHandling.Ignore)]
        public object Error { get; set; }

        /// <summary>
        /// The id of the request this response answers.
        /// </summary>
        [JsonProperty(PropertyName = "id")]
        public object Id { get; set; }
    }
}
