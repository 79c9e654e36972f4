using System;

namespace Nokia.CareSuite.PlugIns
{
    /// <summary>
    /// Names the product family (adaptation) a plug-in view is for: "Murzim", "Wezen" or "Papi".
    /// </summary>
    [AttributeUsage(AttributeTargets.Class, AllowMultiple = false, Inherited = false)]
    public sealed class FeatureImplementationAttribute : Attribute
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="FeatureImplementationAttribute"/> class.
        /// </summary>
        /// <param name="adaptation">The product family.</param>
        public FeatureImplementationAttribute(string adaptation)
        {
            this.Adaptation = adaptation;
        }

        /// <summary>
        /// Gets the product family.
        /// </summary>
        public string Adaptation { get; private set; }
    }
}
