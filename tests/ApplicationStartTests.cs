/*
 * Xunit tests that start the Service Tool and check what it does: hosting of plug-in views, the
 * menu commands, the handover from a second instance, the dialog for an unhandled exception, and
 * scan errors. The plug-in views declared here live in the test assembly, so a PlugInManager scan
 * finds them. Start and Run block inside a real Windows Forms message loop. Poll puts a timer into
 * that loop so a test can inspect and close forms while the loop runs, and the test disposes the
 * timer once the loop ends. Xunit makes one instance per test, so each test gets its own temporary
 * folder, and Dispose removes it.
 */
using System;
using System.IO;
using System.Linq;
using System.Threading;
using System.Windows.Forms;
using Nokia.CareSuite.ApplicationUI;
using Nokia.CareSuite.ApplicationUI.ApplicationModel;
using Nokia.CareSuite.Framework;
using Nokia.CareSuite.Framework.Preferences;
using Nokia.CareSuite.Framework.SystemInformationProvider;
using Nokia.CareSuite.PlugIns;
using Nokia.CareSuite.ServiceTool;
using Nokia.CareSuite.WinForms.ApplicationModel;
using Nokia.CareSuite.WinForms.Controls;
using Nokia.CareSuite.WinForms.Forms;
using Nokia.RD.PlugIn;
using Nokia.RD.PlugIn.Attributes;
using Xunit;
using Timer = System.Windows.Forms.Timer;

namespace ServiceTool.Tests
{
    /// <summary>What a test plug-in view is handed by the program.</summary>
    public interface ITestAdaptation
    {
    }

    /// <summary>A plug-in view of the Wezen family, for the hosting test.</summary>
    [PlugIn]
    [FeatureImplementation("Wezen")]
    public class TestWezenView : UserControl, IActivatable
    {
        /// <summary>
        /// The hosting test checks that the program fills this parameter with the TestAdaptation
        /// instance it added as a service.
        /// </summary>
        public TestWezenView(ITestAdaptation adaptation)
        {
            this.Name = "TestWezenView";
            this.Adaptation = adaptation;
        }

        public ITestAdaptation Adaptation { get; private set; }

        /// <summary>
        /// Set by Activate. The hosting test expects it to be true once ShowFeatureViews has placed
        /// the view.
        /// </summary>
        public bool Active { get; private set; }

        public void Activate()
        {
            this.Active = true;
        }

        public void Deactivate()
        {
            this.Active = false;
        }
    }

    /// <summary>A plug-in view of the Wezen family that asks for what the program does not offer.</summary>
    [PlugIn]
    [FeatureImplementation("Wezen")]
    public class TestUnofferedView : UserControl
    {
        /// <summary>
        /// No service offers an IFormatProvider. The hosting test still expects
        /// ShowFeatureViews("Wezen") to return 1, so a view whose constructor can't be filled is
        /// left out and does not make the call fail.
        /// </summary>
        public TestUnofferedView(IFormatProvider notOffered)
        {
        }
    }

    /// <summary>A plug-in view of another family.</summary>
    [PlugIn]
    [FeatureImplementation("Murzim")]
    public class TestMurzimView : UserControl
    {
    }

    public class ApplicationStartTests : IDisposable
    {
        /// <summary>
        /// The folder is only named here, not created. Dispose deletes it only if a test's code
        /// wrote into it.
        /// </summary>
        private readonly string folder = Path.Combine(Path.GetTempPath(), "st-tests-" + Guid.NewGuid().ToString("N"));

        public void Dispose()
        {
            if (Directory.Exists(this.folder))
            {
                Directory.Delete(this.folder, true);
            }
        }

        // Runs the action on each tick of a timer in the running message loop until it returns true.
        private static Timer Poll(Func<bool> action)
        {
            // A Windows Forms timer ticks on this thread only while a message loop runs, so the
            // action never runs before Start, Run or ShowDialog pumps messages.
            var timer = new Timer { Interval = 100 };
            timer.Tick += delegate
            {
                if (action())
                {
                    timer.Stop();
                }
            };
            timer.Start();
            return timer;
        }

