/*
 * Drives the Murzim product info and product mode plug-ins, with their real views and models, on a
 * simulated Murzim phone. Connect uses the base class to plug in a phone in a given software mode
 * with a profile body, then builds a MurzimProduct from its JSON link and ISI connection. View
 * tests put a view in a shown form, activate it and poll with WaitFor, which pumps the message
 * loop, until the read has filled the grid or re-enabled a control. Rows are checked by label in
 * column 1 and value in column 2, while column 0 is the warning column that the display policy
 * governs.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading;
using System.Windows.Forms;
using System.Xml;
using Nokia.CareSuite.Framework.Preferences;
using Nokia.CareSuite.Framework.Service;
using Nokia.CareSuite.PlugIns;
using Nokia.CareSuite.PlugIns.MurzimProductInfo;
using Nokia.CareSuite.PlugIns.MurzimProductMode;
using Nokia.CareSuite.PlugIns.Policy;
using Nokia.CareSuite.PlugIns.ProductSoftwareStatus;
using Nokia.CareSuite.ProductAdaptation;
using Nokia.CareSuite.Reporting.ActionReporting;
using Nokia.CareSuite.ServiceTool;
using Nokia.CareSuite.UI.Controls.Plugin;
using Nokia.Chi.Product.DeviceStartup.Fuse;
using Stubs.Phone;
using Xunit;

namespace ServiceTool.Tests
{
    /// <summary>
    /// The Murzim plug-ins: the real views and models on the adaptations of a
    /// simulated Murzim phone whose profile each test writes.
    /// </summary>
    public class MurzimPlugInTests : MurzimPhoneTest
    {
        /// <summary>
        /// There is no ModuleCode here. Tests that need one prepend it, and without it the module
        /// code read fails.
        /// </summary>
        private const string Values =
            "<TypeDesignator>RM-940</TypeDesignator><ProductCode>059T1X2</ProductCode>" +
            "<BasicProductCode>059T1X0</BasicProductCode><Psn>MZ1234567</Psn><Imei>004402123456789</Imei>" +
            "<HwVersion>1001</HwVersion><SwVersion>3051.40000.1349</SwVersion>" +
            "<PiaProtocolVersion>1.2</PiaProtocolVersion><PiaAppVersion>3.4</PiaAppVersion>" +
            "<BootManagerProtocolVersion>2.1</BootManagerProtocolVersion><BootManagerAppVersion>1.7</BootManagerAppVersion>" +
            "<DeviceState>Normal</DeviceState><TargetState>Normal</TargetState>";

        [Fact]
        public void ExpandingTheBasicSectionFillsRowsFromThePhone()
        {
            // In Os mode with a module code, all 9 basic rows are read successfully.
            MurzimProduct product = this.Connect("Os", "<ModuleCode>0206B33</ModuleCode>" + Values);

            using (var form = new Form())
            {
                // A null policy means the MEF-composed policy from the services is used.
                DataGridView grid = ShowProductInfo(form, product, null, 9);

                // Rows are keyed by label; a duplicated label would make ToDictionary throw.
                Dictionary<string, string> rows = grid.Rows.Cast<DataGridViewRow>().ToDictionary(row => (string)row.Cells[1].Value, row => (string)row.Cells[2].Value);
                Assert.Equal("RM-940", rows["Type designator"]);
                Assert.Equal("0206B33", rows["Module Code"]);
                Assert.Equal("MZ1234567", rows["PSN number"]);
                Assert.Equal("004402123456789", rows["IMEI"]);
                Assert.Equal("3051.40000.1349", rows["SW version"]);
                Assert.Equal("SW NOT AVAILABLE", rows["SW version status"]);
                // No read failed, so the warning column stays hidden even under the composed
                // policy.
                Assert.False(grid.Columns[0].Visible);
            }
        }

        [Fact]
        public void InUefiTheBasicSectionShowsTheLabelValues()
        {
            // In PhoneInfoApp mode the basic section fills 7 rows, one of them the hardware
            // version.
            MurzimProduct product = this.Connect("PhoneInfoApp", "<ModuleCode>0206B33</ModuleCode>" + Values);

            using (var form = new Form())
            {
                DataGridView grid = ShowProductInfo(form, product, null, 7);

                Dictionary<string, string> rows = grid.Rows.Cast<DataGridViewRow>().ToDictionary(row => (string)row.Cells[1].Value, row => (string)row.Cells[2].Value);
                Assert.Equal("RM-940", rows["Type designator"]);
                Assert.Equal("1001", rows["Hardware version"]);
            }
        }

        [Theory]
        [InlineData(true)]
        [InlineData(false)]
        public void AFailedReadFollowsTheDisplayPolicy(bool showFailures)
        {
            // The profile has no module code: its read fails.
            MurzimProduct product = this.Connect("Os", Values);

            using (var form = new Form())
            {
                // Expects 9 rows when the failed row is shown and 8 when the policy hides it.
                DataGridView grid = ShowProductInfo(form, product, showFailures ? null : new NoFailuresShown(), showFailures ? 9 : 8);

                DataGridViewRow failed = grid.Rows.Cast<DataGridViewRow>().SingleOrDefault(row => (string)row.Cells[1].Value == "Module Code");
                Assert.Equal(showFailures, grid.Columns[0].Visible);
                Assert.Equal(showFailures, failed != null);
                if (showFailures)
                {
                    // A failed row shows <ERROR> as its value and keeps the exception in the
                    // warning cell's Tag.
                    Assert.Equal("<ERROR>", failed.Cells[2].Value);
                    Assert.IsAssignableFrom<Exception>(failed.Cells[0].Tag);
                }
            }
        }

        [Fact]
        public void TheAutoReadBoxSurvivesASaveOfThePreferences()
        {
            MurzimProduct product = this.Connect("Os", Values);
            // A unique file name keeps this test's preferences apart from other runs.
            string file = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N") + ".xml");
            var preferences = new ApplicationPreferencesManager(file, new XmlDocument[0]);
            // Ticking the box stores it in this manager's preferences; the view is disposed before
            // anything is saved.
            using (var view = new MurzimProductInfoView(product.Ncsd, product.Label, preferences, new ActionReporter(), new SoftwareStatusService(), new NoFailuresShown()))
            {
                ((CheckBox)view.Controls.Find("autoReadCheckBox", true)[0]).Checked = true;
            }

            // Saving, then building a new manager on the same file and calling StartService,
            // stands for a program restart. The file is deleted only after it has been loaded.
            preferences.SavePreferences();
            var restarted = new ApplicationPreferencesManager(file, new XmlDocument[0]);
            restarted.StartService();
            File.Delete(file);
            using (var form = new Form())
            {
                var view = new MurzimProductInfoView(product.Ncsd, product.Label, restarted, new ActionReporter(), new SoftwareStatusService(), new NoFailuresShown());
                form.Controls.Add(view);
                // The view is shown and activated but the section is never expanded, so only the
                // saved box can start the read.
                form.Show();
                ((IActivatable)view).Activate();
                var grid = (DataGridView)view.Controls.Find("gridViewBasic", true)[0];

                // With the box ticked, the basic info is read without a click.
                WaitFor(() => grid.Rows.Count == 8);
                Assert.True(((CheckBox)view.Controls.Find("autoReadCheckBox", true)[0]).Checked);
                ((IActivatable)view).Deactivate();
            }
        }

        [Fact]
        public void ModeChangesRebootToUefiAndBack()
        {
            MurzimProduct product = this.Connect("Os", Values);
            // Each SetProductMode returns the mode reached. Uefi puts the simulated phone in its
            // boot manager, and Test brings it back to Os with DeviceState set to Test.
            var model = new MurzimProductModeModel(product.Ncsd, product.Label, product.Uefi, product.ChiTest);

            Assert.Equal(OperatingMode.Uefi, model.SetProductMode(OperatingMode.Uefi));
            Assert.Equal(PhoneMode.BootManager, SimulatedPhone.Current.Uefi.Mode);
            Assert.Equal(OperatingMode.Test, model.SetProductMode(OperatingMode.Test));
            Assert.Equal(PhoneMode.Os, SimulatedPhone.Current.Uefi.Mode);
            Assert.Equal("Test", Phone.Get("DeviceState"));
        }

        [Fact]
        public void AFailedModeChangeShowsTheError()
        {
            // In USB mass storage the phone answers nothing, so no mode can be set.
            MurzimProduct product = this.Connect("MassStorage", Values);
            var shown = new List<string>();
            // Runs whenever the UI thread goes idle during the mode change, records each error
            // dialog's message and closes the dialog so the wait can finish.
            EventHandler closeErrors = (sender, e) =>
                {
                    // ToList copies the open forms first, because closing one changes
                    // Application.OpenForms during the loop.
                    foreach (Form open in Application.OpenForms.Cast<Form>().Where(f => f.GetType().Name == "ExceptionDialog").ToList())
                    {
                        shown.Add(open.Controls.Find("messageLabel", false)[0].Text);
                        open.Close();
                    }
                };

            using (var form = new Form())
            {
                var view = new MurzimProductModeView(product.Ncsd, product.Label, product.Uefi, product.ChiTest);
                form.Controls.Add(view);
                form.Show();
                var modes = (ComboBox)view.Controls.Find("productModesComboBox", true)[0];
                Application.Idle += closeErrors;
                try
                {
                    // Choosing another entry starts the mode change; the drop-down stays disabled
                    // until the change ends.
                    modes.SelectedIndex = 1;
                    WaitFor(() => modes.Enabled);
                }
                finally
                {
                    // The handler is removed in finally so it can't close dialogs after this test.
                    Application.Idle -= closeErrors;
                }
            }

            // Exactly one error dialog is expected, holding both the general failure text and the
            // phone's not-ready cause.
            Assert.Equal(1, shown.Count);
            Assert.Contains("Changing the product mode failed.", shown[0]);
            Assert.Contains("not ready", shown[0]);
        }

        /// <summary>
        /// Shows the product info view, created with the services the program offers (the display
        /// policy composed with MEF unless another is given), in the form, expands its basic
        /// section and waits until the read has filled in the given number of rows.
        /// </summary>
        private static DataGridView ShowProductInfo(Form form, MurzimProduct product, IDisplayPolicy displayPolicy, int rowCount)
        {
            var services = new ServiceManager();
            // Registers the same view services the program adds, including the composed display
            // policy.
            ConnectedProduct.AddViewServices(services);
            // The preferences file is never saved by this helper, so its name only has to be
            // valid.
            var view = new MurzimProductInfoView(
                product.Ncsd,
                product.Label,
                new ApplicationPreferencesManager(Path.Combine(Path.GetTempPath(), "unused.xml"), new XmlDocument[0]),
                services.GetService<IActionReporting>(),
                services.GetService<IProductSoftwareStatus>(),
                displayPolicy ?? services.GetService<IDisplayPolicy>());
            form.Controls.Add(view);
            form.Show();
            ((IActivatable)view).Activate();
            var section = (Section)view.Controls.Find("basicInfoSection", true)[0];
            var grid = (DataGridView)view.Controls.Find("gridViewBasic", true)[0];
            // Expanding the section starts the read that fills the grid.
            section.IsExpanded = true;
            WaitFor(() => grid.Rows.Count == rowCount);
            return grid;
        }

        private static void WaitFor(Func<bool> condition)
        {
            // Polls for up to 20 seconds. Each pass pumps pending messages so results reach the
            // grid, then sleeps 10 ms, and the assert fails once the deadline passes.
            DateTime deadline = DateTime.UtcNow.AddSeconds(20);
            while (!condition())
            {
                Assert.True(DateTime.UtcNow < deadline, "Timed out.");
                Application.DoEvents();
                Thread.Sleep(10);
            }
        }

        /// <summary>
        /// Plugs in a Murzim phone running the given software with the given profile values, and
        /// creates its adaptations the way the program does.
        /// </summary>
        private MurzimProduct Connect(string mode, string values)
        {
            // Plug comes from the base class and yields the ISI connection used alongside the JSON
            // link.
            DeviceConnections connections = this.Plug(mode, values, ConnectionIdEnum.ISI);
            return new MurzimProduct(this.OpenJsonLink(connections), connections.ChiIsiConnection);
        }

        /// <summary>
        /// A policy that refuses the warning column, so failed reads are left out and column 0
        /// stays hidden.
        /// </summary>
        private sealed class NoFailuresShown : IDisplayPolicy
        {
            public bool CanProductInfoShowsWarningColumn()
            {
                return false;
            }
        }
    }
}
