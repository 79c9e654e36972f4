// Stand-in for the FUSE driver's DtlMessaging COM class and its IConnectionReservation
// (FuseLib interop): sends frames over a connection to the simulated phone and delivers its
// replies. It implements the interop's [ComImport] IDtlMessaging as a managed class.
using System;
using System.Collections.Generic;

namespace FuseLib
{
    /// <summary>
    /// Handles one received message (one frame).
    /// </summary>
    public delegate void DtlMessageReceivedEventHandler(byte[] message);

    /// <summary>
    /// Reservation of a connection for one client.
    /// </summary>
    public enum EnumConnectionReservationState
    {
        /// <summary>Every client may send.</summary>
        STATE_RELEASED = 0,

        /// <summary>Only senders with the reservation key may send.</summary>
        STATE_EXCLUSIVE = 1,
    }

    /// <summary>
    /// Reserves the connection of a messaging object.
    /// </summary>
    public interface IConnectionReservation
    {
        /// <summary>Gets or sets the key that an exclusive reservation is made with.</summary>
        string ReservationKey { get; set; }

        /// <summary>Reserves the connection with the key, or releases it.</summary>
        void SetReservationState(EnumConnectionReservationState state);
    }

    /// <summary>
    /// Message transfer over one connection.
    /// </summary>
    public class DtlMessaging : IDtlMessaging, IConnectionReservation
    {
        private DtlConnection connection;

        /// <inheritdoc/>
        public string ReservationKey { get; set; }

        /// <inheritdoc/>
        public void SetReservationState(EnumConnectionReservationState state)
        {
            DtlConnectionIdentifier identifier = this.OpenConnection().GetConnectionIdentifier();
            identifier.ReservedBy = state == EnumConnectionReservationState.STATE_EXCLUSIVE ? this.ReservationKey : null;
        }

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
        /// <param name="message">The message.</param>
        /// <param name="reservationKey">The sender's key, needed while the connection is
        /// reserved; null for none.</param>
        /// <exception cref="InvalidOperationException">No open connection, or the connection is
        /// reserved with another key.</exception>
        public void SendMessage(byte[] message, string reservationKey)
        {
            DtlConnectionIdentifier identifier = this.OpenConnection().GetConnectionIdentifier();
            if (identifier.ReservedBy != null && identifier.ReservedBy != reservationKey)
            {
                throw new InvalidOperationException("The connection is reserved by another client.");
            }

            IList<byte[]> replies = identifier.Phone.Handle(identifier.Channel, message);
            DtlMessageReceivedEventHandler handler = this.OnMessageReceived;
            if (replies != null && handler != null)
            {
                foreach (byte[] reply in replies)
                {
                    handler(reply);
                }
            }
        }

        private DtlConnection OpenConnection()
        {
            if (this.connection == null || !this.connection.IsConnected)
            {
                throw new InvalidOperationException("The connection is not open.");
            }

            return this.connection;
        }
    }
}
