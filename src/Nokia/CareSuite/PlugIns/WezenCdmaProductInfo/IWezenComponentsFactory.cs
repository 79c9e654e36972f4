/*
 * Builds product information and CDMA information components in two ways. The Create methods take
 * a connection and return the component. The Try methods take an IWezen and report success as a
 * bool, with the component in an out parameter.
 */
using Nokia.CareSuite.ProductAdaptation;
using Nokia.Wezen.Connectivity;
using Nokia.Wezen.Product.CdmaInformation;
using Nokia.Wezen.Product.Information;

namespace Nokia.CareSuite.PlugIns.WezenCdmaProductInfo
{
    interface IWezenComponentsFactory
    {
        IWezenInformation CreateProductInformationComponent(IWezenConnection wezenConnection);

        bool TryCreateProductInformationComponent(IWezen wezen, out IWezenInformation wezenInformation);

        IWezenCdmaInformation CreateCdmaInformationComponent(IWezenConnection wezenConnection);
        bool TryCreateCdmaInformationComponent(IWezen wezen, out IWezenCdmaInformation wezenCdmaInformation);
    }
}
