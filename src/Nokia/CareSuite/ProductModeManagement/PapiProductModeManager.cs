/*
 * Maps between the Product API's product modes and PapiProductMode, and changes the mode through
 * the product that the IPapi hands out. Each read or write fetches the product again from the
 * adaptation; with PapiAdaptation that means a new Product object every time. SetProductMode reads
 * the mode before and after the write and raises ProductModeChanged only when the two reads
 * differ.
 */
using System;
using Nokia.CareSuite.ProductAdaptation;
using Nokia.ProductApi.Product;

namespace Nokia.CareSuite.ProductModeManagement
{
    /// <summary>
    /// Reads and changes the mode of the product that a Papi adaptation reaches.
    /// </summary>
    [CLSCompliant(false)]
    public sealed class PapiProductModeManager : IPapiProductModeManager
    {
        private readonly IPapi papi;

        /// <summary>
        /// Initializes a new instance of the <see cref="PapiProductModeManager"/> class.
        /// </summary>
        /// <param name="papi">The product adaptation.</param>
        public PapiProductModeManager(IPapi papi)
        {
            if (papi == null)
            {
                throw new ArgumentNullException("papi");
            }

            this.papi = papi;
        }

        /// <inheritdoc />
        public event EventHandler<PapiProductModeChangedEventArgs> ProductModeChanged;

        /// <inheritdoc />
        public PapiProductMode GetProductMode()
        {
            // Any product mode other than normal, local and test reads as Unknown.
            switch (this.papi.GetProduct().GetProductMode())
            {
                case EnumProductMode.PmNormal:
                    return PapiProductMode.Normal;
                case EnumProductMode.PmLocal:
                    return PapiProductMode.Local;
                case EnumProductMode.PmTest:
                    return PapiProductMode.Test;
                default:
                    return PapiProductMode.Unknown;
            }
        }

        /// <inheritdoc />
        public PapiProductMode SetProductMode(PapiProductMode productMode)
        {
            EnumProductMode target;
            switch (productMode)
            {
                case PapiProductMode.Normal:
                    target = EnumProductMode.PmNormal;
                    break;
                case PapiProductMode.Local:
                    target = EnumProductMode.PmLocal;
                    break;
                case PapiProductMode.Test:
                    target = EnumProductMode.PmTest;
                    break;
                default:
                    // Unknown and values outside the enum are rejected here, before the product is
                    // read or written.
                    throw new ArgumentOutOfRangeException("productMode", productMode, "The product cannot be changed to this mode.");
            }

            // Example: before is Normal and Local is requested; if the read-back gives Local, the
            // event carries Local and Local is returned. If the product was already Local, no
            // event is raised.
            PapiProductMode before = this.GetProductMode();
            this.papi.GetProduct().SetProductMode(target);
            PapiProductMode after = this.GetProductMode();
            EventHandler<PapiProductModeChangedEventArgs> handler = this.ProductModeChanged;
            // A read-back of Unknown after a known mode also counts as a change and is reported.
            if (after != before && handler != null)
            {
                handler(this, new PapiProductModeChangedEventArgs(after));
            }

            // The read-back mode is returned even when it differs from the requested one, so
            // callers compare it themselves.
            return after;
        }
    }
}