        private static ToolStripMenuItem MenuItem(Mainframe mainframe, string name)
        {
            // Searches only the first level of drop-down items under each top-level menu. Single
            // throws if the name is missing or appears twice.
            return mainframe.MainMenuStrip.Items.OfType<ToolStripMenuItem>()
                            .SelectMany(menu => menu.DropDownItems.OfType<ToolStripMenuItem>())
                            .Single(item => item.Name == name);
        }

        private static ApplicationCore CreateCore(PlugInManager plugInManager)
        {
            // Mainframe takes its PlugInManager from the core's services, so each test hands in
            // its own manager, scanned or not.
            var core = new ApplicationCore();
            core.ServiceManager.AddService(plugInManager);
            return core;
        }

        [Fact]
        public void StartOpensMainWindowWithPreferencesAndPlugInsAndSavesPreferencesOnExit()
        {
            // The variable is set for the whole process and is not restored afterwards.
            Environment.SetEnvironmentVariable("XDG_CONFIG_HOME", this.folder);
            var application = new RecordingApplication();
            Mainframe mainframe = null;
            string scanPath = null;
            // The first tick that finds a visible Mainframe reads ScanPath before changing it,
            // checks that the splash form has closed, then clicks Exit. Exit ends the loop, which
            // lets Start return.
            Timer timer = Poll(() =>
            {
                mainframe = Application.OpenForms.OfType<Mainframe>().FirstOrDefault(form => form.Visible);
                if (mainframe == null)
                {
                    return false;
                }

                var services = mainframe.Controller.ApplicationCore.ServiceManager;
                var preferences = services.GetService<ApplicationPreferencesManager>();
                scanPath = preferences.GetPreference("PlugInScanningAndSearching").GetPreference<string>("ScanPath").Value;
                Assert.Contains(typeof(TestWezenView), services.GetService<PlugInManager>().PlugInTypes);
                Assert.Empty(Application.OpenForms.OfType<SplashForm>());
                preferences.GetPreference("PlugInScanningAndSearching").GetPreference<string>("ScanPath").Value = "./changed";
                MenuItem(mainframe, "exitMenuItem").PerformClick();
                return true;
            });

            // Start blocks in the message loop until Exit, so the polled assertions have already
            // run when it returns 0.
            Assert.Equal(0, application.Start(new string[0]));
            timer.Dispose();

            Assert.NotNull(mainframe);
            Assert.True(mainframe.IsDisposed);
            // Only one message is recorded because the override adds one each time the core is
            // initialized.
            Assert.Equal(new[] { "Starting services..." }, application.SplashMessages);
            // "." is the value read before the change. The saved file must hold "./changed", which
            // shows the preferences are written on exit.
            Assert.Equal(".", scanPath);
            Assert.Equal("Service Tool - Phone Service Suite", mainframe.Text);
            string saved = File.ReadAllText(Path.Combine(application.UserDataFolder, "Preferences.xml"));
            Assert.Contains("<ScanPath>./changed</ScanPath>", saved);
        }

