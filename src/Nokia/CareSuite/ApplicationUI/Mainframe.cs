using System;
using System.Drawing;
using System.Windows.Forms;
using Nokia.CareSuite.ApplicationUI.Controls;
using Nokia.CareSuite.Framework;
using Nokia.CareSuite.Framework.Diagnostics;
using Nokia.CareSuite.Framework.Preferences;
using Nokia.CareSuite.PlugIns;
using Nokia.CareSuite.WinForms;
using Nokia.CareSuite.WinForms.Controls;
using Nokia.RD.PlugIn;

namespace Nokia.CareSuite.ApplicationUI
{
    /// <summary>
    /// The main window: a menu with the application's commands, a toolbar, and the work area
    /// that hosts the plug-in views of the connected product.
    /// </summary>
    public class Mainframe : Form
    {
        #region Fields

        private readonly ApplicationCore applicationCore;
        private bool fullScreenMode;
        private FormBorderStyle borderStyleBeforeFullScreen;
        private FormWindowState windowStateBeforeFullScreen;
        private Rectangle boundsBeforeFullScreen;

        #endregion

        #region Constructors

        /// <summary>
        /// Initializes a new instance of the <see cref="Mainframe"/> class.
        /// </summary>
        /// <param name="applicationCore">The application core, whose services the views are given.</param>
        public Mainframe(ApplicationCore applicationCore)
        {
            this.applicationCore = applicationCore;
            this.Controller = new MainframeController();
            this.Controller.Initialize(applicationCore);

            this.WorkArea = new WorkArea { Dock = DockStyle.Fill };
            this.Controller.AddHostedView(this.WorkArea);
            this.Tools = new Tools { Dock = DockStyle.Top };

            var menu = new MenuStrip { Name = "mainMenu" };
            var fileMenu = new ToolStripMenuItem("&File");
            var exitItem = new ToolStripMenuItem("E&xit") { Name = "exitMenuItem" };
            fileMenu.DropDownItems.Add(exitItem);
            var viewMenu = new ToolStripMenuItem("&View");
            var fullScreenItem = new ToolStripMenuItem("&Full screen") { Name = "fullScreenMenuItem", ShortcutKeys = Keys.F11 };
            viewMenu.DropDownItems.Add(fullScreenItem);
            this.HelpMenu = new ToolStripMenuItem("&Help");
            var connectionErrorItem = new ToolStripMenuItem("&Connection error info") { Name = "connectionErrorMenuItem" };
            this.HelpMenu.DropDownItems.Add(connectionErrorItem);
            menu.Items.AddRange(new ToolStripItem[] { fileMenu, viewMenu, this.HelpMenu });

            new CommandTrigger(new ApplicationExitCommand(this), exitItem);
            new CommandTrigger(new ViewFullScreenCommand(this), fullScreenItem);
            new CommandTrigger(new ConnectionErrorInfoCommand(this), connectionErrorItem);

            this.Controls.Add(this.WorkArea);
            this.Controls.Add(this.Tools);
            this.Controls.Add(menu);
            this.MainMenuStrip = menu;
            this.ClientSize = new Size(900, 600);
            this.StartPosition = FormStartPosition.CenterScreen;
        }

        #endregion

        #region Properties

        /// <summary>
        /// Gets the controller of the hosted views.
        /// </summary>
        public MainframeController Controller { get; private set; }

        /// <summary>
        /// Gets the work area that holds the plug-in views.
        /// </summary>
        public WorkArea WorkArea { get; private set; }

        /// <summary>
        /// Gets the toolbar.
        /// </summary>
        public Tools Tools { get; private set; }

        /// <summary>
        /// Gets the Help menu, to which the application adds its About entry.
        /// </summary>
        public ToolStripMenuItem HelpMenu { get; private set; }

        /// <summary>
        /// Gets or sets what is known of the last connection error; null if there was none.
        /// </summary>
        public string ConnectionErrorInfo { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether the window covers the whole screen without
        /// borders.
        /// </summary>
        public bool FullScreenMode
        {
            get
            {
                return this.fullScreenMode;
            }

            set
            {
                if (this.fullScreenMode == value)
                {
                    return;
                }

                this.fullScreenMode = value;
                if (value)
                {
                    this.borderStyleBeforeFullScreen = this.FormBorderStyle;
                    this.windowStateBeforeFullScreen = this.WindowState;
                    this.boundsBeforeFullScreen = this.Bounds;
                    this.WindowState = FormWindowState.Normal;
                    this.FormBorderStyle = FormBorderStyle.None;
                    this.Bounds = Screen.FromControl(this).Bounds;
                }
                else
                {
                    this.FormBorderStyle = this.borderStyleBeforeFullScreen;
                    this.Bounds = this.boundsBeforeFullScreen;
                    this.WindowState = this.windowStateBeforeFullScreen;
                }
            }
        }

        #endregion

        #region Methods

        /// <summary>
        /// Shows what is known of the last connection error.
        /// </summary>
        public void ShowConnectionErrorInfo()
        {
            MessageBox.Show(this,
                            this.ConnectionErrorInfo ?? "No connection error has occurred.",
                            "Connection error info",
                            MessageBoxButtons.OK,
                            MessageBoxIcon.Information);
        }

        /// <summary>
        /// Scans for plug-ins where the PlugInScanningAndSearching preference says.
        /// </summary>
        /// <exception cref="PlugInScanException">Unable to scan plug-ins.</exception>
        public void ScanPlugIns()
        {
            var scanner = new PlugInScanner(this.applicationCore.ServiceManager.GetService<PlugInManager>(),
                                            this.applicationCore.ServiceManager.GetService<ApplicationPreferencesManager>());
            scanner.Scan();
        }

        /// <summary>
        /// Shows a view of each scanned plug-in made for the given product family, created with
        /// the services and objects the application offers. A plug-in whose constructor asks for
        /// something not offered is left out.
        /// </summary>
        /// <param name="adaptation">The product family: "Murzim", "Wezen" or "Papi".</param>
        /// <returns>The number of views shown.</returns>
        public int ShowFeatureViews(string adaptation)
        {
            var plugInManager = this.applicationCore.ServiceManager.GetService<PlugInManager>();
            int shown = 0;
            foreach (Type type in plugInManager.PlugInTypes)
            {
                var implementation = (FeatureImplementationAttribute)Attribute.GetCustomAttribute(type, typeof(FeatureImplementationAttribute));
                if (implementation == null || !String.Equals(implementation.Adaptation, adaptation, StringComparison.OrdinalIgnoreCase)
                    || !typeof(Control).IsAssignableFrom(type))
                {
                    continue;
                }

                var view = (Control)plugInManager.CreatePlugIn(type, this.applicationCore.ServiceManager);
                if (view == null)
                {
                    CareSuiteTracer<Mainframe>.WriteInformation("The view {0} is left out: the application offers not all it asks for.", type.FullName);
                    continue;
                }

                var feature = (FeatureAttribute)Attribute.GetCustomAttribute(type, typeof(FeatureAttribute));
                if (String.IsNullOrEmpty(view.Name))
                {
                    view.Name = type.Name;
                }

                this.WorkArea.AddView(view, feature != null ? feature.DisplayName : type.Name);
                var activatable = view as IActivatable;
                if (activatable != null)
                {
                    activatable.Activate();
                }

                shown++;
            }

            return shown;
        }

        #endregion
    }
}
