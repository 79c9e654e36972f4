using System;
using System.Drawing;
using System.Windows.Forms;

namespace Nokia.CareSuite.WinForms.Forms
{
    /// <summary>
    /// Shows an error message and the details of the exception behind it.
    /// </summary>
    public class ExceptionDialog : Form
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="ExceptionDialog"/> class.
        /// </summary>
        /// <param name="title">The title.</param>
        /// <param name="message">The message.</param>
        /// <param name="exception">The exception.</param>
        public ExceptionDialog(string title, string message, Exception exception)
        {
            this.Exception = exception;
            this.Text = title;
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.MinimizeBox = false;
            this.MaximizeBox = false;
            this.ShowInTaskbar = false;
            this.StartPosition = FormStartPosition.CenterParent;
            this.ClientSize = new Size(520, 300);

            var messageLabel = new Label { Name = "messageLabel", Text = message, Dock = DockStyle.Top, Height = 60, Padding = new Padding(8) };
            var details = new TextBox
            {
                Text = exception == null ? String.Empty : exception.ToString(),
                Multiline = true,
                ReadOnly = true,
                ScrollBars = ScrollBars.Both,
                Dock = DockStyle.Fill
            };
            var okButton = new Button { Text = "OK", DialogResult = DialogResult.OK, Dock = DockStyle.Bottom };
            this.Controls.Add(details);
            this.Controls.Add(messageLabel);
            this.Controls.Add(okButton);
            this.AcceptButton = okButton;
            this.CancelButton = okButton;
        }

        /// <summary>
        /// Gets the exception shown.
        /// </summary>
        public Exception Exception { get; private set; }
    }
}
