namespace Nokia.CareSuite.PlugIns.Policy
{
    /// <summary>
    /// Decides which software a product may be updated with.
    /// </summary>
    public interface ISoftwareUpdatePolicy
    {
        /// <summary>
        /// Tells whether a data package of the given software version may be used on a product
        /// that runs the given version.
        /// </summary>
        /// <param name="productSoftwareVersion">The product's software version.</param>
        /// <param name="packageSoftwareVersion">The package's software version.</param>
        /// <returns>True when the package may be used.</returns>
        bool CanUseDataPackage(string productSoftwareVersion, string packageSoftwareVersion);

        /// <summary>
        /// Tells whether unsecure programming is allowed.
        /// </summary>
        /// <returns>True when it is allowed.</returns>
        bool CanUseUnsecureProgramming();
    }
}
