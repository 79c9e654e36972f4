using System.Windows.Forms;

namespace Nokia.CareSuite.UI.Controls
{
    /// <summary>
    /// A check box whose look is given by a <see cref="CareSuiteCheckBoxAdapter"/>.
    /// </summary>
    public class CareSuiteCheckBox : CheckBox
    {
        private CareSuiteCheckBoxAdapter adapter;

        /// <summary>
        /// Gets or sets the adapter that styles this check box; setting it applies the style.
        /// </summary>
        public CareSuiteCheckBoxAdapter Adapter
        {
            get
            {
                return this.adapter;
            }

            set
            {
                this.adapter = value;
                if (value != null)
                {
                    value.Apply(this);
                }
            }
        }
    }
}
