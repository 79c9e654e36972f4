using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;

namespace Nokia.RD.PlugIn
{
    /// <summary>
    /// The plug-in instances that exist already (not created from a scan).
    /// </summary>
    public class PlugInCollection : ReadOnlyCollection<object>
    {
        private readonly HashSet<Type> typesNotScanned = new HashSet<Type>();

        /// <summary>
        /// Initializes a new instance of the <see cref="PlugInCollection"/> class.
        /// </summary>
        public PlugInCollection()
            : base(new List<object>())
        {
        }

        /// <summary>
        /// Adds a plug-in instance.
        /// </summary>
        /// <param name="plugIn">The plug-in.</param>
        /// <param name="doNotScan">True if a scan must not list the plug-in's type again.</param>
        public void Add(object plugIn, bool doNotScan)
        {
            if (!this.Items.Contains(plugIn))
            {
                this.Items.Add(plugIn);
            }

            if (doNotScan)
            {
                this.typesNotScanned.Add(plugIn.GetType());
            }
        }

        internal bool IsScanned(Type type)
        {
            return !this.typesNotScanned.Contains(type);
        }
    }
}
