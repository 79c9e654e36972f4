// Stand-in for the FUSE driver's DtlMessaging COM class (FuseLib interop): sends frames over a
// connection to the simulated phone and delivers its replies. It implements 035's [ComImport]
// IDtlMessaging as a managed class.
using System;

namespace FuseLib
{
    /// <summary>
    /// Handles one received message (one frame).
    /// </summary>
    public delegate void DtlMessageReceivedEventHandler(byte[] message);

    /// <summary>
    /// Message transfer over one connection.
    /// </summary>
    public partial class DtlMessaging : IDtlMessaging
    {
        private DtlConnection connection;

        /// <summary>
        /// Raised for every message that arrives from the phone.
        /// </summary>
        public event DtlMessageReceivedEventHandler OnMessageReceived;

        /// <inheritdoc/>
        public void SetDtlConnection(object pIUnknown)
        {
            DtlConnection dtlConnection = pIUnknown as DtlConnection;
            if (dtlConnection == null)
            {
                throw new ArgumentException("Not a DtlConnection.", "pIUnknown");
            }

            this.connection = dtlConnection;
        }

        /// <summary>
        /// Sends one message to the phone; its reply, if any, comes through
        /// <see cref="OnMessageReceived"/>.
        /// </summary>
        /// <exception cref="InvalidOperationException">No open connection.</exception>
        public void SendMessage(byte[] message)
        {
            if (this.connection == null || !this.connection.IsConnected)
            {
                throw new InvalidOperationException("The connection is not open.");
            }

            DtlConnectionIdentifier identifier = this.connection.GetConnectionIdentifier();
            byte[] reply = identifier.Phone.Handle(identifier.Channel, message);
            DtlMessageReceivedEventHandler handler = this.OnMessageReceived;
            if (reply != null && handler != null)
            {
                handler(reply);
            }
        }
    }
}
