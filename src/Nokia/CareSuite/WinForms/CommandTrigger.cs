using System;
using System.Windows.Forms;
using Nokia.CareSuite.WinForms.Views;

namespace Nokia.CareSuite.WinForms
{
    /// <summary>
    /// Binds a menu or toolbar entry to a command: a click runs the command, and the command sets
    /// the entry's enabled and checked state.
    /// </summary>
    public class CommandTrigger
    {
        private readonly ToolStripItem item;

        /// <summary>
        /// Initializes a new instance of the <see cref="CommandTrigger"/> class.
        /// </summary>
        /// <param name="command">The command.</param>
        /// <param name="item">The menu or toolbar entry.</param>
        public CommandTrigger(Command command, ToolStripItem item)
        {
            this.Command = command;
            this.item = item;
            item.Click += this.HandleItemClick;
            command.AddTrigger(this);
        }

        /// <summary>
        /// Gets the command.
        /// </summary>
        public Command Command { get; private set; }

        /// <summary>
        /// Gets or sets a value indicating whether the entry is enabled.
        /// </summary>
        public bool Enabled
        {
            get { return this.item.Enabled; }
            set { this.item.Enabled = value; }
        }

        /// <summary>
        /// Gets or sets a value indicating whether the entry shows a check mark.
        /// </summary>
        public bool Checked
        {
            get
            {
                var menuItem = this.item as ToolStripMenuItem;
                var button = this.item as ToolStripButton;
                return menuItem != null ? menuItem.Checked : button != null && button.Checked;
            }

            set
            {
                var menuItem = this.item as ToolStripMenuItem;
                var button = this.item as ToolStripButton;
                if (menuItem != null)
                {
                    menuItem.Checked = value;
                }
                else if (button != null)
                {
                    button.Checked = value;
                }
            }
        }

        private void HandleItemClick(object sender, EventArgs e)
        {
            this.Command.Execute();
        }
    }
}
