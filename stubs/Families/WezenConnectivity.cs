// Stand-in for the Wezen product library's connectivity (Nokia.Wezen.Connectivity): a connection
// to the simulated phone, named by its connection id. Only the members the project calls.
namespace Nokia.Wezen.Connectivity
{
    using System;

    /// <summary>
    /// A connection to one Wezen product.
    /// </summary>
    public interface IWezenConnection
    {
        /// <summary>
        /// Gets the id of the connection.
        /// </summary>
        string ConnectionId { get; }
    }

    /// <summary>
    /// A connection to the simulated phone.
    /// </summary>
    public sealed class WezenConnection : IWezenConnection
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="WezenConnection"/> class.
        /// </summary>
        public WezenConnection(string connectionId)
        {
            if (connectionId == null)
            {
                throw new ArgumentNullException("connectionId");
            }

            this.ConnectionId = connectionId;
        }

        /// <inheritdoc />
        public string ConnectionId { get; private set; }
    }
}
