using System;
using System.Windows.Forms;
using Nokia.CareSuite.UI.Controls.Buttons;

namespace Nokia.CareSuite.UI.Controls.Plugin
{
    /// <summary>
    /// A collapsible section: a <see cref="CollapseButton"/> header over a
    /// <see cref="SectionContent"/> panel. Clicking the header expands or collapses it; while
    /// collapsed the section is only as high as its header. While busy a running progress bar
    /// shows under the header.
    /// </summary>
    public class Section : UserControl
    {
        private readonly CollapseButton header;
        private readonly SectionContent internalPanel;
        private readonly ProgressBar busyIndicator;
        private bool isExpanded;
        private HeaderSectionStyle sectionStyle = HeaderSectionStyle.Enabled;

        /// <summary>
        /// Initializes a new instance of the <see cref="Section"/> class.
        /// </summary>
        public Section()
        {
            this.header = new CollapseButton { Dock = DockStyle.Top, Height = 26 };
            this.internalPanel = new SectionContent { Dock = DockStyle.Fill, Visible = false };
            this.busyIndicator = new ProgressBar { Dock = DockStyle.Top, Height = 6, Style = ProgressBarStyle.Marquee, Visible = false };
            this.header.Click += this.HandleHeaderClick;
            this.header.SizeChanged += (sender, e) => this.FitCollapsedHeight();

            // Docking runs from the last added control to the first: header, then the busy bar,
            // then the content filling the rest.
            this.Controls.Add(this.internalPanel);
            this.Controls.Add(this.busyIndicator);
            this.Controls.Add(this.header);
        }

        /// <summary>
        /// Raised when the section is expanded or collapsed.
        /// </summary>
        public event EventHandler<ExpandedChangedEventArgs> ExpandedChanged;

        /// <summary>
        /// Gets the header button.
        /// </summary>
        public CollapseButton Header
        {
            get { return this.header; }
        }

        /// <summary>
        /// Gets the panel that holds the section's controls.
        /// </summary>
        public SectionContent InternalPanel
        {
            get { return this.internalPanel; }
        }

        /// <summary>
        /// Gets or sets a value indicating whether the busy indicator is shown.
        /// </summary>
        public bool IsBusy
        {
            get { return this.busyIndicator.Visible; }
            set { this.busyIndicator.Visible = value; }
        }

        /// <summary>
        /// Gets or sets the style of the header.
        /// </summary>
        public HeaderSectionStyle SectionStyle
        {
            get
            {
                return this.sectionStyle;
            }

            set
            {
                this.sectionStyle = value;
                this.header.Style = value;
            }
        }

        /// <summary>
        /// Gets or sets a value indicating whether the content is shown; a change raises
        /// <see cref="ExpandedChanged"/>.
        /// </summary>
        public bool IsExpanded
        {
            get
            {
                return this.isExpanded;
            }

            set
            {
                if (this.isExpanded == value)
                {
                    return;
                }

                this.isExpanded = value;
                this.header.IsExpanded = value;
                this.internalPanel.Visible = value;
                this.FitCollapsedHeight();
                EventHandler<ExpandedChangedEventArgs> handler = this.ExpandedChanged;
                if (handler != null)
                {
                    handler(this, new ExpandedChangedEventArgs(value));
                }
            }
        }

        /// <inheritdoc />
        protected override void SetBoundsCore(int x, int y, int width, int height, BoundsSpecified specified)
        {
            // A collapsed section keeps the height of its header, whatever height it is given.
            if (!this.isExpanded && this.header != null)
            {
                height = this.header.Height;
            }

            base.SetBoundsCore(x, y, width, height, specified);
        }

        private void FitCollapsedHeight()
        {
            if (!this.isExpanded)
            {
                this.Height = this.header.Height;
            }
        }

        private void HandleHeaderClick(object sender, EventArgs e)
        {
            if (this.header.Style != HeaderSectionStyle.Disabled)
            {
                this.IsExpanded = !this.IsExpanded;
            }
        }
    }
}
