/*
 * Reads the product type, product code and software version of the product obtained through the
 * injected IPapi, and is exported through MEF under the "PAPI" adaptation. Each method asks IPapi
 * for the product again on every call and walks
 * ProductInformation.ProductDetection.ProductDetectionInformation. A COMException is logged as a
 * warning and rethrown as a ProductInformationException that keeps the original as its inner
 * exception.
 */
namespace Nokia.CareSuite.PlugIns.ProductInformation {
    using System;
    using System.ComponentModel.Composition;
    using System.Runtime.InteropServices;
    using Nokia.CareSuite.Diagnostics;
    using Nokia.CareSuite.ProductAdaptation;
    using Nokia.ProductApi.Product;

    /// <summary>
    /// Represents a PAPI product information reader.
    /// </summary>
    [Export(typeof(IProductInformationReader))]
    [ExportMetadata("Adaptation", "PAPI")]
    public sealed class PapiProductInformationReader : IProductInformationReader {
        /// <summary>
        /// Set once by the importing constructor and shared by all three reads.
        /// </summary>
        private readonly IPapi papi;

        /// <summary>
        /// Initializes a new instance of the <see cref="PapiProductInformationReader"/> class.
        /// </summary>
        /// <param name="papi">The product adaptation.</param>
        [ImportingConstructor]
        [CLSCompliant(false)]
        public PapiProductInformationReader(IPapi papi) {
            this.papi = papi;
        }

        string IProductInformationReader.GetProductType() {
            // GetProduct runs outside the try, so exceptions it raises reach the caller unwrapped.
            var product = this.papi.GetProduct();
            try {
                return product.ProductInformation.ProductDetection.ProductDetectionInformation.Type;
            } catch (COMException ex) {
                Tracer<PapiProductInformationReader>.WriteWarning(ex);
                throw new ProductInformationException("Reading product type failed.", ex);
            }
        }

        string IProductInformationReader.GetProductCode() {
            var product = this.papi.GetProduct();
            try {
                // ProductCode is read through the IProductDetectionInformation3 interface, so the
                // object is cast first. A failed cast throws InvalidCastException, which the catch
                // below does not handle.
                var productDetectionInformation = (Nokia.ProductApi.ProductInformation.IProductDetectionInformation3)product.ProductInformation.ProductDetection.ProductDetectionInformation;
                return productDetectionInformation.ProductCode;
            } catch (COMException ex) {
                Tracer<PapiProductInformationReader>.WriteWarning(ex);
                throw new ProductInformationException("Reading product code failed.", ex);
            }
        }

        string IProductInformationReader.GetSoftwareVersion() {
            var product = this.papi.GetProduct();
            try {
                var detectionInformation = (Nokia.ProductApi.ProductInformation.IProductDetectionInformation3)product.ProductInformation.ProductDetection.ProductDetectionInformation;
                // If the parsed version throws ArgumentException, the raw SwVersion string is
                // returned instead of an error. A COMException from either property still reaches
                // the outer catch.
                try {
                    return detectionInformation.SwVersionParsed;
                } catch (ArgumentException ex1) {
                    Tracer<PapiProductInformationReader>.WriteWarning(ex1);
                    return detectionInformation.SwVersion;
                }
            } catch (COMException ex2) {
                Tracer<PapiProductInformationReader>.WriteWarning(ex2);
                throw new ProductInformationException("Reading software version failed.", ex2);
            }
        }
    }
}
