using System;
using System.ComponentModel;
using System.Drawing;

namespace Nokia.CareSuite.ApplicationUI
{
    /// <summary>
    /// Event arguments for ToolItem events.
    /// </summary>
    [Serializable]
    public sealed class ToolItemEventArgs : EventArgs
    {
        #region Constructors (1)

        /// <summary>
        /// Initializes a new instance of the <see cref="ToolItemEventArgs"/> class.
        /// </summary>
        /// <param name="item">The item.</param>
        public ToolItemEventArgs(ToolItem item)
            : base()
        {
            // The item is stored as given. It may be null.
            Item = item;
        }

        #endregion

        #region Properties (1)

        /// <summary>
        /// Gets the item.
        /// </summary>
        /// <value>The item.</value>
        public ToolItem Item { get; private set; }

        #endregion
    }

    /// <summary>
    /// Toolbar item 
    /// </summary>
    public sealed class ToolItem 
    {
        #region Fields (4)

        /// <summary>
        /// Set only through InternalChangeOwner, so an item belongs to at most one Tools instance
        /// at a time.
        /// </summary>
        private Nokia.CareSuite.ApplicationUI.Controls.Tools owner;

        /// <summary>
        /// The button toolitem's text.
        /// </summary>
        private string text;

        /// <summary>
        /// Items start enabled and visible. Their change events fire only on actual changes.
        /// </summary>
        private bool enabled = true;
        private bool visible = true;

        #endregion

        #region Events and Delegates (4)

        /// <summary>
        /// Occurs when [clicked].
        /// </summary>
        public event EventHandler Clicked;

        /// <summary>
        /// Occurs when [enabled changed].
        /// </summary>
        public event EventHandler EnabledChanged;

        /// <summary>
        /// Occurs when [text changed].
        /// </summary>
        public event EventHandler TextChanged;

        /// <summary>
        /// Occurs when [visible changed].
        /// </summary>
        public event EventHandler VisibleChanged;

        #endregion

        #region Constructors (2)

        /// <summary>
        /// Initializes a new instance of the <see cref="ToolItem"/> class.
        /// </summary>
        public ToolItem()
        {
            TabStop = true;
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="ToolItem"/> class.
        /// </summary>
        /// <param name="text">The text.</param>
        public ToolItem(string text)
            : this()
        {
            this.text = text;
        }

        #endregion Constructors

        #region Properties (8)

        /// <summary>
        /// Specifies whether this ToolItem is enabled or disabled.
        /// </summary>
        [Browsable(true)]
        public bool Enabled
        {
            get
            {
                return enabled;
            }
            set
            {
                // An equal value is ignored, so EnabledChanged fires only on a real change.
                if (enabled == value) return;

                enabled = value;
                RaiseEnabledChanged();
            }
        }

        /// <summary>
        /// Gets or sets the icon.
        /// </summary>
        /// <value>The icon.</value>
        [Browsable(true)]
        public Icon Icon { get; set; }

        /// <summary>
        /// Gets the owner.
        /// </summary>
        /// <value>The owner.</value>
        internal Nokia.CareSuite.ApplicationUI.Controls.Tools InternalOwner
        {
            get
            {
                return owner;
            }
        }

        /// <summary>
        /// Gets or sets the tag.
        /// </summary>
        /// <value>The tag.</value>
        public object Tag { get; set; }

        /// <summary>
        /// Specifies the text to be displayed by this ToolItem.
        /// </summary>
        [Browsable(true)]
        public string Text
        {
            get
            {
                return text;
            }
            set
            {
                // Unlike Enabled and Visible, TextChanged fires even when the text does not
                // change.
                text = value;
                RaiseTextChanged();
            }
        }

        /// <summary>
        /// Gets or sets the tooltip.
        /// </summary>
        /// <value>The tooltip.</value>
        public string Tooltip { get; set; }

        /// <summary>
        /// Specifies whether this ToolItem is visible or hidden.
        /// </summary>
        [Browsable(true)]
        public bool Visible
        {
            get
            {
                return visible;
            }
            set
            {
                if (visible != value)
                {
                    visible = value;
                    RaiseVisibleChanged();
                }
            }
        }

        /// <summary>
        /// Gets or sets a value indicating whether this instance can receive focus via Tab.
        /// </summary>
        /// <value><c>true</c> if this instance tab stop; otherwise, <c>false</c>.</value>
        [Browsable(true)]
        [DefaultValue(true)]
        public bool TabStop { get; set; }

        #endregion

        #region Methods (6)

        // Public Methods (1) 

        /// <summary>
        /// Returns a <see cref="System.String"/> that represents this instance.
        /// </summary>
        /// <returns>
        /// A <see cref="System.String"/> that represents this instance.
        /// </returns>
        public override string ToString()
        {
            if (!String.IsNullOrEmpty(Text))
            {
                return Text;
            }
            // Falls back to the type name when there is no text.
            return base.ToString();
        }

        // Internal Methods (5) 

        /// <summary>
        /// Changes the owner of this toolitem. This method is used internal ToolItemCollection class.
        /// </summary>
        /// <param name="newOwner">The new owner.</param>
        internal void InternalChangeOwner(Nokia.CareSuite.ApplicationUI.Controls.Tools newOwner)
        {
            // The item is removed from its previous owner before the new one is recorded, so it is
            // never listed by two owners.
            if (InternalOwner != null)
            {
                InternalOwner.RemoveToolItem(this);
            }

            // Passing null detaches the item from any owner.
            owner = newOwner;
        }

        /// <summary>
        /// The signature matches EventHandler, so it can be wired straight to a control's click
        /// event. The original sender is not passed on, and this item is reported as the sender
        /// instead.
        /// </summary>
        internal void OnToolItemClicked(object sender, EventArgs e)
        {
            RaiseToolItemClicked();
        }

        /// <summary>
        /// Raises the Enabled changed event.
        /// </summary>
        internal void RaiseEnabledChanged()
        {
            var handler = EnabledChanged;
            if (handler != null)
            {
                handler(this, EventArgs.Empty);
            }
        }

        /// <summary>
        /// Raises the Text changed event.
        /// </summary>
        internal void RaiseTextChanged()
        {
            var handler = TextChanged;
            if (handler != null)
            {
                handler(this, EventArgs.Empty);
            }
        }

        /// <summary>
        /// Raises the ToolItemClicked event.
        /// </summary>
        internal void RaiseToolItemClicked()
        {
            var handler = Clicked;
            if (handler != null)
            {
                handler(this, EventArgs.Empty);
            }
        }

        /// <summary>
        /// Raises the Visible changed event.
        /// </summary>
        internal void RaiseVisibleChanged()
        {
            var handler = VisibleChanged;
            if (handler != null)
            {
                handler(this, EventArgs.Empty);
            }
        }

        #endregion Methods
    }
}
