/*
 * Supplies the ISoftwareUpdatePolicy through MEF and is built with an imported
 * IProductInformation; both checks grant permission without looking at any input.
 */
using System;
using System.ComponentModel.Composition;
using Nokia.CareSuite.PlugIns.Policy;
using Nokia.CareSuite.PlugIns.ProductInformation;

namespace Nokia.CareSuite.PlugIns.PolicyForInternal
{
    [Export(typeof(ISoftwareUpdatePolicy))]
    public sealed class SoftwareUpdatePolicy : ISoftwareUpdatePolicy
    {
        private readonly IProductInformation productInformation;

        [ImportingConstructor]
        public SoftwareUpdatePolicy(
            IProductInformation productInformation)
        {
            // Rejecting null here means the stored field is never null once construction succeeds.
            if (productInformation == null)
            {
                throw new ArgumentNullException("productInformation");
            }

            this.productInformation = productInformation;
        }

        #region ISoftwareUpdatePolicy members

        public bool CanUseDataPackage(string productSoftwareVersion, string packageSoftwareVersion)
        {
            // Both version strings are ignored, so any pairing of versions is accepted, including
            // null or empty ones.
            return true;
        }

        public bool CanUseUnsecureProgramming()
        {
            return true;
        }

        #endregion
    }
}
