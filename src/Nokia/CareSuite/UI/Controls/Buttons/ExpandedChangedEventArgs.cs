using System;

namespace Nokia.CareSuite.UI.Controls.Buttons
{
    /// <summary>
    /// Tells whether a section was expanded or collapsed.
    /// </summary>
    public class ExpandedChangedEventArgs : EventArgs
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="ExpandedChangedEventArgs"/> class.
        /// </summary>
        /// <param name="isExpanded">The new expanded state.</param>
        public ExpandedChangedEventArgs(bool isExpanded)
        {
            this.IsExpanded = isExpanded;
        }

        /// <summary>
        /// Gets a value indicating whether the section is now expanded.
        /// </summary>
        public bool IsExpanded { get; private set; }
    }
}
