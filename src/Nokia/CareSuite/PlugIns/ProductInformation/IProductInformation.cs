namespace Nokia.CareSuite.PlugIns.ProductInformation
{
    /// <summary>
    /// The product information service that the software-update policy is composed with.
    /// </summary>
    public interface IProductInformation
    {
    }
}
