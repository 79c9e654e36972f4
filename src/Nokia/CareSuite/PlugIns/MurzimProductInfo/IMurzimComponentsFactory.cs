/*
 * Declares try-pattern creation of product information components, with one overload for an NCSD
 * source and one for a label source.
 */
using Nokia.CareSuite.ProductAdaptation;
using LabelInformation = Nokia.Murzim.Label.Label;
using NcsdInformation = Nokia.Murzim.Ncsd;

namespace Nokia.CareSuite.PlugIns.MurzimProductInfo
{
    internal interface IMurzimComponentsFactory
    {
        /// <summary>
        /// Following the Try convention, check the return value before using the out component.
        /// </summary>
        bool TryCreateProductInformationComponent(IMurzimNcsd murzimNcsd, out NcsdInformation.IMurzimNcsd murzimInformation);

        bool TryCreateProductInformationComponent(IMurzimLabel murzimLabel, out LabelInformation.IMurzimLabel murzimInformation);
    }
}
