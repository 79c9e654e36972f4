/*
 * Delivers the result of a product-information read to event handlers: a read-only snapshot of the
 * items, plus a caller-supplied state object passed back unchanged.
 */
namespace Nokia.CareSuite.PlugIns
{
    using System;
    using System.Collections.Generic;
    using System.Collections.ObjectModel;

    public class ProductInfoEventArgs : EventArgs
    {
        public ProductInfoEventArgs(IEnumerable<ProductInfoItem> informationCollection, object userState)
        {
            // A null collection becomes an empty list, so Information is never null and handlers
            // can test Count == 0 instead of checking for null.
            if (informationCollection == null)
            {
                informationCollection = new List<ProductInfoItem>();
            }

            // Copying into a new list before wrapping it means later changes to the caller's
            // sequence do not show through to handlers.
            this.Information = new List<ProductInfoItem>(informationCollection).AsReadOnly();
            this.UserState = userState;
        }

        /// <summary>
        /// Gets the user state.
        /// </summary>
        /// <value>The user state.</value>
        public object UserState
        {
            get;
            private set;
        }

        /// <summary>
        /// Gets the information.
        /// </summary>
        /// <value>The information.</value>
        public ReadOnlyCollection<ProductInfoItem> Information
        {
            get;
            private set;
        }
    }
}
