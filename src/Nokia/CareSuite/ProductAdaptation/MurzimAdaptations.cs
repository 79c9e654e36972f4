/*
 * Turns one shared MurzimProduct state into four readiness views. Each adaptation is ready only
 * while the phone is connected and runs the one MurzimSoftware value it was built with: NCSD and
 * the test server need Os, the label values need PhoneInfoApp, and the UEFI adaptation needs
 * BootManager. The base class re-raises the product's Changed event as StateChanged with freshly
 * read values. Refresh is passed to the product, which probes the phone and raises Changed only
 * when the connection or software differs. GetConnection hands out the product's own connection
 * objects.
 */
using System;
using Nokia.Chi.Connectivity;
using Nokia.Murzim.Connectivity;

namespace Nokia.CareSuite.ProductAdaptation
{
    /// <summary>
    /// One adaptation of a <see cref="MurzimProduct"/>: ready while the phone runs the software
    /// it talks to.
    /// </summary>
    internal abstract class MurzimAdaptation : IProductAdaptation
    {
        /// <summary>
        /// The one software value for which IsReady is true, fixed by each subclass's constructor.
        /// </summary>
        private readonly MurzimSoftware readyWhen;

        protected MurzimAdaptation(MurzimProduct product, MurzimSoftware readyWhen)
        {
            this.Product = product;
            this.readyWhen = readyWhen;
            // Every product change reaches every adaptation, so a subscriber may get args equal to
            // its last ones. For example, a change from BootManager to FlashApp still raises
            // StateChanged on NCSD with (true, false).
            product.Changed += (sender, e) =>
                {
                    // The delegate is copied before the null check so an unsubscribe in between
                    // cannot leave a null to call.
                    EventHandler<ProductStateChangedEventArgs> handler = this.StateChanged;
                    if (handler != null)
                    {
                        handler(this, new ProductStateChangedEventArgs(this.IsProductConnected, this.IsReady));
                    }
                };
        }

        public event EventHandler<ProductStateChangedEventArgs> StateChanged;

        public bool IsProductConnected
        {
            get { return this.Product.IsConnected; }
        }

        public bool IsReady
        {
            // Example: connected and Runs is PhoneInfoApp gives true for the label adaptation and
            // false for the other three; Runs FlashApp or None gives false for all.
            get { return this.Product.IsConnected && this.Product.Runs == this.readyWhen; }
        }

        protected MurzimProduct Product { get; private set; }

        public void Refresh()
        {
            this.Product.Refresh();
        }
    }

    /// <summary>
    /// NCSD of the phone OS.
    /// </summary>
    internal sealed class MurzimNcsdAdaptation : MurzimAdaptation, IMurzimNcsd
    {
        public MurzimNcsdAdaptation(MurzimProduct product)
            : base(product, MurzimSoftware.Os)
        {
        }

        public IMurzimConnection GetConnection()
        {
            return this.Product.MurzimConnection;
        }
    }

    /// <summary>
    /// The label values of the Phone Info App.
    /// </summary>
    internal sealed class MurzimLabelAdaptation : MurzimAdaptation, IMurzimLabel
    {
        public MurzimLabelAdaptation(MurzimProduct product)
            : base(product, MurzimSoftware.PhoneInfoApp)
        {
        }

        public IMurzimConnection GetConnection()
        {
            return this.Product.MurzimConnection;
        }
    }

    /// <summary>
    /// The UEFI Boot Manager.
    /// </summary>
    internal sealed class MurzimUefiAdaptation : MurzimAdaptation, IMurzimUefi
    {
        public MurzimUefiAdaptation(MurzimProduct product)
            : base(product, MurzimSoftware.BootManager)
        {
        }

        public IMurzimConnection GetConnection()
        {
            return this.Product.MurzimConnection;
        }
    }

    /// <summary>
    /// The test server of the phone OS.
    /// </summary>
    internal sealed class ChiTestAdaptation : MurzimAdaptation, IChiTest
    {
        public ChiTestAdaptation(MurzimProduct product)
            : base(product, MurzimSoftware.Os)
        {
        }

        public IChiConnection GetConnection()
        {
            return this.Product.ChiConnection;
        }
    }
}