        [Fact]
        public void ViewsOfTheFamilyAreHostedAndShownHiddenEnabledDisabledByName()
        {
            var plugInManager = new PlugInManager();
            // The test views come from this assembly. ScanErrorInfo serves only as the assertion
            // message.
            plugInManager.Scan();
            Assert.False(plugInManager.ScanError, plugInManager.ScanErrorInfo);
            ApplicationCore core = CreateCore(plugInManager);
            var adaptation = new TestAdaptation();
            core.ServiceManager.AddService(adaptation);

            using (var mainframe = new Mainframe(core))
            {
                // Counts only TestWezenView: TestMurzimView belongs to another family and
                // TestUnofferedView can't be built.
                Assert.Equal(1, mainframe.ShowFeatureViews("Wezen"));
                var view = (TestWezenView)mainframe.WorkArea.Views.Single();
                Assert.Same(adaptation, view.Adaptation);
                Assert.True(view.Active);

                MainframeController controller = mainframe.Controller;
                // GetViewByName finds WorkArea but not the hosted view, while HideView, ShowView,
                // DisableView and EnableView act on the hosted view by that same name.
                Assert.Null(controller.GetViewByName("TestWezenView"));
                Assert.Same(mainframe.WorkArea, controller.GetViewByName("WorkArea"));
                controller.HideView("TestWezenView");
                Assert.False(mainframe.Contains(view));
                controller.ShowView("TestWezenView");
                Assert.True(mainframe.Contains(view));
                controller.DisableView("TestWezenView");
                Assert.False(view.Enabled);
                controller.EnableView("TestWezenView");
                Assert.True(view.Enabled);
                Assert.Throws<ArgumentException>(() => controller.GetViewByName(String.Empty));

                // A family with no views gives 0 and no exception.
                Assert.Equal(0, mainframe.ShowFeatureViews("Papi"));
            }
        }

        [Fact]
        public void MenuCommandsToggleFullScreenAndExit()
        {
            // The plug-in manager is never scanned, since the menu needs no plug-ins.
            using (var mainframe = new Mainframe(CreateCore(new PlugInManager())))
            {
                mainframe.Show();
                // Lets the form show so its bounds are real before they are saved for comparison.
                Application.DoEvents();
                var item = MenuItem(mainframe, "fullScreenMenuItem");
                var bounds = mainframe.Bounds;

                item.PerformClick();
                Assert.True(mainframe.FullScreenMode);
                Assert.True(item.Checked);
                Assert.Equal(FormBorderStyle.None, mainframe.FormBorderStyle);
                // Full screen takes the bounds of the screen that holds the form. The second click
                // must bring back the bounds saved before.
                Assert.Equal(Screen.FromControl(mainframe).Bounds, mainframe.Bounds);

                item.PerformClick();
                Assert.False(mainframe.FullScreenMode);
                Assert.False(item.Checked);
                Assert.Equal(FormBorderStyle.Sizable, mainframe.FormBorderStyle);
                Assert.Equal(bounds, mainframe.Bounds);

                // No message loop runs here, so Exit is checked only through the form no longer
                // being visible.
                MenuItem(mainframe, "exitMenuItem").PerformClick();
                Assert.False(mainframe.Visible);
            }
        }

        [Fact]
        public void SecondInstanceHandsOverToTheFirstAndEnds()
        {
            // A fresh name each run keeps this test from clashing with other runs or a running
            // tool.
            string name = "st-test-" + Guid.NewGuid();
            var first = new WindowsFormsApplication();
            first.AddModule(new SingleApplicationInstanceModule(name));
            Assert.True(first.Create());
            var second = new WindowsFormsApplication();
            second.AddModule(new SingleApplicationInstanceModule(name));

            var form = new Form();
            bool? secondCreated = null;
            string[] handedOver = null;
            // Records what was handed over and closes the form, which ends the first instance's
            // Run.
            EventHandler<InstanceSwitchedEventArgs> switched = (sender, e) =>
            {
                handedOver = e.CommandLine;
                form.Close();
            };
            SingleInstanceProvider.InstanceSwitched += switched;
            // The second Create runs inside the first's message loop so the first can take the
            // handover. The test expects it to return false.
            Timer timer = Poll(() =>
            {
                secondCreated = second.Create();
                return true;
            });
            // Fires on a pool thread after 20 seconds and closes the form through BeginInvoke, so
            // a lost handover ends the loop and fails the assertions instead of hanging the test.
            var watchdog = new System.Threading.Timer(state => form.BeginInvoke((MethodInvoker)form.Close), null, 20000, Timeout.Infinite);
            first.Run(new ApplicationContext(form));
            watchdog.Dispose();
            timer.Dispose();
            // The event is static, so it is unsubscribed before later tests run.
            SingleInstanceProvider.InstanceSwitched -= switched;
            first.Dispose();

            Assert.False(secondCreated);
            // Both instances run in this process, so the handed-over command line is this
            // process's own.
            Assert.Equal(Environment.GetCommandLineArgs(), handedOver);

            // The first instance has released the name: a new start reserves it.
            var third = new WindowsFormsApplication();
            third.AddModule(new SingleApplicationInstanceModule(name));
            Assert.True(third.Create());
            third.Dispose();
        }

