using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.IO;
using System.Reflection;
using System.Windows.Forms;
using System.Xml;
using Nokia.CareSuite.ApplicationUI;
using Nokia.CareSuite.ApplicationUI.ApplicationModel;
using Nokia.CareSuite.Framework;
using Nokia.CareSuite.Framework.Diagnostics;
using Nokia.CareSuite.Framework.Preferences;
using Nokia.CareSuite.Framework.SystemInformationProvider;
using Nokia.CareSuite.WinForms.ApplicationModel;
using Nokia.CareSuite.WinForms.Controls;
using Nokia.CareSuite.WinForms.Forms;
using Nokia.RD.PlugIn;

namespace Nokia.CareSuite.ServiceTool
{
    /// <summary>
    /// The service tool: creates the services, the main window and the plug-in scan, and runs
    /// the window as the only instance of the program.
    /// </summary>
    public class ServiceToolApplication : CareSuiteApplication
    {
        /// <summary>
        /// The file of default preferences, beside the program.
        /// </summary>
        public const string DefaultPreferencesFileName = "DefaultPreferences.xml";

        /// <summary>
        /// Gets the folder of the user's preferences and system information files.
        /// </summary>
        public string UserDataFolder
        {
            get
            {
                return Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData), this.ProductSupportToolName);
            }
        }

        /// <summary>
        /// Runs the program until its main window closes.
        /// </summary>
        /// <param name="args">The command line.</param>
        /// <returns>Zero if the program ran successfully.</returns>
        public int Start(string[] args)
        {
            return this.Run(args);
        }

        /// <summary>
        /// Runs the program: reserves the single instance (or hands over to the running one),
        /// shows the splash form while the services start and plug-ins are scanned, then runs
        /// the main window.
        /// </summary>
        protected override int Run(string[] args)
        {
            base.Run(args);
            UntrappedExceptionManager exceptionManager = UntrappedExceptionManager.Instance();
            Application.ThreadException += exceptionManager.ThreadExceptionHandler;
            AppDomain.CurrentDomain.UnhandledException += exceptionManager.AppDomainExceptionHandler;

            // The handlers stay hooked when an exception leaves: Mono runs finally blocks before it
            // raises UnhandledException, so they are unhooked only when the program ends normally.
            using (var application = new WindowsFormsApplication())
            {
                application.AddModule(new SingleApplicationInstanceModule(typeof(ServiceToolApplication).Assembly));
                if (application.Create())
                {
                    var splash = new SplashForm();
                    this.ApplicationContext.MainForm = splash;
                    this.SetApplicationResources(this.ApplicationContext);
                    splash.Show();

                    this.ReportStartupProgress("Starting services...");
                    this.InitializeApplicationCore(this.ApplicationContext);
                    this.Login();

                    this.ReportStartupProgress("Opening the main window...");
                    var mainframe = new Mainframe(this.ApplicationContext.ApplicationCore);
                    this.SetMainframeResources(mainframe);
                    this.SetAboutDialog(mainframe);

                    this.ReportStartupProgress("Scanning plug-ins...");
                    try
                    {
                        mainframe.ScanPlugIns();
                    }
                    catch (PlugInScanException ex)
                    {
                        using (var dialog = new ExceptionDialog(this.ProductSupportToolName, ex.Message, ex))
                        {
                            dialog.ShowDialog(splash);
                        }
                    }

                    this.ReportStartupProgress("Connecting the phone...");
                    string family = null;
                    try
                    {
                        family = ConnectedProduct.Register(this.ApplicationContext.ApplicationCore.ServiceManager);
                    }
                    catch (Exception ex)
                    {
                        // The window opens with no views; Help > Connection error info tells why.
                        CareSuiteTracer<ServiceToolApplication>.WriteError(ex, "Connecting the phone failed.");
                        mainframe.ConnectionErrorInfo = ex.Message;
                    }

                    if (family != null)
                    {
                        mainframe.ShowFeatureViews(family);
                    }

                    this.ApplicationContext.MainForm = mainframe;
                    splash.Close();
                    application.Run(this.ApplicationContext);
                }

                // Else another instance runs and has taken over.
            }

            // The preferences were saved when the message loop ended.
            Application.ApplicationExit -= this.OnApplicationExit;
            Application.ThreadException -= exceptionManager.ThreadExceptionHandler;
            AppDomain.CurrentDomain.UnhandledException -= exceptionManager.AppDomainExceptionHandler;
            return 0;
        }

        /// <summary>
        /// Names the tool by this program's title, also when it is hosted without an entry
        /// assembly.
        /// </summary>
        protected override void SetProductSupportToolName()
        {
            var title = (AssemblyTitleAttribute)Attribute.GetCustomAttribute(typeof(ServiceToolApplication).Assembly,
                                                                             typeof(AssemblyTitleAttribute));
            this.ProductSupportToolName = title.Title;
        }

        /// <summary>
        /// Creates the application core with its services: exceptions, preferences (defaults and
        /// the user's file), the plug-in manager and system information.
        /// </summary>
        protected override void InitializeApplicationCore(CareSuiteApplicationContext appContext)
        {
            var core = new ApplicationCore();
            var exceptionService = new ExceptionService();
            var preferencesManager = new ApplicationPreferencesManager(Path.Combine(this.UserDataFolder, "Preferences.xml"),
                                                                       this.LoadDefaultPreferences());
            var systemInformationController = new SystemInformationController(Path.Combine(this.UserDataFolder, "SystemInfo"));
            core.ServiceManager.AddService(exceptionService);
            core.ServiceManager.AddService(preferencesManager);
            core.ServiceManager.AddService(new PlugInManager());
            core.ServiceManager.AddService(systemInformationController);
            UntrappedExceptionManager.Instance().SetSystemInformationController(systemInformationController);
            exceptionService.StartService();
            preferencesManager.StartService();
            appContext.ApplicationCore = core;
        }

        /// <summary>
        /// Loads the default preferences shipped beside the program.
        /// </summary>
        protected override ReadOnlyCollection<XmlDocument> LoadDefaultPreferences()
        {
            var document = new XmlDocument();
            document.Load(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, DefaultPreferencesFileName));
            return new ReadOnlyCollection<XmlDocument>(new List<XmlDocument> { document });
        }

        /// <summary>
        /// Adds the About entry to the main window's Help menu.
        /// </summary>
        protected override void SetAboutDialog(Mainframe mainFrame)
        {
            Assembly assembly = typeof(ServiceToolApplication).Assembly;
            var aboutItem = new ToolStripMenuItem("&About") { Name = "aboutMenuItem" };
            aboutItem.Click += delegate
            {
                MessageBox.Show(mainFrame,
                                GetAssemblyTitle(assembly) + Environment.NewLine + "Version " + assembly.GetName().Version
                                + Environment.NewLine + GetAssemblyCopyright(assembly),
                                "About " + this.ProductSupportToolName);
            };
            mainFrame.HelpMenu.DropDownItems.Add(aboutItem);
        }

        /// <summary>
        /// Shows the program's name on the splash form.
        /// </summary>
        protected override void SetApplicationResources(CareSuiteApplicationContext appContext)
        {
            appContext.MainForm.Text = this.ProductSupportToolName;
        }

        /// <summary>
        /// Sets the main window's title.
        /// </summary>
        protected override void SetMainframeResources(Mainframe mainframe)
        {
            mainframe.Text = GetAssemblyTitle(typeof(ServiceToolApplication).Assembly);
        }
    }
}
