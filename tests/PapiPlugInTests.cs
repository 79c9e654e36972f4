/*
 * Drives the Papi product mode selection view and the product information services against a
 * simulated phone with a Papi profile. Each test plugs the phone in a using block and builds
 * PapiAdaptation on its connection id. It then checks either the view's combo box or the Reader,
 * Comparer and Normalizer services. The phone is disposed, and so unplugged, when its using block
 * ends.
 */
using System;
using System.Linq;
using System.Windows.Forms;
using Nokia.CareSuite.PlugIns.PapiProductModeSelection;
using Nokia.CareSuite.PlugIns.ProductInformation;
using Nokia.CareSuite.ProductAdaptation;
using Nokia.CareSuite.ProductModeManagement;
using Stubs.Phone;
using Xunit;

namespace ServiceTool.Tests
{
    public class PapiPlugInTests
    {
        /// <summary>
        /// SwVersion holds three newline-separated lines; the reader turns the first one, V
        /// 20.02.011, into 20.2.11.
        /// </summary>
        private const string PapiValues =
            "<TypeDesignator>RM-356</TypeDesignator><ProductCode>0553812</ProductCode>"
            + "<SwVersion>V 20.02.011\n04-05-09\nRM-356</SwVersion><DeviceState>Normal</DeviceState>";

        [Fact]
        public void ProductModeSelectionShowsThePhonesModeAndChangesIt()
        {
            using (var phone = new PluggedPhone("Papi", PapiValues))
            using (var form = new Form())
            {
                var papi = new PapiAdaptation(phone.ConnectionId);
                var view = new PapiProductModeSelectionView(papi, new PapiProductModeManager(papi));
                form.Controls.Add(view);
                // Showing the form puts the view and its combo box on screen before Activate reads
                // the phone's mode into it.
                form.Show();
                // Searches child controls recursively for the combo box by name; Single fails
                // unless exactly one matches.
                var comboBox = (ComboBox)view.Controls.Find("productModesComboBox", true).Single();

                view.Activate();
                Assert.Equal("Normal", comboBox.Text);

                // Selecting Test asks the phone to change mode; PumpUntil keeps processing
                // messages until the simulated phone reports Test.
                comboBox.SelectedIndex = comboBox.FindStringExact("Test");
                PluggedPhone.PumpUntil(() => phone.Get(PhoneValues.DeviceState) == "Test");
                Assert.Equal("Test", comboBox.Text);
                view.Deactivate();
            }
        }

        [Fact]
        public void ProductInformationServicesReadCompareAndNormalizeForPapi()
        {
            using (var phone = new PluggedPhone("Papi", PapiValues))
            using (var services = new ProductInformationComposition("Papi", new PapiAdaptation(phone.ConnectionId)))
            {
                Assert.Equal("RM-356", services.Reader.GetProductType());
                Assert.Equal("0553812", services.Reader.GetProductCode());
                Assert.Equal("20.2.11", services.Reader.GetSoftwareVersion());
                // Parts compare as numbers, so 11 beats 9; 19 against 20 decides at the first
                // part, and a missing part counts as 0, so 20.2 equals 20.2.0.
                Assert.Equal(SoftwareVersionComparisonResult.FirstIsBetter, services.Comparer.Compare("20.2.11", "20.2.9"));
                Assert.Equal(SoftwareVersionComparisonResult.SecondIsBetter, services.Comparer.Compare("19.9", "20.0.1"));
                Assert.Equal(SoftwareVersionComparisonResult.AreEqual, services.Comparer.Compare("20.2", "20.2.0"));
                // Leading zeros go from each part and the date and type lines are dropped: V
                // 10.02.034 gives 10.2.34.
                Assert.Equal("10.2.34", services.Normalizer.Normalize("V 10.02.034\n12-03-11\nRM-999"));
            }
        }

        [Fact]
        public void ProductInformationErrors()
        {
            // A profile with only a SwVersion, and one that has no numeric form.
            using (var phone = new PluggedPhone("Papi", "<SwVersion>ICPR71_10w08.1</SwVersion>"))
            using (var services = new ProductInformationComposition("Papi", new PapiAdaptation(phone.ConnectionId)))
            {
                // A value the phone does not give, and an unparsable version that falls back to the raw one.
                var error = Assert.Throws<ProductInformationException>(() => services.Reader.GetProductType());
                Assert.IsType<System.Runtime.InteropServices.COMException>(error.InnerException);
                Assert.Equal("ICPR71_10w08.1", services.Reader.GetSoftwareVersion());
                Assert.Equal(SoftwareVersionComparisonResult.Invalid, services.Comparer.Compare("20.2.11", "ICPR71_10w08.1"));
            }

            // A Murzim phone is plugged while the services still use a Papi adaptation.
            using (var phone = new PluggedPhone("Murzim", PapiValues))
            using (var services = new ProductInformationComposition("Papi", new PapiAdaptation(phone.ConnectionId)))
            {
                // The Papi product is gone: every read fails the same way.
                Assert.Throws<ProductInformationException>(() => services.Reader.GetProductCode());
                Assert.Throws<ProductInformationException>(() => services.Normalizer.Normalize("V 1.0"));
            }
        }
    }
}
