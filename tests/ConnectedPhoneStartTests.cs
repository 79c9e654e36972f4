/*
 * Starts the whole service tool in the test process with a simulated phone plugged in and checks
 * what its main window shows. StartAndReadViews arms a 100 ms Windows Forms timer and then calls
 * Start, which blocks while the program runs. The timer ticks on the same thread, waits for a
 * visible Mainframe, records its view type names, product mode text and connection error, and
 * closes it so Start returns. Each test wraps this in a PluggedPhone whose family and profile body
 * set the expected outcome.
 */
using System;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Nokia.CareSuite.ApplicationUI;
using Nokia.CareSuite.Framework.Service;
using Nokia.CareSuite.PlugIns.Policy;
using Nokia.CareSuite.PlugIns.PolicyForInternal;
using Nokia.CareSuite.PlugIns.PapiProductModeSelection;
using Nokia.CareSuite.PlugIns.WezenCdmaProductInfo;
using Nokia.CareSuite.PlugIns.WezenProductMode;
using Nokia.CareSuite.ServiceTool;
using Xunit;

namespace ServiceTool.Tests
{
    /// <summary>
    /// Each instance gets its own configuration folder under the temp path, which Dispose removes.
    /// </summary>
    public class ConnectedPhoneStartTests : IDisposable
    {
        private readonly string folder = Path.Combine(Path.GetTempPath(), "st-phone-" + Guid.NewGuid().ToString("N"));
        /// <summary>
        /// Set from the main window by the timer tick and read afterwards by the failed-connection
        /// test.
        /// </summary>
        private string connectionErrorInfo;

        public void Dispose()
        {
            if (Directory.Exists(this.folder))
            {
                Directory.Delete(this.folder, true);
            }
        }

        /// <summary>
        /// Starts the program with the phone plugged in and gives the views of its main window and
        /// the text of its product mode drop-down.
        /// </summary>
        private string[] StartAndReadViews(out string productMode)
        {
            // Configuration looked up through XDG_CONFIG_HOME lands in this test's folder, so runs
            // don't see each other's settings.
            Environment.SetEnvironmentVariable("XDG_CONFIG_HOME", this.folder);
            // These stay null if no visible main window appears before Start returns.
            string[] views = null;
            string mode = null;
            var timer = new Timer { Interval = 100 };
            timer.Tick += delegate
            {
                // Only a visible Mainframe counts; a window not yet shown is picked up on a later
                // tick.
                Mainframe mainframe = Application.OpenForms.OfType<Mainframe>().FirstOrDefault(form => form.Visible);
                if (mainframe != null)
                {
                    // The timer is stopped before the window is closed, so no further tick runs
                    // against it.
                    timer.Stop();
                    // Sorting by type name makes the assertions independent of the order in which
                    // views were added.
                    views = mainframe.WorkArea.Views.Select(view => view.GetType().Name).OrderBy(name => name).ToArray();
                    // Gives null when no such control exists; SingleOrDefault throws if more than
                    // one matches.
                    mode = mainframe.Controls.Find("productModesComboBox", true).Select(comboBox => comboBox.Text).SingleOrDefault();
                    this.connectionErrorInfo = mainframe.ConnectionErrorInfo;
                    // Closing the main window ends the program's message loop, so the Start call
                    // below returns.
                    mainframe.Close();
                }
            };
            timer.Start();
            // Exit code 0 is expected even when the phone's connection failed.
            Assert.Equal(0, new ServiceToolApplication().Start(new string[0]));
            timer.Dispose();
            productMode = mode;
            return views;
        }

        [Fact]
        public void ProgramShowsTheWezenViewsForAWezenPhone()
        {
            using (new PluggedPhone("Wezen", "<TypeDesignator>RM-820</TypeDesignator><DeviceState>Test</DeviceState>"))
            {
                string mode;
                // The sorted order puts WezenCdmaProductInfoView before WezenProductModeView.
                Assert.Equal(new[] { typeof(WezenCdmaProductInfoView).Name, typeof(WezenProductModeView).Name }, this.StartAndReadViews(out mode));
                Assert.Equal("Test", mode);
            }
        }

        [Fact]
        public void AFailedConnectionOpensTheWindowWithNoViewsAndTellsTheError()
        {
            // A profile that is not well-formed XML: the phone's links can't be read.
            using (new PluggedPhone("Murzim", "<TypeDesignator>RM-1</TypeDesignator><Unclosed>", "port=\"1\""))
            {
                string mode;
                Assert.Empty(this.StartAndReadViews(out mode));
                Assert.Contains("Connection reading failed", this.connectionErrorInfo);
            }
        }

        [Fact]
        public void ProgramShowsThePapiViewForAPapiPhone()
        {
            using (new PluggedPhone("Papi", "<TypeDesignator>RM-356</TypeDesignator><DeviceState>Local</DeviceState>"))
            {
                string mode;
                Assert.Equal(new[] { typeof(PapiProductModeSelectionView).Name }, this.StartAndReadViews(out mode));
                Assert.Equal("Local", mode);
            }
        }

        [Fact]
        public void PapiPhoneGetsTheSoftwareUpdatePolicyComposedWithItsProductInformation()
        {
            using (new PluggedPhone("Papi", "<TypeDesignator>RM-356</TypeDesignator>"))
            {
                var services = new ServiceManager();
                // Register returns the detected family name and fills the service manager without
                // opening any window.
                Assert.Equal("Papi", ConnectedProduct.Register(services));
                Assert.IsType<SoftwareUpdatePolicy>(services.GetService<ISoftwareUpdatePolicy>());
            }
        }
    }
}
