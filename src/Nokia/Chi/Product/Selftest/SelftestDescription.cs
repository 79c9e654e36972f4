namespace Nokia.Chi.Product.Selftest
{
    /// <summary>
    /// Description of a product-specific selftest
    /// </summary>
    public class SelftestDescription
    {
        /// <summary>
        /// Gets or sets ID of a product-specific selftest
        /// </summary>
        public int Id { get; set; }

        /// <summary>
        /// Gets or sets name of the product-specific selftest
        /// </summary>
        public string Name { get; set; }

        /// <summary>
        /// Gets or sets friendly name of the product-specific selftest
        /// </summary>
        public string FriendlyName { get; set; }

        /// <summary>
        /// Gets or sets description of the product-specific selftest (what it does and what it tests)
        /// </summary>
        public string Description { get; set; }

        /// <summary>
        /// Gets or sets description of the selftest method (how it is done)
        /// </summary>
        public string MethodDescription { get; set; }

        /// <summary>
        /// Gets or sets description of the detailed data provided as part of the test result
        /// </summary>
        public string DetailedDataDescription { get; set; }

        /// <summary>
        /// Constructor to SelftestDescription object
        /// </summary>
        public SelftestDescription()
        {
            // Every text field starts as an empty string rather than null, so report writing can
            // format them without a null check.
            Name = string.Empty;
            FriendlyName = string.Empty;
            Description = string.Empty;
            MethodDescription = string.Empty;
            DetailedDataDescription = string.Empty;
        }

        /// <summary>
        /// Constructor to SelftestDescription object
        /// </summary>
        /// <param name="id">Id of selftest</param>
        /// <param name="name">Name of selftest</param>
        /// <param name="friendlyName">Friendly name (usable for a UI) of the selftest</param>
        /// <param name="description">Short description of the selftest</param>
        /// <param name="methodDescription">Short description of the method in which the selftest is done</param>
        /// <param name="DetailedDataDescription">Short description of the detailed data provided as part of the test result</param>
        public SelftestDescription(int id, string name, string friendlyName, string description, string methodDescription, string DetailedDataDescription) : this()
        {
            // The chained parameterless constructor runs first, but these assignments replace its
            // empty strings, so a null argument ends up stored as null.
            Id = id;
            Name = name;
            FriendlyName = friendlyName;
            Description = description;
            MethodDescription = methodDescription;
            // The parameter shares the property's name, so "this." is needed here; without it the
            // parameter would be assigned to itself and the property would stay empty.
            this.DetailedDataDescription = DetailedDataDescription;
        }
    }
}
