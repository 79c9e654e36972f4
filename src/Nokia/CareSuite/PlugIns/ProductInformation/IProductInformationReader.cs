namespace Nokia.CareSuite.PlugIns.ProductInformation
{
    /// <summary>
    /// Reads the identity of the connected product.
    /// </summary>
    public interface IProductInformationReader
    {
        /// <summary>
        /// Reads the product type (type designator).
        /// </summary>
        /// <exception cref="ProductInformationException">The product could not be read.</exception>
        string GetProductType();

        /// <summary>
        /// Reads the product code.
        /// </summary>
        /// <exception cref="ProductInformationException">The product could not be read.</exception>
        string GetProductCode();

        /// <summary>
        /// Reads the software version.
        /// </summary>
        /// <exception cref="ProductInformationException">The product could not be read.</exception>
        string GetSoftwareVersion();
    }
}
