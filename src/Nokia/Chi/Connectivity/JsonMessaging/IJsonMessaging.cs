/*
 * Declares the JSON-RPC exchanges with a device: send and wait for the reply, send without
 * returning it, wait for a reply alone, or pass raw strings.
 */
namespace Nokia.Chi.Connectivity.JsonMessaging
{
    using System;
    using Nokia.Chi.Connectivity.ProtocolParsers.JsonRpc_20;

    /// <summary>
    /// Defines a common interface for JsonMessaging.
    /// </summary>
    public interface IJsonMessaging : IInitializable, IReleasable
    {
        JsonRpcResponse Wait(TimeSpan timeSpan);

        JsonRpcResponse SendAndReceive(JsonRpcRequest req, TimeSpan timeSpan);
        void Send(JsonRpcRequest req, TimeSpan timeSpan);
        string SendSynchronous(string strdata, TimeSpan timeSpan);
        /// <summary>
        /// In JsonMessaging this overload keeps whatever send and receive timeouts the stream last
        /// had.
        /// </summary>
        string SendSynchronous(string strdata);
    }
}
