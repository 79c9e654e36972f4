using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Windows.Forms;

namespace Nokia.CareSuite.ApplicationUI.Controls
{
    /// <summary>
    /// A toolbar of tool items: each item is shown as a button that follows the item's text,
    /// icon, tooltip, enabled and visible state and reports its clicks.
    /// </summary>
    public class Tools : ToolStrip
    {
        private readonly Dictionary<ToolItem, ToolStripButton> buttons = new Dictionary<ToolItem, ToolStripButton>();

        /// <summary>
        /// Initializes a new instance of the <see cref="Tools"/> class.
        /// </summary>
        public Tools()
        {
            this.ToolItems = new ToolItemCollection(this);
        }

        /// <summary>
        /// Gets the tool items.
        /// </summary>
        public ToolItemCollection ToolItems { get; private set; }

        /// <summary>
        /// Removes a tool item from this toolbar.
        /// </summary>
        /// <param name="item">The item.</param>
        internal void RemoveToolItem(ToolItem item)
        {
            this.ToolItems.Remove(item);
        }

        internal void AddButton(ToolItem item, int index)
        {
            var button = new ToolStripButton();
            this.buttons.Add(item, button);
            this.UpdateButton(item, button);
            button.Click += item.OnToolItemClicked;
            item.TextChanged += (sender, e) => this.UpdateButton(item, button);
            item.EnabledChanged += (sender, e) => this.UpdateButton(item, button);
            item.VisibleChanged += (sender, e) => this.UpdateButton(item, button);
            this.Items.Insert(index, button);
        }

        internal void RemoveButton(ToolItem item)
        {
            ToolStripButton button;
            if (this.buttons.TryGetValue(item, out button))
            {
                this.buttons.Remove(item);
                this.Items.Remove(button);
                button.Dispose();
            }
        }

        private void UpdateButton(ToolItem item, ToolStripButton button)
        {
            // A button removed from the toolbar no longer follows its item.
            if (!this.buttons.ContainsKey(item))
            {
                return;
            }

            button.Text = item.Text;
            button.ToolTipText = item.Tooltip;
            button.Image = item.Icon == null ? null : item.Icon.ToBitmap();
            button.Enabled = item.Enabled;
            button.Visible = item.Visible;
        }
    }

    /// <summary>
    /// The tool items of a <see cref="Tools"/> toolbar; an item added here leaves its former
    /// toolbar.
    /// </summary>
    public class ToolItemCollection : Collection<ToolItem>
    {
        private readonly Tools owner;

        internal ToolItemCollection(Tools owner)
        {
            this.owner = owner;
        }

        /// <summary>
        /// Inserts an item and shows its button.
        /// </summary>
        protected override void InsertItem(int index, ToolItem item)
        {
            item.InternalChangeOwner(this.owner);
            base.InsertItem(index, item);
            this.owner.AddButton(item, index);
        }

        /// <summary>
        /// Removes an item and its button.
        /// </summary>
        protected override void RemoveItem(int index)
        {
            ToolItem item = this[index];
            base.RemoveItem(index);
            this.owner.RemoveButton(item);
            if (item.InternalOwner == this.owner)
            {
                item.InternalChangeOwner(null);
            }
        }

        /// <summary>
        /// Replaces an item.
        /// </summary>
        protected override void SetItem(int index, ToolItem item)
        {
            this.RemoveItem(index);
            this.InsertItem(index, item);
        }

        /// <summary>
        /// Removes all items.
        /// </summary>
        protected override void ClearItems()
        {
            while (this.Count > 0)
            {
                this.RemoveItem(this.Count - 1);
            }
        }
    }
}
