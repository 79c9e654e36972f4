namespace Nokia.CareSuite.ProductModeManagement
{
    /// <summary>
    /// The modes of a product reached through the Product API.
    /// </summary>
    public enum PapiProductMode
    {
        /// <summary>
        /// The mode could not be determined.
        /// </summary>
        Unknown,

        /// <summary>
        /// The normal mode a user runs the phone in.
        /// </summary>
        Normal,

        /// <summary>
        /// The local mode for service work.
        /// </summary>
        Local,

        /// <summary>
        /// The test mode.
        /// </summary>
        Test,
    }
}
