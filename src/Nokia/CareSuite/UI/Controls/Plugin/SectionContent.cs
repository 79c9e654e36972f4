using System.ComponentModel;
using System.Windows.Forms;

namespace Nokia.CareSuite.UI.Controls.Plugin
{
    /// <summary>
    /// The panel below a section header that holds the section's controls.
    /// </summary>
    public class SectionContent : Panel
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="SectionContent"/> class.
        /// </summary>
        public SectionContent()
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="SectionContent"/> class in a container.
        /// </summary>
        /// <param name="container">The container that disposes the panel.</param>
        public SectionContent(IContainer container)
        {
            if (container != null)
            {
                container.Add(this);
            }
        }
    }
}
