using Nokia.CareSuite.WinForms;
using Nokia.CareSuite.WinForms.Views;

namespace Nokia.CareSuite.ApplicationUI
{
    /// <summary>
    /// This command sets or clear the full screen mode of main frame.
    /// </summary>
    public class ViewFullScreenCommand : Command
    {
        private readonly Mainframe mainframe;

        /// <summary>
        /// Constructor of ViewFullScreenCommand class.
        /// </summary>
        /// <param name="mainframe">The Mainframe wiht this command.</param>
        public ViewFullScreenCommand(Mainframe mainframe)
            : base("View.FullScreen")
        {
            this.mainframe = mainframe;
            // The second delegate always returns true, so the command can be run whatever state
            // the main frame is in.
            AddHandler(new CommandHandler(delegate { ToggleFullScreenMode(); }, () => { return true; }));
        }

        /// <summary>
        /// Toggle the full screen mode of main frame.
        /// Call the UpdateCommand method to update the status of command.
        /// </summary>
        public void ToggleFullScreenMode()
        {
            // Flipping the property and then calling UpdateCommand keeps the ticks on the entries
            // in step with the mode actually in use.
            mainframe.FullScreenMode = !mainframe.FullScreenMode;
            UpdateCommand();
        }

        /// <summary>
        /// Update status of command depending on the main frame's full screen mode.
        /// </summary>
        public override void UpdateCommand()
        {
            // Base refresh runs first, so the Checked values set below are the ones that stay on
            // every menu and toolbar entry.
            base.UpdateCommand();
            foreach (CommandTrigger commandTrigger in CommandTriggers)
            {
                // Each entry is ticked exactly when the main frame is in full screen mode.
                if (mainframe.FullScreenMode)
                {
                    commandTrigger.Checked = true;
                }
                else
                {
                    commandTrigger.Checked = false;
                }
            }
        }
    }
}
