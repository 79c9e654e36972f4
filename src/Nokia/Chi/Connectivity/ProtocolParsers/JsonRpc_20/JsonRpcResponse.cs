using Newtonsoft.Json;

namespace Nokia.Chi.Connectivity.ProtocolParsers.JsonRpc_20
{
    /// <summary>
    /// A JSON-RPC 2.0 reply: {"jsonrpc":"2.0","result":…,"id":n} or
    /// {"jsonrpc":"2.0","error":{"code":…,"message":…},"id":n}.
    /// </summary>
    public class JsonRpcResponse
    {
        /// <summary>
        /// Gets or sets the id of the request this reply answers.
        /// </summary>
        [JsonProperty("id")]
        public object Id { get; set; }

        /// <summary>
        /// Gets or sets the result (parsed JSON), null when the reply is an error.
        /// </summary>
        [JsonProperty("result")]
        public object Result { get; set; }

        /// <summary>
        /// Gets or sets the error object (parsed JSON with "code" and "message"), null on success.
        /// </summary>
        [JsonProperty("error")]
        public object Error { get; set; }
    }
}
