using System;
using System.Drawing;
using System.Windows.Forms;

namespace Nokia.CareSuite.PlugIns.MurzimProductMode.Controls
{
    /// <summary>
    /// Shows an error message with the details of the exception behind it.
    /// </summary>
    internal sealed class ExceptionDialog : Form
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="ExceptionDialog"/> class.
        /// </summary>
        /// <param name="message">The message.</param>
        /// <param name="exception">The exception whose message and details are shown.</param>
        public ExceptionDialog(string message, Exception exception)
        {
            this.Text = Properties.Resources.Feature_DisplayName;
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.StartPosition = FormStartPosition.CenterParent;
            this.MinimizeBox = false;
            this.MaximizeBox = false;
            this.ShowInTaskbar = false;
            this.ClientSize = new Size(420, 240);

            var messageLabel = new Label { Name = "messageLabel", Text = message + Environment.NewLine + exception.Message, Location = new Point(12, 12), Size = new Size(396, 44) };
            var details = new TextBox
            {
                Name = "detailsTextBox",
                Multiline = true,
                ReadOnly = true,
                ScrollBars = ScrollBars.Both,
                WordWrap = false,
                Text = exception.ToString(),
                Location = new Point(12, 60),
                Size = new Size(396, 136),
            };
            var okButton = new Button { Text = "OK", DialogResult = DialogResult.OK, Location = new Point(333, 205) };
            this.AcceptButton = okButton;
            this.Controls.Add(messageLabel);
            this.Controls.Add(details);
            this.Controls.Add(okButton);
        }
    }
}
