// Part of the simulated phone (stand-in for a real phone): answers JSON-RPC 2.0 requests.
using System;
using System.Collections.Generic;
using System.Text;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace Stubs.Phone
{
    /// <summary>
    /// Answers one JSON-RPC method from its "params" (null when there are none) with the
    /// "result"; throws <see cref="JsonRpcErrorException"/> for an error reply.
    /// </summary>
    public delegate JToken JsonRpcHandler(JObject parameters);

    /// <summary>
    /// An error reply {"code":…,"message":…}.
    /// </summary>
    [Serializable]
    public class JsonRpcErrorException : Exception
    {
        /// <summary>
        /// Creates the error; keep commas and colons out of the message, as the callers split
        /// the error text on them.
        /// </summary>
        public JsonRpcErrorException(int code, string message)
            : base(message)
        {
            this.Code = code;
        }

        /// <summary>Gets the error code.</summary>
        public int Code { get; private set; }
    }

    /// <summary>
    /// Finds the handler for a request's method and builds the reply text (ASCII, one message).
    /// </summary>
    public sealed class JsonRpcDispatcher
    {
        /// <summary>JSON-RPC "Method not found".</summary>
        public const int MethodNotFound = -32601;

        /// <summary>Server error: the phone has no such value.</summary>
        public const int ValueNotAvailable = -32000;

        private readonly Dictionary<string, JsonRpcHandler> handlers = new Dictionary<string, JsonRpcHandler>();

        /// <summary>
        /// Adds the answer to one method.
        /// </summary>
        public void Register(string method, JsonRpcHandler handler)
        {
            this.handlers[method] = handler;
        }

        /// <summary>
        /// Answers a request; text that is no JSON-RPC request gets a parse error reply.
        /// </summary>
        internal byte[] Dispatch(byte[] message)
        {
            JObject reply = new JObject();
            reply["jsonrpc"] = "2.0";
            JToken id = JValue.CreateNull();
            try
            {
                JObject request = JObject.Parse(Encoding.ASCII.GetString(message));
                id = request["id"] ?? id;
                string method = (string)request["method"];
                JsonRpcHandler handler;
                if (method == null || !this.handlers.TryGetValue(method, out handler))
                {
                    throw new JsonRpcErrorException(MethodNotFound, "Method not found");
                }

                reply["result"] = handler(request["params"] as JObject) ?? new JObject();
            }
            catch (JsonReaderException)
            {
                reply["error"] = Error(-32700, "Parse error");
            }
            catch (JsonRpcErrorException e)
            {
                reply["error"] = Error(e.Code, e.Message);
            }

            reply["id"] = id;
            return Encoding.ASCII.GetBytes(reply.ToString(Formatting.None));
        }

        private static JObject Error(int code, string message)
        {
            JObject error = new JObject();
            error["code"] = code;
            error["message"] = message;
            return error;
        }
    }
}
