using System.Resources;
using Nokia.CareSuite.ProductSoftwareStatus;

namespace Nokia.CareSuite.PlugIns.ProductSoftwareStatus
{
    /// <summary>
    /// The software status row of a product info view, from the view's resources: the row is named
    /// by the string SoftwareStatus, and its text is the string named after the status, such as
    /// SoftwareStatus_UpToDate.
    /// </summary>
    public static class SoftwareStatusRow
    {
        /// <summary>
        /// Creates the row of the given status.
        /// </summary>
        /// <param name="resources">The view's resources.</param>
        /// <param name="status">The software status.</param>
        /// <returns>The row.</returns>
        public static ProductInfoItem Create(ResourceManager resources, SoftwareStatus status)
        {
            return new ProductInfoItem(resources.GetString("SoftwareStatus"), resources.GetString("SoftwareStatus_" + status), null);
        }
    }
}
