namespace Nokia.Chi.Connectivity.JsonMessaging.Messages
{
    using Nokia.Chi.Connectivity.ProtocolParsers.JsonRpc_20;

    /// <summary>
    /// Message class WriteBasicProductCodeMessage.
    /// </summary>
    public class WriteBasicProductCodeMessage : JsonRpcRequest
    {
        /// <summary>
        /// Initializes a new instance of the WriteBasicProductCodeMessage class.
        /// </summary>
        /// <param name="WriteBasicProductCode">Basic product code.</param>
        public WriteBasicProductCodeMessage(string WriteBasicProductCode)
            : base()
        {
            // Pairs with ReadBasicProductCodeMessage. Both use the key "BasicProductCode".
            Method = "WriteBasicProductCode";
            Parameters = new WriteBasicProductCodeParameters(WriteBasicProductCode);
        }
    }

    /// <summary>
    /// Parameter class for writing basic product code.
    /// </summary>
    internal class WriteBasicProductCodeParameters
    {
        /// <summary>
        /// Initializes a new instance of the WriteBasicProductCodeParameters class.
        /// </summary>
        /// <param name="basicProductCode">Basic product code.</param>
        public WriteBasicProductCodeParameters(string basicProductCode)
        {
            // The value is stored unchecked and serialized as the property BasicProductCode.
            BasicProductCode = basicProductCode;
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
        /// Gets or sets basic product code.
        /// </summary>
        public string BasicProductCode  { get; set; }
    }
}
