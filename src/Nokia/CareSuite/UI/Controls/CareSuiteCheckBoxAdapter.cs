using System.Drawing;
using System.Windows.Forms;

namespace Nokia.CareSuite.UI.Controls
{
    /// <summary>
    /// Gives check boxes the tool's look: flat box, dark text on a light background.
    /// </summary>
    public sealed class CareSuiteCheckBoxAdapter
    {
        private static readonly CareSuiteCheckBoxAdapter instance = new CareSuiteCheckBoxAdapter();

        private CareSuiteCheckBoxAdapter()
        {
        }

        /// <summary>
        /// Gets the one adapter instance.
        /// </summary>
        public static CareSuiteCheckBoxAdapter Instance
        {
            get { return instance; }
        }

        /// <summary>
        /// Applies the look to the given check box.
        /// </summary>
        /// <param name="checkBox">The check box to style.</param>
        public void Apply(CheckBox checkBox)
        {
            checkBox.FlatStyle = FlatStyle.Flat;
            checkBox.ForeColor = Color.FromArgb(64, 64, 64);
        }
    }
}
