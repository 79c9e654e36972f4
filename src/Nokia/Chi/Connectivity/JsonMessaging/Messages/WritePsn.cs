namespace Nokia.Chi.Connectivity.JsonMessaging.Messages
{
    using Nokia.Chi.Connectivity.ProtocolParsers.JsonRpc_20;

    /// <summary>
    /// Message class WritePsnMessage. 
    /// </summary>
    public class WritePsnMessage : JsonRpcRequest
    {
        /// <summary>
        /// Initializes a new instance of the WritePsnMessage class.
        /// </summary>
        public WritePsnMessage(string psn)
            : base()
        {
            // Pairs with GetPsnMessage. Both use the property name "Psn".
            Method = "WritePsn";
            Parameters = new WritePsnParameters(psn);
        }
    }

    /// <summary>
    /// Message class WritePsnParameters. 
    /// </summary>
    internal class WritePsnParameters
    {
        /// <summary>
        /// Initializes a new instance of the WritePsnParameters class.
        /// </summary>
        /// <param name="psn">PSN value.</param>
        public WritePsnParameters(string psn)
        {
            // The value is stored unchecked and sent exactly as given.
            Psn = psn;
        }

        /// <summary>
        /// Gets version number for the message.
        /// </summary>
        public int MessageVersion
        {
            get
            {
                // Serialized as MessageVersion 0.
                return 0;
            }
        }

        /// <summary>
        /// Gets or sets PSN value.
        /// </summary>
        public string Psn  { get; set; }
    }
}
