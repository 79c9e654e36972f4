namespace Nokia.CareSuite.PlugIns.ProductInformation {
    using System;
    using System.Collections.Generic;
    using System.ComponentModel.Composition;
    using System.ComponentModel.Composition.Hosting;
    using Nokia.CareSuite.ProductAdaptation;

    /// <summary>
    /// Composes the product information services of one product family from the MEF exports of
    /// this library: an export serves the family its "Adaptation" metadata names, in any case, so
    /// the exports marked "PAPI" serve the "Papi" family. It is the product information service
    /// that the software-update policy is composed with.
    /// </summary>
    [CLSCompliant(false)]
    public sealed class ProductInformationComposition : IProductInformation, IDisposable {
        private readonly CompositionContainer container;
        private readonly string adaptation;

        /// <summary>
        /// Initializes a new instance of the <see cref="ProductInformationComposition"/> class.
        /// </summary>
        /// <param name="adaptation">The product family, e.g. "Papi".</param>
        /// <param name="papi">The product adaptation the exports are created with.</param>
        public ProductInformationComposition(string adaptation, IPapi papi) {
            this.adaptation = adaptation;
            this.container = new CompositionContainer(new AssemblyCatalog(typeof(ProductInformationComposition).Assembly));
            this.container.ComposeExportedValue<IPapi>(papi);
        }

        /// <summary>
        /// Gets the family's product information reader, or null if it has none.
        /// </summary>
        public IProductInformationReader Reader {
            get { return this.GetExport<IProductInformationReader>(); }
        }

        /// <summary>
        /// Gets the family's software version comparer, or null if it has none.
        /// </summary>
        public ISoftwareVersionComparer Comparer {
            get { return this.GetExport<ISoftwareVersionComparer>(); }
        }

        /// <summary>
        /// Gets the family's software version normalizer, or null if it has none.
        /// </summary>
        public ISoftwareVersionNormalizer Normalizer {
            get { return this.GetExport<ISoftwareVersionNormalizer>(); }
        }

        /// <summary>
        /// Releases the composed parts.
        /// </summary>
        public void Dispose() {
            this.container.Dispose();
        }

        private T GetExport<T>() where T : class {
            foreach (Lazy<T, IDictionary<string, object>> export in this.container.GetExports<T, IDictionary<string, object>>()) {
                object value;
                if (export.Metadata.TryGetValue("Adaptation", out value)
                    && string.Equals(value as string, this.adaptation, StringComparison.OrdinalIgnoreCase)) {
                    return export.Value;
                }
            }

            return null;
        }
    }
}
