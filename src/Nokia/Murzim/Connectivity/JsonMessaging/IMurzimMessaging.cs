using System;
using Nokia.Connectivity.Messaging.Messages;
using Nokia.Murzim.Connectivity.ProtocolParsers.JsonRpc_20;

namespace Nokia.Murzim.Connectivity.JsonMessaging
{
    /// <summary>
    /// Interface used for messaging communications with a Murzim connection. Preferably called only by executables.
    /// </summary>
    public interface IMurzimMessaging : IInitializable, IReleasable
    {

        /// <summary>
        /// Sends a request and retrieves a response.
        /// </summary>
        /// <param name="request">The request.</param>
        /// <param name="timeSpan">The time-out to wait for the response.</param>
        /// <returns>The response.</returns>
        JsonRpcResponse SendAndReceive(JsonRpcRequest request, TimeSpan timeSpan);

        /// <summary>
        /// Sends a request.
        /// </summary>
        /// <param name="request">The request.</param>
        /// <param name="timeSpan">The time-out to wait for the response.</param>
        void Send(JsonRpcRequest request, TimeSpan timeSpan);

        /// <summary>
        /// Sends a request.
        /// </summary>
        /// <param name="request">The request.</param>
        /// <param name="timeSpan">The time-out to wait for the response.</param>
        void Send(RawMessage request, TimeSpan timeSpan);
    }
}
