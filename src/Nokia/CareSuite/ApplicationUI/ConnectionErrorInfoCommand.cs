using Nokia.CareSuite.WinForms.Views;
using System.Windows.Forms;

namespace Nokia.CareSuite.ApplicationUI
{
    /// <summary>
    /// This class implements 'Show ConnectionErrorInfo' command.
    /// </summary>
    public class ConnectionErrorInfoCommand : Command
    {
        #region Fields (1)

        private readonly Form mainFrame;

        #endregion

        #region Constructors (1)

        /// <summary>
        /// Initializes a new instance of the <see cref="ConnectionErrorInfoCommand"/> class.
        /// </summary>
        /// <param name="mainFrame">The main frame.</param>
        public ConnectionErrorInfoCommand(Form mainFrame)
            : base("Connection Error", false)
        {
            // This must be the Mainframe form, because the command casts to it when it runs. Any
            // other Form type fails with a null reference at that point.
            this.mainFrame = mainFrame;
            // The second delegate always returns true, so the command is always available.
            AddHandler(new CommandHandler(ShowConnectionErrorInfo, delegate()
                                                               {
                                                                   return true;
                                                               }));
        }
        #endregion

        #region Methods (1)

        // Public Methods (1) 

        /// <summary>
        /// Displays the connection error information.
        /// </summary>
        public void ShowConnectionErrorInfo()
        {
            (mainFrame as Mainframe).ShowConnectionErrorInfo();
        }

        #endregion
    }
}
