namespace Nokia.CareSuite.PlugIns.ProductInformation
{
    /// <summary>
    /// Orders two software versions.
    /// </summary>
    public interface ISoftwareVersionComparer
    {
        /// <summary>
        /// Compares two software versions.
        /// </summary>
        /// <param name="software1">Comparison base version.</param>
        /// <param name="software2">The comparable version.</param>
        /// <returns>Which one is newer, or Invalid when they cannot be compared.</returns>
        SoftwareVersionComparisonResult Compare(string software1, string software2);
    }
}
