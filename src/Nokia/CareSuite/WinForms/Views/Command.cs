using System.Collections.Generic;
using System.Collections.ObjectModel;

namespace Nokia.CareSuite.WinForms.Views
{
    /// <summary>
    /// A named command of the application, run by its handlers and shown by its triggers (menu
    /// and toolbar entries).
    /// </summary>
    public class Command
    {
        private readonly List<CommandHandler> handlers = new List<CommandHandler>();
        private readonly List<CommandTrigger> triggers = new List<CommandTrigger>();

        /// <summary>
        /// Initializes a new checkable instance of the <see cref="Command"/> class.
        /// </summary>
        /// <param name="name">The name.</param>
        public Command(string name)
            : this(name, true)
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="Command"/> class.
        /// </summary>
        /// <param name="name">The name.</param>
        /// <param name="checkable">Whether its triggers show a check mark.</param>
        public Command(string name, bool checkable)
        {
            this.Name = name;
            this.Checkable = checkable;
        }

        /// <summary>
        /// Gets the name.
        /// </summary>
        public string Name { get; private set; }

        /// <summary>
        /// Gets a value indicating whether its triggers show a check mark.
        /// </summary>
        public bool Checkable { get; private set; }

        /// <summary>
        /// Gets the triggers bound to the command.
        /// </summary>
        public ReadOnlyCollection<CommandTrigger> CommandTriggers
        {
            get { return this.triggers.AsReadOnly(); }
        }

        /// <summary>
        /// Gets a value indicating whether a handler can run the command now.
        /// </summary>
        public bool Enabled
        {
            get { return this.handlers.Exists(handler => handler.CanExecute()); }
        }

        /// <summary>
        /// Adds a handler.
        /// </summary>
        /// <param name="handler">The handler.</param>
        public void AddHandler(CommandHandler handler)
        {
            this.handlers.Add(handler);
            this.UpdateCommand();
        }

        /// <summary>
        /// Runs the command with the first handler that can run it now.
        /// </summary>
        public void Execute()
        {
            CommandHandler handler = this.handlers.Find(candidate => candidate.CanExecute());
            if (handler != null)
            {
                handler.Execute();
            }
        }

        /// <summary>
        /// Updates the state of the command's triggers.
        /// </summary>
        public virtual void UpdateCommand()
        {
            bool enabled = this.Enabled;
            foreach (CommandTrigger trigger in this.triggers)
            {
                trigger.Enabled = enabled;
            }
        }

        internal void AddTrigger(CommandTrigger trigger)
        {
            this.triggers.Add(trigger);
            this.UpdateCommand();
        }
    }
}
