/*
 * Builds the NCSD or label information component over a phone's connection, but only when the
 * given adaptation reports the product both connected and ready; otherwise the out value is null
 * and the method returns false. A null adaptation throws instead of returning false.
 */
namespace Nokia.CareSuite.PlugIns.MurzimProductInfo
{
    using System;
    using Nokia.CareSuite.ProductAdaptation;
    using LabelInformation = Nokia.Murzim.Label.Label;
    using NcsdInformation = Nokia.Murzim.Ncsd;

    /// <summary>
    /// Creates the information components on the phone's connection, when the phone runs the
    /// software the component talks to.
    /// </summary>
    internal class MurzimComponentsFactory : IMurzimComponentsFactory
    {
        /// <inheritdoc />
        public bool TryCreateProductInformationComponent(IMurzimNcsd murzimNcsd, out NcsdInformation.IMurzimNcsd murzimInformation)
        {
            if (murzimNcsd == null)
            {
                throw new ArgumentNullException("murzimNcsd");
            }

            // Both flags must hold. A phone that is connected but not ready, or ready but not
            // connected, gets no component, and GetConnection is not called then.
            murzimInformation = murzimNcsd.IsProductConnected && murzimNcsd.IsReady
                ? NcsdInformation.MurzimNcsd.CreateInstance(murzimNcsd.GetConnection())
                : null;
            return murzimInformation != null;
        }

        /// <inheritdoc />
        public bool TryCreateProductInformationComponent(IMurzimLabel murzimLabel, out LabelInformation.IMurzimLabel murzimInformation)
        {
            if (murzimLabel == null)
            {
                throw new ArgumentNullException("murzimLabel");
            }

            murzimInformation = murzimLabel.IsProductConnected && murzimLabel.IsReady
                ? LabelInformation.MurzimLabel.CreateInstance(murzimLabel.GetConnection())
                : null;
            return murzimInformation != null;
        }
    }
}
