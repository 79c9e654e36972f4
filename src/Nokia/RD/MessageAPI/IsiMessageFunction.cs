using System;

namespace Nokia.RD.MessageAPI
{
    /// <summary>
    /// Describes the function of a message.  Whether it's a request, a response, or an indication.
    /// None means that it isn't documented who it can come from.
    /// </summary>
    [Serializable]
    public enum IsiMessageFunction
    {
        /// <summary>
        /// None means the sender of the message is not documented, not that it has no function.
        /// </summary>
        None,
        Request,
        Response,
        Indication,
        Notification
    }
}
