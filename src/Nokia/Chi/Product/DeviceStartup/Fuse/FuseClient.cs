using System;
using Nokia.Chi.Connectivity;
using Nokia.Chi.Connectivity.FuseAdaptation;
using FuseLib;

namespace Nokia.Chi.Product.DeviceStartup.Fuse
{
    /// <summary>
    /// The half of FuseClient that subscribes to the FUSE events and opens connections.
    /// </summary>
    partial class FuseClient
    {
        /// <summary>
        /// Subscribes to the connection and product presence events, so that a product that
        /// appears later releases the wait in eventWait.
        /// </summary>
        public void FuseClientRegister()
        {
            this.connectionServices.OnConnectionAdded += this.connectionServices_OnConnectionAdded;
            this.connectionServices.OnConnectionRemoved += this.connectionServices_OnConnectionRemoved;
            this.connectionServices.OnConnectionModified += this.connectionServices_OnConnectionModified;
            this.connectionServices.OnConnectionOrderChanged += this.connectionServices_OnConnectionOrderChanged;
            this.fuseProductPresence.OnProductPresenceChanged += this.fuseProductPresence_OnProductPresenceChanged;
            this.RegisterToProductPresences();
        }

        /// <summary>
        /// Opens a connection that this client keeps until ReleaseFuseConnection (used to read a
        /// connection's configuration).
        /// </summary>
        /// <param name="connectionIdentifier">The connection to open.</param>
        /// <returns>The Chi connection over it.</returns>
        public IChiConnection CreateFuseConnection(DtlConnectionIdentifier connectionIdentifier)
        {
            this.ReleaseFuseConnection();
            DtlConnection connection;
            IChiConnection chiConnection = this.CreateFuseConnection(connectionIdentifier, out connection);
            this.identifier = connectionIdentifier;
            this.dtlConnection = connection;
            this.myChiFuseConnection = (IChiFuseConnection)chiConnection;
            return chiConnection;
        }

        /// <summary>
        /// Opens a connection for the caller, who releases it.
        /// </summary>
        /// <param name="connectionIdentifier">The connection to open.</param>
        /// <param name="connection">The opened FUSE connection.</param>
        /// <returns>The Chi connection over it, initialized with this client's loader.</returns>
        public IChiConnection CreateFuseConnection(DtlConnectionIdentifier connectionIdentifier, out DtlConnection connection)
        {
            if (connectionIdentifier == null)
            {
                throw new ArgumentNullException("connectionIdentifier");
            }

            connection = new DtlConnection();
            connection.Attach(connectionIdentifier);
            connection.ConnectToMedia();

            IChiFuseConnection chiFuseConnection = ChiFuseConnection.CreateInstance(connection);
            chiFuseConnection.SetFuseLoader(this.fuseLoader);
            chiFuseConnection.Initialize();
            return (IChiConnection)chiFuseConnection;
        }
    }
}
