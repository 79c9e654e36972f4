using System;
using System.Drawing;
using System.Windows.Forms;
using Nokia.CareSuite.WinForms.Forms;

namespace Nokia.CareSuite.WinForms.Controls
{
    /// <summary>
    /// The form shown while the application starts: its name and the progress of the start.
    /// </summary>
    public class SplashForm : Form, ISplashForm
    {
        private readonly Label titleLabel;
        private readonly Label messageLabel;

        /// <summary>
        /// Initializes a new instance of the <see cref="SplashForm"/> class.
        /// </summary>
        public SplashForm()
        {
            this.FormBorderStyle = FormBorderStyle.FixedSingle;
            this.ControlBox = false;
            this.ShowInTaskbar = false;
            this.StartPosition = FormStartPosition.CenterScreen;
            this.ClientSize = new Size(420, 140);
            this.BackColor = Color.White;
            this.titleLabel = new Label
            {
                Dock = DockStyle.Fill,
                TextAlign = ContentAlignment.MiddleCenter,
                Font = new Font(FontFamily.GenericSansSerif, 16f)
            };
            this.messageLabel = new Label { Dock = DockStyle.Bottom, Height = 30, TextAlign = ContentAlignment.MiddleCenter };
            this.Controls.Add(this.titleLabel);
            this.Controls.Add(this.messageLabel);
        }

        /// <summary>
        /// Gets the progress message shown.
        /// </summary>
        public string Message
        {
            get { return this.messageLabel.Text; }
        }

        /// <summary>
        /// Shows a progress message.
        /// </summary>
        /// <param name="message">The message.</param>
        public void SetMessage(string message)
        {
            this.messageLabel.Text = message;
            this.Refresh();
        }

        /// <summary>
        /// Shows the form's text as its title.
        /// </summary>
        protected override void OnTextChanged(EventArgs e)
        {
            base.OnTextChanged(e);
            this.titleLabel.Text = this.Text;
        }
    }
}
