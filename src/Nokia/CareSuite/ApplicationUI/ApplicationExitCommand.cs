using System.Windows.Forms;
using Nokia.CareSuite.WinForms.Views;

namespace Nokia.CareSuite.ApplicationUI
{
    /// <summary>
    /// This command closes the main form.
    /// </summary>
    public class ApplicationExitCommand : Command
    {
        #region Constructors (1)

        /// <summary>
        /// Initializes a new instance of the <see cref="ApplicationExitCommand"/> class.
        /// </summary>
        /// <param name="form">The form.</param>
        public ApplicationExitCommand(Form form)
            : base("Application.Exit", false)
        {
            // The form is captured through its Close method group, so a null form throws here at
            // construction time. The command is always enabled.
            AddHandler(new CommandHandler(form.Close, delegate()
                                                               {
                                                                   return true;
                                                               }));

        }
        #endregion
    }
}
