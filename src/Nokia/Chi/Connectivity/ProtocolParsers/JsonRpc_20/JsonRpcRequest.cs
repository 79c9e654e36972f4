using Newtonsoft.Json;

namespace Nokia.Chi.Connectivity.ProtocolParsers.JsonRpc_20
{
    /// <summary>
    /// A JSON-RPC 2.0 request: {"jsonrpc":"2.0","method":…,"params":…,"id":n}.
    /// </summary>
    public class JsonRpcRequest
    {
        /// <summary>
        /// Gets the protocol version, always "2.0".
        /// </summary>
        [JsonProperty("jsonrpc", Order = 0)]
        public string JsonRpc
        {
            get { return "2.0"; }
        }

        /// <summary>
        /// Gets or sets the name of the method the device runs.
        /// </summary>
        [JsonProperty("method", Order = 1)]
        public string Method { get; set; }

        /// <summary>
        /// Gets or sets the parameter object; its public properties become the "params" members.
        /// </summary>
        [JsonProperty("params", Order = 2, NullValueHandling = NullValueHandling.Ignore)]
        public object Parameters { get; set; }

        /// <summary>
        /// Gets or sets the id that the reply carries back.
        /// </summary>
        [JsonProperty("id", Order = 3)]
        public int Id { get; set; }
    }
}
