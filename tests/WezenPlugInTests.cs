/*
 * Runs the Wezen product info and product mode plug-in views against a SimulatedPhone whose
 * profile is an XML file named by an environment variable. PluggedPhone writes that profile,
 * exposes the phone's live state and restores the variable on disposal. ReadSection hosts a view
 * in a form, activates it, expands one section and pumps window messages until its grid has rows.
 * Then it returns the name and value cells. The profile is read when the phone is connected, so
 * each test plugs its own phone first.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using System.Xml;
using FuseLib;
using Nokia.CareSuite.Framework.Preferences;
using Nokia.CareSuite.PlugIns;
using Nokia.CareSuite.PlugIns.Policy;
using Nokia.CareSuite.PlugIns.ProductSoftwareStatus;
using Nokia.CareSuite.PlugIns.WezenCdmaProductInfo;
using Nokia.CareSuite.PlugIns.WezenProductMode;
using Nokia.CareSuite.ProductAdaptation;
using Nokia.CareSuite.ProductSoftwareStatus;
using Nokia.CareSuite.Reporting.ActionReporting;
using Stubs.Phone;
using Xunit;

namespace ServiceTool.Tests
{
    /// <summary>
    /// A phone profile written for one test and plugged in through the profile variable.
    /// </summary>
    internal sealed class PluggedPhone : IDisposable
    {
        /// <summary>
        /// A GUID file name keeps each plugged phone's profile separate.
        /// </summary>
        private readonly string path = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N") + ".xml");
        /// <summary>
        /// Field initializers run before the constructor body, so this captures the variable before
        /// the constructor overwrites it.
        /// </summary>
        private readonly string previous = Environment.GetEnvironmentVariable(SimulatedPhone.ProfileVariable);

        public PluggedPhone(string family, string values, string phoneAttributes = "")
        {
            // Family, attributes and values are concatenated unescaped, so callers must pass text
            // that is already valid XML.
            File.WriteAllText(this.path, "<Phone family=\"" + family + "\" " + phoneAttributes + ">" + values + "</Phone>");
            Environment.SetEnvironmentVariable(SimulatedPhone.ProfileVariable, this.path);
        }

        public string ConnectionId
        {
            // A new ConnectionServices is built on every read, and the second listed identifier is
            // taken.
            get { return new ConnectionServices().ConnectionIdentifiers[1].Guid; }
        }

        public void Set(string name, string value)
        {
            // Writes into the connected phone's live state, so later reads by a view see the new
            // value without rewriting the profile.
            SimulatedPhone.Current.State.Set(name, value);
        }

        public string Get(string name)
        {
            return SimulatedPhone.Current.State.Get(name);
        }

        public void Dispose()
        {
            // Restoring the captured value puts back any profile that was plugged before. When
            // there was none, passing null removes the variable.
            Environment.SetEnvironmentVariable(SimulatedPhone.ProfileVariable, this.previous);
            File.Delete(this.path);
        }

        /// <summary>
        /// Shows a view in a form and pumps its messages until the condition holds.
        /// </summary>
        public static void PumpUntil(Func<bool> condition)
        {
            var watch = Stopwatch.StartNew();
            // The condition is tested before any pumping, so a condition that already holds
            // returns at once.
            while (!condition())
            {
                // Gives up after ten seconds with a failed assertion instead of hanging the run.
                Assert.True(watch.ElapsedMilliseconds < 10000, "Timed out waiting for the view.");
                // Processes pending window messages so the view's asynchronous updates can reach
                // its controls.
                Application.DoEvents();
                System.Threading.Thread.Sleep(10);
            }
        }
    }

    public class WezenPlugInTests
    {
        /// <summary>
        /// Profile values for the Wezen family. Tests remove or change single elements to steer one
        /// read.
        /// </summary>
        private const string WezenValues =
            "<TypeDesignator>RM-820</TypeDesignator><ProductCode>059P1T3</ProductCode><BasicProductCode>059P1T0</BasicProductCode>"
            + "<ModuleCode>0205F12</ModuleCode><SwVersion>1.0.1234.5</SwVersion><HwVersion>2003</HwVersion><Imei>351234567890123</Imei>"
            + "<Psn>ABC123456</Psn><ModelName>Lumia 820</ModelName><SerialNumber>0123456789</SerialNumber><PublicId>00AB</PublicId>"
            + "<BluetoothId>00:11:22:33:44:55</BluetoothId><WlanMacAddress>00:11:22:33:44:66</WlanMacAddress>"
            + "<LifeTimer>1505</LifeTimer><UptimeTimer>61</UptimeTimer><DeviceState>Normal</DeviceState>"
            + "<Esn>80A1B2C3</Esn><Meid>A0000012345678</Meid><Min>5551234567</Min><PrlVersion>10017</PrlVersion>"
            + "<NumberOfNams>2</NumberOfNams><NumberOfMins>1</NumberOfMins>";

        /// <summary>
        /// Answers the view's question about the warning column from a settable flag, so one test
        /// can read the same phone with and without error rows.
        /// </summary>
        private sealed class Policy : IDisplayPolicy
        {
            public bool ShowWarnings { get; set; }

            public bool CanProductInfoShowsWarningColumn()
            {
                return this.ShowWarnings;
            }
        }

        private static T Find<T>(Control view, string name) where T : Control
        {
            // Searches nested controls too. Single fails the test if the name matches no control
            // or several.
            return (T)view.Controls.Find(name, true).Single();
        }

        private static string[][] Rows(DataGridView grid)
        {
            // Takes only the name and value columns. Column 0 holds the warning icon.
            return grid.Rows.Cast<DataGridViewRow>().Select(r => new[] { (string)r.Cells[1].Value, (string)r.Cells[2].Value }).ToArray();
        }

        /// <summary>
        /// Shows the real Wezen Product Info view on the plugged phone in the form.
        /// </summary>
        private static WezenCdmaProductInfoView ShowView(Form form, PluggedPhone phone, bool showWarnings, SoftwareStatusService status)
        {
            // The preferences manager gets an unused path and no documents.
            var view = new WezenCdmaProductInfoView(new WezenAdaptation(phone.ConnectionId), new ApplicationPreferencesManager(Path.Combine(Path.GetTempPath(), "unused.xml"), new XmlDocument[0]), new ActionReporter(),
                status, new Policy { ShowWarnings = showWarnings });
            form.Controls.Add(view);
            form.Show();
            return view;
        }

        /// <summary>
        /// Opens the real Wezen Product Info view on the plugged phone, expands a section and
        /// gives its rows once the read has filled them.
        /// </summary>
        private static string[][] ReadSection(PluggedPhone phone, bool showWarnings, string section, string grid, SoftwareStatusService status = null)
        {
            using (var form = new Form())
            {
                // A fresh SoftwareStatusService is used when the caller has none to control.
                var view = ShowView(form, phone, showWarnings, status ?? new SoftwareStatusService());
                ((IActivatable)view).Activate();
                var gridView = Find<DataGridView>(view, grid);
                // Expanding the section starts its read. The view is activated first.
                Find<Nokia.CareSuite.UI.Controls.Plugin.Section>(view, section).IsExpanded = true;
                // Waits until rows have arrived and the section is no longer busy, so the grid is
                // complete.
                PluggedPhone.PumpUntil(() => gridView.RowCount > 0 && !Find<Nokia.CareSuite.UI.Controls.Plugin.Section>(view, section).IsBusy);
                if (status != null)
                {
                    status.SetStatus(SoftwareStatus.UpToDate);
                    PluggedPhone.PumpUntil(() => true);
                }

                // The rows are copied out before deactivating the view and disposing the form.
                string[][] rows = Rows(gridView);
                ((IActivatable)view).Deactivate();
                return rows;
            }
        }

        [Fact]
        public void ProductInfoCdmaSectionShowsThePhonesCdmaValues()
        {
            using (var phone = new PluggedPhone("Wezen", WezenValues))
            {
                // The decimal forms split the hex value. ESN 80A1B2C3 becomes 128 for 80 followed
                // by 10597059 for A1B2C3. MEID A0000012345678 becomes 2684354578 for A0000012
                // followed by 03430008 for 345678, padded to eight digits.
                string[][] rows = ReadSection(phone, true, "cdmaInfoSection", "cdmaGridView");

                Assert.Equal(
                    new[] { "ESN|80A1B2C3", "ESN decimals|12810597059", "MEID|A0000012345678", "MEID decimals|268435457803430008",
                            "MIN|5551234567", "PRL version|10017", "Number of NAMs|2", "Number of MINs|1" },
                    rows.Select(r => r[0] + "|" + r[1]));
            }
        }

        [Fact]
        public void ProductInfoBasicSectionShowsIdentityAndFollowsTheSoftwareStatus()
        {
            using (var phone = new PluggedPhone("Wezen", WezenValues))
            {
                // Passing its own status service lets ReadSection set UpToDate after the read,
                // which the status row must show as SW UP TO DATE.
                string[][] rows = ReadSection(phone, true, "basicInfoSection", "gridViewBasic", new SoftwareStatusService());

                Assert.Contains(new[] { "Type designator", "RM-820" }, rows);
                Assert.Contains(new[] { "SW version", "1.0.1234.5" }, rows);
                Assert.Contains(new[] { "PSN number", "ABC123456" }, rows);
                Assert.Contains(new[] { "SW version status", "SW UP TO DATE" }, rows);
            }
        }

        [Fact]
        public void ProductInfoFailedReadShowsTheErrorValueOnlyWhereThePolicyAllows()
        {
            // With LifeTimer removed from the profile, that read fails while the uptime read still
            // succeeds.
            using (var phone = new PluggedPhone("Wezen", WezenValues.Replace("<LifeTimer>1505</LifeTimer>", string.Empty)))
            {
                string[][] shown = ReadSection(phone, true, "lifeTimerInfoSection", "gridViewLifeTimer");
                // The same phone is read twice, and only the policy flag differs.
                string[][] hidden = ReadSection(phone, false, "lifeTimerInfoSection", "gridViewLifeTimer");

                // The profile's UptimeTimer of 61 is shown as 1:01.
                Assert.Equal(new[] { "Life timer|<ERROR>", "Uptime timer|1:01" }, shown.Select(r => r[0] + "|" + r[1]));
                Assert.Equal(new[] { "Uptime timer|1:01" }, hidden.Select(r => r[0] + "|" + r[1]));
            }
        }

        [Fact]
        public void ProductInfoWarningIconGoesWithTheErrorAndTheWarningHeaderOpensNothing()
        {
            using (var phone = new PluggedPhone("Wezen", WezenValues))
            using (var form = new Form())
            {
                var view = ShowView(form, phone, true, new SoftwareStatusService());
                var grid = Find<DataGridView>(view, "gridViewBasic");

                // The row first gets an error and a red colour, then a clean value with no error.
                // The icon must go away with the error.
                view.AddBasicProductInfoRow("PSN number", "<ERROR>", new TimeoutException(), System.Drawing.Color.Red);
                view.UpdateBasicProductInfoRow("PSN number", "ABC123456", null, System.Drawing.Color.Black);
                // Column 0 with row index -1 is a click on the warning column header. The private
                // handler is invoked by reflection, and an exception from it would fail the test.
                typeof(WezenCdmaProductInfoView).GetMethod("HandleWarningGridCellClick", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance)
                    .Invoke(view, new object[] { grid, new DataGridViewCellEventArgs(0, -1) });

                Assert.Null(grid.Rows[0].Cells[0].Value);
            }
        }

        [Fact]
        public void ProductModeShowsThePhonesModeAndRefreshReadsItAgain()
        {
            using (var phone = new PluggedPhone("Wezen", WezenValues))
            using (var view = new WezenProductModeView(new WezenAdaptation(phone.ConnectionId)))
            {
                var comboBox = Find<ComboBox>(view, "productModesComboBox");
                ((IActivatable)view).Activate();
                // Activation reads DeviceState from the profile, which is Normal.
                Assert.Equal("Normal", comboBox.Text);

                // Changing the live state to Test makes the refresh below read a different value
                // than activation did.
                phone.Set(PhoneValues.DeviceState, "Test");
                Find<Button>(view, "refreshButton").PerformClick();

                // Checked right after the click without pumping messages, so the refresh must
                // update the combo box synchronously.
                Assert.Equal("Test", comboBox.Text);
            }
        }

        [Fact]
        public void ProductModeIsUndeterminedWithoutAWezenPhone()
        {
            // The profile is for the Murzim family, and the adaptation gets a random connection
            // identifier.
            using (var phone = new PluggedPhone("Murzim", WezenValues))
            using (var view = new WezenProductModeView(new WezenAdaptation(Guid.NewGuid().ToString("B"))))
            {
                ((IActivatable)view).Activate();
                Find<Button>(view, "refreshButton").PerformClick();

                // Neither condition yields a Wezen mode, so the view shows Undetermined.
                Assert.Equal("Undetermined", Find<ComboBox>(view, "productModesComboBox").Text);
            }
        }
    }
}
