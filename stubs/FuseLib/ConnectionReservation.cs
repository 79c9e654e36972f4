// Stand-in for the FUSE driver's connection reservation (FuseLib interop: IConnectionReservation,
// implemented by the DtlMessaging COM class). It keeps the key and the state the caller sets.
namespace FuseLib
{
    /// <summary>
    /// The reservation states of a connection.
    /// </summary>
    public enum EnumConnectionReservationState
    {
        /// <summary>Nobody holds the connection.</summary>
        STATE_RELEASED = 0,

        /// <summary>The holder of the reservation key uses the connection alone.</summary>
        STATE_EXCLUSIVE = 1,
    }

    /// <summary>
    /// Reserves a connection for the holder of a key.
    /// </summary>
    public interface IConnectionReservation
    {
        /// <summary>
        /// Gets or sets the key of the reservation.
        /// </summary>
        string ReservationKey { get; set; }

        /// <summary>
        /// Takes or gives back the reservation.
        /// </summary>
        void SetReservationState(EnumConnectionReservationState state);
    }

    /// <summary>
    /// The reservation of the messaging object's connection.
    /// </summary>
    public partial class DtlMessaging : IConnectionReservation
    {
        /// <inheritdoc/>
        public string ReservationKey { get; set; }

        /// <summary>
        /// Gets the state last set.
        /// </summary>
        public EnumConnectionReservationState ReservationState { get; private set; }

        /// <inheritdoc/>
        public void SetReservationState(EnumConnectionReservationState state)
        {
            this.ReservationState = state;
        }
    }
}
