namespace Nokia.CareSuite.PlugIns.ProductInformation
{
    /// <summary>
    /// The result of comparing two software versions.
    /// </summary>
    public enum SoftwareVersionComparisonResult
    {
        /// <summary>
        /// The versions cannot be compared.
        /// </summary>
        Invalid,

        /// <summary>
        /// The first version is newer.
        /// </summary>
        FirstIsBetter,

        /// <summary>
        /// The second version is newer.
        /// </summary>
        SecondIsBetter,

        /// <summary>
        /// The versions are equal.
        /// </summary>
        AreEqual,
    }
}
