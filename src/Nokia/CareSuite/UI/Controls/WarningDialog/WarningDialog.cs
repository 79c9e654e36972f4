using System.Drawing;
using System.Windows.Forms;

namespace Nokia.CareSuite.UI.Controls.WarningDialog
{
    /// <summary>
    /// A modal dialog with a warning icon, a message and the buttons asked for.
    /// </summary>
    public class WarningDialog : Form
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="WarningDialog"/> class.
        /// </summary>
        /// <param name="message">The message shown.</param>
        /// <param name="caption">The window title.</param>
        /// <param name="buttons">The buttons offered.</param>
        public WarningDialog(string message, string caption, MessageBoxButtons buttons)
        {
            this.Text = caption;
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.StartPosition = FormStartPosition.CenterParent;
            this.MinimizeBox = false;
            this.MaximizeBox = false;
            this.ShowInTaskbar = false;
            this.ClientSize = new Size(380, 130);

            var icon = new PictureBox { Image = SystemIcons.Warning.ToBitmap(), Location = new Point(12, 12), Size = new Size(32, 32) };
            var text = new Label { Name = "messageLabel", Text = message, Location = new Point(56, 12), Size = new Size(312, 70) };
            var buttonPanel = new FlowLayoutPanel { Dock = DockStyle.Bottom, Height = 36, FlowDirection = FlowDirection.RightToLeft };
            foreach (DialogResult result in ButtonsOf(buttons))
            {
                var button = new Button { Text = result.ToString(), DialogResult = result };
                buttonPanel.Controls.Add(button);

                // The leftmost button, added last, is the one Enter presses.
                this.AcceptButton = button;
            }

            this.Controls.Add(icon);
            this.Controls.Add(text);
            this.Controls.Add(buttonPanel);
        }

        private static DialogResult[] ButtonsOf(MessageBoxButtons buttons)
        {
            // Listed right to left, as the button panel lays them out.
            switch (buttons)
            {
                case MessageBoxButtons.OKCancel:
                    return new[] { DialogResult.Cancel, DialogResult.OK };
                case MessageBoxButtons.YesNo:
                    return new[] { DialogResult.No, DialogResult.Yes };
                case MessageBoxButtons.YesNoCancel:
                    return new[] { DialogResult.Cancel, DialogResult.No, DialogResult.Yes };
                case MessageBoxButtons.RetryCancel:
                    return new[] { DialogResult.Cancel, DialogResult.Retry };
                case MessageBoxButtons.AbortRetryIgnore:
                    return new[] { DialogResult.Ignore, DialogResult.Retry, DialogResult.Abort };
                default:
                    return new[] { DialogResult.OK };
            }
        }
    }
}
