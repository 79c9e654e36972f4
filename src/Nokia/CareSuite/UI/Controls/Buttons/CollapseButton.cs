using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace Nokia.CareSuite.UI.Controls.Buttons
{
    /// <summary>
    /// The header button of a collapsible section: its text, an arrow telling whether the section
    /// is expanded, and a line along its bottom edge.
    /// </summary>
    public class CollapseButton : Button
    {
        private bool isExpanded;
        private Color lineColor = Color.Black;
        private HeaderSectionStyle style = HeaderSectionStyle.Enabled;

        /// <summary>
        /// Initializes a new instance of the <see cref="CollapseButton"/> class.
        /// </summary>
        public CollapseButton()
        {
            this.FlatStyle = FlatStyle.Flat;
            this.FlatAppearance.BorderSize = 0;
            this.TextAlign = ContentAlignment.MiddleLeft;
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="CollapseButton"/> class in a container.
        /// </summary>
        /// <param name="container">The container that disposes the button.</param>
        public CollapseButton(IContainer container)
            : this()
        {
            if (container != null)
            {
                container.Add(this);
            }
        }

        /// <summary>
        /// Gets or sets a value indicating whether the arrow shows an expanded section.
        /// </summary>
        public bool IsExpanded
        {
            get
            {
                return this.isExpanded;
            }

            set
            {
                this.isExpanded = value;
                this.Invalidate();
            }
        }

        /// <summary>
        /// Gets or sets the colour of the line along the bottom edge.
        /// </summary>
        public Color LineColor
        {
            get
            {
                return this.lineColor;
            }

            set
            {
                this.lineColor = value;
                this.Invalidate();
            }
        }

        /// <summary>
        /// Gets or sets the look; <see cref="HeaderSectionStyle.Disabled"/> greys the text.
        /// </summary>
        public HeaderSectionStyle Style
        {
            get
            {
                return this.style;
            }

            set
            {
                this.style = value;
                this.ForeColor = value == HeaderSectionStyle.Disabled ? Color.Gray : Color.Black;
                if (value == HeaderSectionStyle.SectionHeaderWhiteBackLightDarkText)
                {
                    this.BackColor = Color.White;
                }

                this.Invalidate();
            }
        }

        /// <inheritdoc />
        protected override void OnPaint(PaintEventArgs pevent)
        {
            base.OnPaint(pevent);
            using (var pen = new Pen(this.lineColor))
            {
                pevent.Graphics.DrawLine(pen, 0, this.Height - 1, this.Width, this.Height - 1);
            }

            // A right-pointing arrow when collapsed, a down-pointing one when expanded.
            int x = this.Width - 16;
            int y = this.Height / 2;
            Point[] arrow = this.isExpanded
                ? new[] { new Point(x - 4, y - 2), new Point(x + 4, y - 2), new Point(x, y + 3) }
                : new[] { new Point(x - 2, y - 4), new Point(x - 2, y + 4), new Point(x + 3, y) };
            using (var brush = new SolidBrush(this.ForeColor))
            {
                pevent.Graphics.FillPolygon(brush, arrow);
            }
        }
    }
}
