/*
 * Builds the product-information and CDMA-information components. The Create methods wrap whatever
 * connection they are given. The TryCreate methods first check the product: they throw on a null
 * argument, and return false with a null out value unless the product is both connected and ready.
 * Only then do they open its connection and return true.
 */
namespace Nokia.CareSuite.PlugIns.WezenCdmaProductInfo
{
    using System;
    using Nokia.CareSuite.ProductAdaptation;
    using Nokia.Wezen.Connectivity;
    using Nokia.Wezen.Product.CdmaInformation;
    using Nokia.Wezen.Product.Information;

    /// <summary>
    /// Concrete wezen component factory.
    /// </summary>
    internal class WezenComponentsFactory : IWezenComponentsFactory
    {
        /// <inheritdoc />
        public IWezenInformation CreateProductInformationComponent(IWezenConnection wezenConnection)
        {
            return WezenInformation.CreateInstance(wezenConnection);
        }

        /// <inheritdoc />
        public bool TryCreateProductInformationComponent(IWezen wezen, out IWezenInformation wezenInformation)
        {
            if (wezen == null)
            {
                throw new ArgumentNullException("wezen");
            }

            // If either flag is false, the method returns false before GetConnection is called, so
            // no connection is requested for a product that is absent or busy.
            if (!wezen.IsProductConnected || !wezen.IsReady)
            {
                wezenInformation = null;
                return false;
            }

            wezenInformation = WezenInformation.CreateInstance(wezen.GetConnection());
            return true;
        }

        /// <inheritdoc />
        public IWezenCdmaInformation CreateCdmaInformationComponent(IWezenConnection wezenConnection)
        {
            return WezenCdmaInformation.CreateInstance(wezenConnection);
        }

        /// <inheritdoc />
        public bool TryCreateCdmaInformationComponent(IWezen wezen, out IWezenCdmaInformation wezenCdmaInformation)
        {
            // Uses the same null check and readiness rule as TryCreateProductInformationComponent,
            // for the CDMA component.
            if (wezen == null)
            {
                throw new ArgumentNullException("wezen");
            }

            if (!wezen.IsProductConnected || !wezen.IsReady)
            {
                wezenCdmaInformation = null;
                return false;
            }

            wezenCdmaInformation = WezenCdmaInformation.CreateInstance(wezen.GetConnection());
            return true;
        }
    }
}
