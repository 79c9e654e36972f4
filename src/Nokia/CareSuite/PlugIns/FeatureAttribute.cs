using System;
using System.Resources;

namespace Nokia.CareSuite.PlugIns
{
    /// <summary>
    /// Names the feature a plug-in view provides (e.g. "Product Info") and where its display
    /// name and icon are found.
    /// </summary>
    [AttributeUsage(AttributeTargets.Class, AllowMultiple = false, Inherited = false)]
    public sealed class FeatureAttribute : Attribute
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="FeatureAttribute"/> class.
        /// </summary>
        /// <param name="name">The feature's name.</param>
        /// <param name="resourceType">The resources class that holds its display name and icon.</param>
        /// <param name="displayNameResourceName">The resource name of the display name.</param>
        /// <param name="iconResourceName">The resource name of the icon.</param>
        public FeatureAttribute(string name, Type resourceType, string displayNameResourceName, string iconResourceName)
        {
            this.Name = name;
            this.ResourceType = resourceType;
            this.DisplayNameResourceName = displayNameResourceName;
            this.IconResourceName = iconResourceName;
        }

        /// <summary>
        /// Gets the feature's name.
        /// </summary>
        public string Name { get; private set; }

        /// <summary>
        /// Gets the resources class that holds the display name and icon.
        /// </summary>
        public Type ResourceType { get; private set; }

        /// <summary>
        /// Gets the resource name of the display name.
        /// </summary>
        public string DisplayNameResourceName { get; private set; }

        /// <summary>
        /// Gets the resource name of the icon.
        /// </summary>
        public string IconResourceName { get; private set; }

        /// <summary>
        /// Gets the display name from the resources, or the feature's name if they have none.
        /// </summary>
        public string DisplayName
        {
            get
            {
                string displayName = new ResourceManager(this.ResourceType).GetString(this.DisplayNameResourceName);
                return String.IsNullOrEmpty(displayName) ? this.Name : displayName;
            }
        }
    }
}
