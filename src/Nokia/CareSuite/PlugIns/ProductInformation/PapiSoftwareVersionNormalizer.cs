namespace Nokia.CareSuite.PlugIns.ProductInformation {
    using System;
    using System.ComponentModel.Composition;
    using System.Runtime.InteropServices;
    using Nokia.CareSuite.Diagnostics;
    using Nokia.CareSuite.ProductAdaptation;
    using Nokia.ProductApi.Product;

    /// <summary>
    /// Represents a PAPI software version normalizer.
    /// </summary>
    [Export(typeof(ISoftwareVersionNormalizer))]
    [ExportMetadata("Adaptation", "PAPI")]
    public sealed class PapiSoftwareVersionNormalizer : ISoftwareVersionNormalizer {
        private readonly IPapi papi;

        /// <summary>
        /// Initializes a new instance of the <see cref="PapiSoftwareVersionNormalizer"/> class.
        /// </summary>
        /// <param name="papi">The product adaptation.</param>
        [ImportingConstructor]
        [CLSCompliant(false)]
        public PapiSoftwareVersionNormalizer(IPapi papi) {
            this.papi = papi;
        }

        /// <summary>
        /// Normalizes a software version.
        /// </summary>
        /// <param name="softwareVersion">The version to normalize.</param>
        /// <returns>The normalized version.</returns>
        public string Normalize(string softwareVersion) {
            var product = this.papi.GetProduct();
            try {
                // The cast to IProductDetection3 exposes ParseSwVersion; the result is the same
                // parsed form that GetSoftwareVersion tries first.
                var detection = (Nokia.ProductApi.ProductInformation.IProductDetection3)product.ProductInformation.ProductDetection;
                return detection.ParseSwVersion(softwareVersion);
            } catch (COMException ex) {
                Tracer<PapiSoftwareVersionNormalizer>.WriteError(ex);
                throw new ProductInformationException("Normalizing software version failed.", ex);
            }
        }
    }
}
