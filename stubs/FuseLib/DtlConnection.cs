// Stand-in for the FUSE driver's DtlConnection COM class (FuseLib interop): one open connection
// to the simulated phone. It implements the interop's [ComImport] IDtlConnection as a managed class.
using System;

namespace FuseLib
{
    /// <summary>
    /// A connection that is attached to a connection identifier and then opened.
    /// </summary>
    public class DtlConnection : IDtlConnection
    {
        private DtlConnectionIdentifier identifier;
        private bool attached;
        private bool connected;

        /// <inheritdoc/>
        public void Attach(DtlConnectionIdentifier pIDtlConnectionIdentifier)
        {
            if (pIDtlConnectionIdentifier == null)
            {
                throw new ArgumentNullException("pIDtlConnectionIdentifier");
            }

            this.identifier = pIDtlConnectionIdentifier;
            this.attached = true;
        }

        /// <inheritdoc/>
        public void Detach()
        {
            this.connected = false;
            this.attached = false;
        }

        /// <inheritdoc/>
        public void ConnectToMedia()
        {
            if (!this.attached)
            {
                throw new InvalidOperationException("The connection is not attached.");
            }

            this.connected = true;
        }

        /// <inheritdoc/>
        public void DisconnectFromMedia()
        {
            this.connected = false;
        }

        /// <inheritdoc/>
        public string GetConfiguration()
        {
            if (!this.attached)
            {
                throw new InvalidOperationException("The connection is not attached.");
            }

            return this.identifier.Configuration;
        }

        /// <summary>
        /// Gets the identifier the connection was attached to.
        /// </summary>
        public DtlConnectionIdentifier GetConnectionIdentifier()
        {
            return this.identifier;
        }

        /// <summary>
        /// Gets whether the connection is open.
        /// </summary>
        internal bool IsConnected
        {
            get { return this.connected; }
        }
    }
}
