/*
 * Compares two software version strings by passing them to the product's data package control and
 * mapping its enum result onto SoftwareVersionComparisonResult. The product comes from the
 * injected IPapi on each call, and its TaFramework is cast to ITaFramework8 to reach
 * TaDataPackageControl. Unlike the reader, this class never throws ProductInformationException: a
 * COMException is logged as an error and reported as Invalid.
 */
namespace Nokia.CareSuite.PlugIns.ProductInformation {
    using System;
    using System.ComponentModel.Composition;
    using System.Runtime.InteropServices;
    using Nokia.CareSuite.Diagnostics;
    using Nokia.CareSuite.ProductAdaptation;
    using Nokia.ProductApi.Product;

    /// <summary>
    /// Represents a PAPI software version comparer.
    /// </summary>
    [Export(typeof(ISoftwareVersionComparer))]
    [ExportMetadata("Adaptation", "PAPI")]
    public sealed class PapiSoftwareVersionComparer : ISoftwareVersionComparer {
        private readonly IPapi papi;

        /// <summary>
        /// Initializes a new instance of the <see cref="PapiSoftwareVersionComparer"/> class.
        /// </summary>
        /// <param name="papi">The product adaptation.</param>
        [ImportingConstructor]
        [CLSCompliant(false)]
        public PapiSoftwareVersionComparer(IPapi papi) {
            this.papi = papi;
        }

        /// <summary>
        /// Compares two software strings.
        /// </summary>
        /// <param name="software1">Comparison base version.</param>
        /// <param name="software2">The comparable version.</param>
        /// <returns>The result of the comparison.</returns>
        public SoftwareVersionComparisonResult Compare(string software1, string software2) {
            // Runs outside the try, so an exception from GetProduct propagates instead of becoming
            // Invalid.
            var product = this.papi.GetProduct();
            try {
                // A failed cast throws InvalidCastException, which is not caught here.
                var productFw = (Nokia.ProductApi.Framework.ITaFramework8)product.TaFramework;
                var dpControl = productFw.TaDataPackageControl;
                var result = dpControl.CompareVariantVersions(software1, software2);

                // software1 takes the "database 1" role, so Database1IsNewer means the first
                // argument is newer and maps to FirstIsBetter. Any other enum value falls to
                // Invalid.
                switch (result) {
                    case Nokia.ProductApi.Framework.EnumVariantVersionCompareResult.VvresDatabase1IsNewer:
                        return SoftwareVersionComparisonResult.FirstIsBetter;
                    case Nokia.ProductApi.Framework.EnumVariantVersionCompareResult.VvresDatabase2IsNewer:
                        return SoftwareVersionComparisonResult.SecondIsBetter;
                    case Nokia.ProductApi.Framework.EnumVariantVersionCompareResult.VvresVariantsAreEqual:
                        return SoftwareVersionComparisonResult.AreEqual;
                    default:
                        return SoftwareVersionComparisonResult.Invalid;
                }
            } catch (COMException ex) {
                // Callers get Invalid both for a COM failure and for an unrecognised result, so
                // the two cannot be told apart from the return value.
                Tracer<PapiSoftwareVersionComparer>.WriteError(ex);
                return SoftwareVersionComparisonResult.Invalid;
            }
        }
    }
}
