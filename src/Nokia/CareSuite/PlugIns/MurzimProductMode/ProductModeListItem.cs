namespace Nokia.CareSuite.PlugIns.MurzimProductMode
{
    /// <summary>
    /// Pairs a mode with its display text. It is immutable once built.
    /// </summary>
    internal sealed class ProductModeListItem
    {
        private readonly OperatingMode productMode;
        private readonly string text;

        /// <summary>
        /// Initializes a new instance of the <see cref="ProductModeListItem"/> class.
        /// </summary>
        /// <param name="productMode">The mode.</param>
        /// <param name="text">The display text.</param>
        public ProductModeListItem(OperatingMode productMode, string text)
        {
            this.productMode = productMode;
            this.text = text;
        }

        /// <summary>
        /// Gets the mode.
        /// </summary>
        public OperatingMode ProductMode
        {
            get { return this.productMode; }
        }

        /// <summary>
        /// Gets the display text.
        /// </summary>
        public string Text
        {
            get { return this.text; }
        }

        /// <summary>
        /// The combo box displays items through ToString, so this is the visible label.
        /// </summary>
        /// <returns>The display text.</returns>
        public override string ToString()
        {
            return this.text;
        }
    }
}
