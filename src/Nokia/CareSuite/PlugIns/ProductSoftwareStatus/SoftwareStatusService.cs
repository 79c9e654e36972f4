using System;
using Nokia.CareSuite.ProductSoftwareStatus;

namespace Nokia.CareSuite.PlugIns.ProductSoftwareStatus
{
    /// <summary>
    /// Holds the software status of the connected product; whoever compares the product's
    /// software sets it, and the views hear of each change.
    /// </summary>
    public sealed class SoftwareStatusService : IProductSoftwareStatus
    {
        private readonly object syncObject = new object();
        private SoftwareStatus status = SoftwareStatus.NotAvailable;

        /// <inheritdoc />
        public event EventHandler StatusChanged;

        /// <inheritdoc />
        public SoftwareStatus Status
        {
            get
            {
                lock (this.syncObject)
                {
                    return this.status;
                }
            }
        }

        /// <summary>
        /// Sets the status; a different value raises <see cref="StatusChanged"/>.
        /// </summary>
        /// <param name="newStatus">The new status.</param>
        public void SetStatus(SoftwareStatus newStatus)
        {
            lock (this.syncObject)
            {
                if (this.status == newStatus)
                {
                    return;
                }

                this.status = newStatus;
            }

            EventHandler handler = this.StatusChanged;
            if (handler != null)
            {
                handler(this, EventArgs.Empty);
            }
        }
    }
}
