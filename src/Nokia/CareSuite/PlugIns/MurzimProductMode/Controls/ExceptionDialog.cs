using System;

namespace Nokia.CareSuite.PlugIns.MurzimProductMode.Controls
{
    /// <summary>
    /// Shows an error message with the details of the exception behind it, under the view's name.
    /// </summary>
    internal sealed class ExceptionDialog : Nokia.CareSuite.WinForms.Forms.ExceptionDialog
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="ExceptionDialog"/> class.
        /// </summary>
        /// <param name="message">The message.</param>
        /// <param name="exception">The exception whose message and details are shown.</param>
        public ExceptionDialog(string message, Exception exception)
            : base(Properties.Resources.Feature_DisplayName, message + Environment.NewLine + exception.Message, exception)
        {
        }
    }
}
