using System;
using FuseLib;
using Nokia.Wezen.Connectivity;

namespace Nokia.CareSuite.ProductAdaptation
{
    /// <summary>
    /// The Wezen adaptation the program creates for a Wezen product on a FUSE connection: its state
    /// follows the product's presence on that connection.
    /// </summary>
    [CLSCompliant(false)]
    public sealed class WezenAdaptation : IWezen
    {
        private readonly IConnectionServices connectionServices;
        private readonly ProductPresence productPresence;
        private WezenState state;

        /// <summary>
        /// Initializes a new instance of the <see cref="WezenAdaptation"/> class.
        /// </summary>
        /// <param name="connectionId">The id (Guid text) of the product's connection.</param>
        public WezenAdaptation(string connectionId)
            : this(connectionId, new ConnectionServices(), new Detection().ProductPresence)
        {
        }

        internal WezenAdaptation(string connectionId, IConnectionServices connectionServices, ProductPresence productPresence)
        {
            if (connectionId == null)
            {
                throw new ArgumentNullException("connectionId");
            }

            this.ConnectionId = connectionId;
            this.connectionServices = connectionServices;
            this.productPresence = productPresence;
            this.state = this.ReadState();
            DtlConnectionIdentifier identifier = this.connectionServices.GetConnectionIdentifier(connectionId);
            if (identifier != null)
            {
                this.productPresence.RegisterToProductPresenceEvents(identifier);
            }

            this.productPresence.OnProductPresenceChanged += this.HandleProductPresenceChanged;
        }

        /// <inheritdoc />
        public event EventHandler<WezenStateChangedEventArgs> StateChanged;

        /// <inheritdoc />
        public string ConnectionId { get; private set; }

        /// <inheritdoc />
        public bool IsProductConnected
        {
            get { return this.ReadState().IsProductConnected; }
        }

        /// <summary>
        /// Gets a value indicating whether the product answers; a present Wezen product does.
        /// </summary>
        public bool IsReady
        {
            get { return this.ReadState().IsReady; }
        }

        /// <inheritdoc />
        public IWezenConnection GetConnection()
        {
            return new WezenConnection(this.ConnectionId);
        }

        private WezenState ReadState()
        {
            DtlConnectionIdentifier identifier = this.connectionServices.GetConnectionIdentifier(this.ConnectionId);
            bool present = identifier != null
                && this.productPresence.ReadProductPresence(identifier) == EnumDtlProductPresenceState.eDtlProductStatePresent;
            return new WezenState(this.ConnectionId, present, present);
        }

        private void HandleProductPresenceChanged(DtlConnectionIdentifier identifier, EnumDtlProductPresenceState presenceState)
        {
            if (identifier == null || identifier.Guid != this.ConnectionId)
            {
                return;
            }

            WezenState oldState = this.state;
            this.state = this.ReadState();
            EventHandler<WezenStateChangedEventArgs> handler = this.StateChanged;
            if (handler != null)
            {
                handler(this, new WezenStateChangedEventArgs(oldState, this.state));
            }
        }
    }
}
