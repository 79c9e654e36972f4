namespace Nokia.CareSuite.ProductSoftwareStatus
{
    /// <summary>
    /// How the product's software compares with the newest software available for it.
    /// </summary>
    public enum SoftwareStatus
    {
        /// <summary>
        /// No comparison could be made.
        /// </summary>
        NotAvailable,

        /// <summary>
        /// The product runs the newest software.
        /// </summary>
        UpToDate,

        /// <summary>
        /// Newer software is available.
        /// </summary>
        OutOfDate,

        /// <summary>
        /// The product's software cannot be updated.
        /// </summary>
        NotUpgradeable
    }
}