        [Fact]
        public void UnhandledExceptionShowsDialogAndWritesSystemInfo()
        {
            // The manager is a single shared instance. Pointing its system information at the test
            // folder keeps the SystemInfo file inside that folder.
            UntrappedExceptionManager manager = UntrappedExceptionManager.Instance();
            manager.SetSystemInformationController(new SystemInformationController(this.folder));
            var exception = new InvalidOperationException("boom");
            ExceptionDialog shown = null;
            // The timer can tick only while the handler pumps messages, as it does while showing
            // the dialog. Closing the dialog lets the handler return.
            Timer timer = Poll(() =>
            {
                shown = Application.OpenForms.OfType<ExceptionDialog>().FirstOrDefault();
                if (shown != null)
                {
                    shown.Close();
                }

                return shown != null;
            });

            manager.ThreadExceptionHandler(this, new ThreadExceptionEventArgs(exception));
            timer.Dispose();

            // The handler's Application.Exit leaves a quit pending under Mono, which ends the next
            // message loop on this thread; a short loop here takes it.
            using (var form = new Form())
            {
                // Closes the form on the first tick, so this loop only takes the pending quit.
                Timer closer = Poll(() =>
                {
                    form.Close();
                    return true;
                });
                Application.Run(form);
                closer.Dispose();
            }

            Assert.NotNull(shown);
            Assert.Same(exception, shown.Exception);
            Assert.Equal("Unexpected error", shown.Text);
            // Exactly one SystemInfo_*.txt file must have been written.
            string file = Directory.GetFiles(this.folder, "SystemInfo_*.txt").Single();
            Assert.Contains("Assemblies:", File.ReadAllText(file));
        }

        [Fact]
        public void ScanErrorBecomesPlugInScanException()
        {
            // Left unscanned, so ScanPlugIns does the scan with the ScanPath from these
            // preferences.
            var plugInManager = new PlugInManager();
            ApplicationCore core = CreateCore(plugInManager);
            var document = new System.Xml.XmlDocument();
            // ScanPath points to a folder under the test folder that is never created.
            document.LoadXml("<Preferences><PlugInScanningAndSearching><ScanPath>" + this.folder
                             + "/missing</ScanPath><SearchPaths /></PlugInScanningAndSearching></Preferences>");
            core.ServiceManager.AddService(new ApplicationPreferencesManager(Path.Combine(this.folder, "p.xml"), new[] { document }));
            core.ServiceManager.GetService<ApplicationPreferencesManager>().StartService();

            using (var mainframe = new Mainframe(core))
            {
                // The scan error comes back wrapped: a PlugInScanException whose inner
                // PlugInScanException names the missing path.
                var ex = Assert.Throws<PlugInScanException>(() => mainframe.ScanPlugIns());
                Assert.IsType<PlugInScanException>(ex.InnerException);
                Assert.Contains("missing", ex.InnerException.Message);
            }
        }

        // Records the progress shown on the splash form when the services start.
        private class RecordingApplication : ServiceToolApplication
        {
            public readonly System.Collections.Generic.List<string> SplashMessages = new System.Collections.Generic.List<string>();

            /// <summary>
            /// Takes the splash form's message before the base method starts the services.
            /// </summary>
            protected override void InitializeApplicationCore(CareSuiteApplicationContext appContext)
            {
                this.SplashMessages.Add(((SplashForm)appContext.MainForm).Message);
                base.InitializeApplicationCore(appContext);
            }
        }

        /// <summary>
        /// Added to the services by the hosting test, which expects the very same instance in the
        /// view's constructor.
        /// </summary>
        private class TestAdaptation : ITestAdaptation
        {
        }
    }
}
