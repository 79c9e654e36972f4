using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Windows.Forms;
using Nokia.CareSuite.WinForms.Views;

namespace Nokia.CareSuite.WinForms.Controls
{
    /// <summary>
    /// The area of the main window that holds the views, one page each; it shows, hides, enables
    /// and disables them by the view's name.
    /// </summary>
    public class WorkArea : UserControl, IView, IWorkArea
    {
        private readonly TabControl tabControl;
        private readonly List<TabPage> pages = new List<TabPage>();

        /// <summary>
        /// Initializes a new instance of the <see cref="WorkArea"/> class.
        /// </summary>
        public WorkArea()
        {
            this.Name = "WorkArea";
            this.tabControl = new TabControl { Dock = DockStyle.Fill };
            this.Controls.Add(this.tabControl);
        }

        /// <summary>
        /// Gets the views, shown or hidden, in the order they were added.
        /// </summary>
        public ReadOnlyCollection<Control> Views
        {
            get { return this.pages.ConvertAll(page => page.Controls[0]).AsReadOnly(); }
        }

        /// <summary>
        /// Adds a view on a page of its own and shows it.
        /// </summary>
        /// <param name="view">The view.</param>
        /// <param name="title">The title of its page.</param>
        public void AddView(Control view, string title)
        {
            var page = new TabPage(title) { Name = view.Name };
            view.Dock = DockStyle.Fill;
            page.Controls.Add(view);
            this.pages.Add(page);
            this.tabControl.TabPages.Add(page);
        }

        /// <summary>
        /// Shows the view with the given name and selects its page.
        /// </summary>
        public bool ShowView(string name)
        {
            TabPage page = this.FindPage(name);
            if (page == null)
            {
                return false;
            }

            if (!this.tabControl.TabPages.Contains(page))
            {
                // Put the page back in its place among the pages shown.
                int index = 0;
                foreach (TabPage other in this.pages)
                {
                    if (other == page)
                    {
                        break;
                    }

                    if (this.tabControl.TabPages.Contains(other))
                    {
                        index++;
                    }
                }

                this.tabControl.TabPages.Insert(index, page);
            }

            this.tabControl.SelectedTab = page;
            return true;
        }

        /// <summary>
        /// Hides the view with the given name.
        /// </summary>
        public bool HideView(string name)
        {
            TabPage page = this.FindPage(name);
            if (page == null)
            {
                return false;
            }

            this.tabControl.TabPages.Remove(page);
            return true;
        }

        /// <summary>
        /// Enables the view with the given name.
        /// </summary>
        public bool EnableView(string name)
        {
            return this.SetViewEnabled(name, true);
        }

        /// <summary>
        /// Disables the view with the given name.
        /// </summary>
        public bool DisableView(string name)
        {
            return this.SetViewEnabled(name, false);
        }

        private bool SetViewEnabled(string name, bool enabled)
        {
            TabPage page = this.FindPage(name);
            if (page == null)
            {
                return false;
            }

            page.Controls[0].Enabled = enabled;
            return true;
        }

        private TabPage FindPage(string name)
        {
            return this.pages.Find(page => page.Controls[0].Name == name);
        }
    }
}
