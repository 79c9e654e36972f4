using System;

namespace Nokia.CareSuite.WinForms.Views
{
    /// <summary>
    /// What a command does, and whether it can do it now.
    /// </summary>
    public class CommandHandler
    {
        private readonly Action execute;
        private readonly Func<bool> canExecute;

        /// <summary>
        /// Initializes a new instance of the <see cref="CommandHandler"/> class.
        /// </summary>
        /// <param name="execute">Runs the command.</param>
        /// <param name="canExecute">Tells whether the command can run now.</param>
        public CommandHandler(Action execute, Func<bool> canExecute)
        {
            this.execute = execute;
            this.canExecute = canExecute;
        }

        /// <summary>
        /// Runs the command.
        /// </summary>
        public void Execute()
        {
            this.execute();
        }

        /// <summary>
        /// Tells whether the command can run now.
        /// </summary>
        public bool CanExecute()
        {
            return this.canExecute();
        }
    }
}
