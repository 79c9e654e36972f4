using System.Drawing;
using System.Windows.Forms;

namespace Nokia.CareSuite.UI.Controls
{
    /// <summary>
    /// A flat, thinly framed button of the tool's look; with <see cref="ImageDocked"/> its image fills the button
    /// face instead of sitting beside the text.
    /// </summary>
    public class CareSuiteButton : Button
    {
        private bool imageDocked;

        /// <summary>
        /// Initializes a new instance of the <see cref="CareSuiteButton"/> class.
        /// </summary>
        public CareSuiteButton()
        {
            this.FlatStyle = FlatStyle.Flat;
            this.FlatAppearance.BorderSize = 1;
        }

        /// <summary>
        /// Gets or sets a value indicating whether the image is centred over the whole button face.
        /// </summary>
        public bool ImageDocked
        {
            get
            {
                return this.imageDocked;
            }

            set
            {
                this.imageDocked = value;
                this.ImageAlign = value ? ContentAlignment.MiddleCenter : ContentAlignment.MiddleLeft;
                this.TextImageRelation = value ? TextImageRelation.Overlay : TextImageRelation.ImageBeforeText;
                this.Invalidate();
            }
        }
    }
}
