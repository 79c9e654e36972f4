using System.Windows.Forms;

namespace Nokia.CareSuite.UI.Controls
{
    /// <summary>
    /// A double-buffered panel of the tool's look.
    /// </summary>
    public class CareSuitePanel : Panel
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="CareSuitePanel"/> class.
        /// </summary>
        public CareSuitePanel()
        {
            this.DoubleBuffered = true;
        }
    }
}
