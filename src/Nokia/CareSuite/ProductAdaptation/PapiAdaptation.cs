/*
 * Tells whether the product on one FUSE connection is present and turns presence changes on that
 * connection into ConnectionInvalidated. Each query resolves the connection id anew through the
 * connection services and reads presence, so nothing about the product is cached. The presence
 * handler is hooked in the constructor and filters by connection id and by the suppression flag.
 * GetProduct builds a fresh Product for the id on every call.
 */
using System;
using FuseLib;
using Nokia.ProductApi.Product;

namespace Nokia.CareSuite.ProductAdaptation
{
    /// <summary>
    /// The Papi adaptation the program creates for a Product API product on a FUSE connection: it
    /// hands out the product and tells when the product comes or goes.
    /// </summary>
    [CLSCompliant(false)]
    public sealed class PapiAdaptation : IPapi
    {
        private readonly string connectionId;
        private readonly IConnectionServices connectionServices;
        private readonly ProductPresence productPresence;
        /// <summary>
        /// While true, presence changes are dropped rather than queued, so resuming raises nothing
        /// for changes that came in meanwhile.
        /// </summary>
        private bool suppressConnectionEvents;

        /// <summary>
        /// Initializes a new instance of the <see cref="PapiAdaptation"/> class.
        /// </summary>
        /// <param name="connectionId">The id (Guid text) of the product's connection.</param>
        public PapiAdaptation(string connectionId)
            : this(connectionId, new ConnectionServices(), new Detection().ProductPresence)
        {
        }

        internal PapiAdaptation(string connectionId, IConnectionServices connectionServices, ProductPresence productPresence)
        {
            if (connectionId == null)
            {
                throw new ArgumentNullException("connectionId");
            }

            this.connectionId = connectionId;
            this.connectionServices = connectionServices;
            this.productPresence = productPresence;
            // Registration for presence events needs a resolved identifier. When the id does not
            // resolve, no registration is made, yet the handler below is hooked either way.
            DtlConnectionIdentifier identifier = this.connectionServices.GetConnectionIdentifier(connectionId);
            if (identifier != null)
            {
                this.productPresence.RegisterToProductPresenceEvents(identifier);
            }

            this.productPresence.OnProductPresenceChanged += this.HandleProductPresenceChanged;
        }

        /// <inheritdoc />
        public event EventHandler<ConnectionInvalidatedEventArgs> ConnectionInvalidated;

        /// <inheritdoc />
        public bool IsProductConnected
        {
            get
            {
                DtlConnectionIdentifier identifier = this.connectionServices.GetConnectionIdentifier(this.connectionId);
                // False when the id no longer resolves, as well as for every presence state other
                // than present.
                return identifier != null
                    && this.productPresence.ReadProductPresence(identifier) == EnumDtlProductPresenceState.eDtlProductStatePresent;
            }
        }

        /// <inheritdoc />
        public IProduct GetProduct()
        {
            return new Product(this.connectionId);
        }

        /// <inheritdoc />
        public void SuppressConnectionEvents(bool suppress)
        {
            this.suppressConnectionEvents = suppress;
        }

        private void HandleProductPresenceChanged(DtlConnectionIdentifier identifier, EnumDtlProductPresenceState presenceState)
        {
            EventHandler<ConnectionInvalidatedEventArgs> handler = this.ConnectionInvalidated;
            // Events for other connections, events while suppressed and events with no subscribers
            // end here. The handler is copied first so an unsubscribe cannot null it between the
            // check and the call.
            if (identifier == null || identifier.Guid != this.connectionId || this.suppressConnectionEvents || handler == null)
            {
                return;
            }

            // Only the present state maps to true; any other state is reported as a lost
            // connection.
            handler(this, new ConnectionInvalidatedEventArgs(presenceState == EnumDtlProductPresenceState.eDtlProductStatePresent));
        }
    }
}
