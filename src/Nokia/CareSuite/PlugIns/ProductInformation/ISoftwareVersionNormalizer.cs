namespace Nokia.CareSuite.PlugIns.ProductInformation
{
    /// <summary>
    /// Brings a software version into the form that versions are compared in.
    /// </summary>
    public interface ISoftwareVersionNormalizer
    {
        /// <summary>
        /// Normalizes a software version.
        /// </summary>
        /// <exception cref="ProductInformationException">The version could not be normalized.</exception>
        string Normalize(string softwareVersion);
    }
}
