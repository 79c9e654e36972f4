// Stand-in for the FUSE driver's ConnectionServices COM class (FuseLib interop): the connections
// of the simulated phone that is plugged in (stubs/Phone/SimulatedPhone.cs).
using System.Collections.Generic;
using Stubs.Phone;

namespace FuseLib
{
    /// <summary>
    /// The configured connections and their events.
    /// </summary>
    public interface IConnectionServices
    {
        /// <summary>Raised when a connection is added.</summary>
        event _IConnectionServicesEvents_OnConnectionAddedEventHandler OnConnectionAdded;

        /// <summary>Raised when a connection is removed.</summary>
        event _IConnectionServicesEvents_OnConnectionRemovedEventHandler OnConnectionRemoved;

        /// <summary>Raised when a connection's settings change.</summary>
        event _IConnectionServicesEvents_OnConnectionModifiedEventHandler OnConnectionModified;

        /// <summary>Raised when the order of the connections changes.</summary>
        event _IConnectionServicesEvents_OnConnectionOrderChangedEventHandler OnConnectionOrderChanged;

        /// <summary>Gets the connections, indexed from 1.</summary>
        ConnectionIdentifiers ConnectionIdentifiers { get; }

        /// <summary>Finds a connection by its Guid text, null if there is none.</summary>
        DtlConnectionIdentifier GetConnectionIdentifier(string guid);
    }

    /// <summary>
    /// The connections of the simulated phone named by the profile variable, when there is one.
    /// The list changes only when another profile is named, and raises no events.
    /// </summary>
    public class ConnectionServices : IConnectionServices
    {
        /// <inheritdoc/>
        public event _IConnectionServicesEvents_OnConnectionAddedEventHandler OnConnectionAdded;

        /// <inheritdoc/>
        public event _IConnectionServicesEvents_OnConnectionRemovedEventHandler OnConnectionRemoved;

        /// <inheritdoc/>
        public event _IConnectionServicesEvents_OnConnectionModifiedEventHandler OnConnectionModified;

        /// <inheritdoc/>
        public event _IConnectionServicesEvents_OnConnectionOrderChangedEventHandler OnConnectionOrderChanged;

        /// <inheritdoc/>
        public ConnectionIdentifiers ConnectionIdentifiers
        {
            get
            {
                SimulatedPhone phone = SimulatedPhone.Current;
                return new ConnectionIdentifiers(phone == null ? new List<DtlConnectionIdentifier>() : phone.Connections);
            }
        }

        /// <inheritdoc/>
        public DtlConnectionIdentifier GetConnectionIdentifier(string guid)
        {
            ConnectionIdentifiers identifiers = this.ConnectionIdentifiers;
            for (int i = 1; i <= identifiers.Count; i++)
            {
                if (identifiers[i].Guid == guid)
                {
                    return identifiers[i];
                }
            }

            return null;
        }
    }

    /// <summary>
    /// A list of connections, indexed from 1 as in COM collections.
    /// </summary>
    public class ConnectionIdentifiers
    {
        private readonly List<DtlConnectionIdentifier> items;

        internal ConnectionIdentifiers(IList<DtlConnectionIdentifier> items)
        {
            this.items = new List<DtlConnectionIdentifier>(items);
        }

        /// <summary>Gets the number of connections.</summary>
        public int Count
        {
            get { return this.items.Count; }
        }

        /// <summary>Gets a connection by its 1-based position.</summary>
        public DtlConnectionIdentifier this[int index]
        {
            get { return this.items[index - 1]; }
        }
    }

    /// <summary>
    /// Names one connection of the phone.
    /// </summary>
    public class DtlConnectionIdentifier
    {
        internal DtlConnectionIdentifier(SimulatedPhone phone, PhoneChannel channel, string friendlyName, string guid, string configuration)
        {
            this.Phone = phone;
            this.Channel = channel;
            this.FriendlyName = friendlyName;
            this.Guid = guid;
            this.Configuration = configuration;
        }

        /// <summary>Gets the name shown to a user.</summary>
        public string FriendlyName { get; private set; }

        /// <summary>Gets the connection's id as Guid text.</summary>
        public string Guid { get; private set; }

        internal string Configuration { get; private set; }

        internal SimulatedPhone Phone { get; private set; }

        internal PhoneChannel Channel { get; private set; }

        /// <summary>
        /// Gets or sets the key of the exclusive reservation, null when the connection is free.
        /// </summary>
        internal string ReservedBy { get; set; }
    }
}
