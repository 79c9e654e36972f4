/*
 * Runs each Chi test area against a simulated phone. Every test writes a profile body into its own
 * temporary folder and points SERVICETOOL_PHONE_PROFILE at it. It then discovers the phone's ISI
 * connection and creates the area's object on that connection, calls Initialize and, in most
 * tests, sets ConfigureTimeout. The assertions check either the values an area decodes from the
 * profile or the state the simulated phone records through SimulatedPhone.Current.State. Dispose
 * clears the variable and deletes the folder, so the default profile applies again afterwards.
 */
using System;
using System.IO;
using System.Linq;
using Nokia.Chi.Connectivity;
using Nokia.Chi.Product.Camera;
using Nokia.Chi.Product.Charging;
using Nokia.Chi.Product.Connections;
using Nokia.Chi.Product.DeviceControl;
using Nokia.Chi.Product.DeviceStartup.Fuse;
using Nokia.Chi.Product.Selftest;
using Nokia.Chi.Product.Sim;
using Nokia.Chi.Product.UserInterface;
using Stubs.Phone;
using Xunit;
using FuseStartup = Nokia.Chi.Product.DeviceStartup.Fuse.ChiDeviceStartup;

namespace ServiceTool.Tests
{
    /// <summary>
    /// The Chi test areas over the phone link: charging, self tests, user interface, connections,
    /// SIM, device control and camera, each through discovery and the area's public class, against a simulated phone whose
    /// profile each test writes.
    /// </summary>
    public class ChiTestAreaTests : IDisposable
    {
        /// <summary>
        /// The shared profile body: two self tests (ids 1 and 5), two touch events, two key events,
        /// two LEDs, memory card 1, two SIM slots, modem 0 and camera 1 with two result blocks.
        /// "Pass" occurs only in SimNfcTest, which the failure test relies on when it replaces that
        /// word.
        /// </summary>
        private const string Values =
            "<DeviceState>Normal</DeviceState><TargetState>Normal</TargetState>" +
            "<BatteryVoltage>3850</BatteryVoltage><UsbCharging>Off</UsbCharging>" +
            "<Selftest id='1' name='ST_LCD_TEST' result='0' friendlyName='Display' description='Checks the display'" +
            " method='Reads the controller' dataDescription='Controller id' detailedData='7 8 9' extendedType='bit16' extendedData='4660 22136' />" +
            "<Selftest id='5' name='ST_BATTERY_TEST' result='1' extendedType='string' extendedData='sensor open' />" +
            "<Touch xmax='1080' ymax='1920'><Event x='100' y='200' pressure='40' state='Pressed' />" +
            "<Event x='300' y='400' pressure='0' state='Released' /></Touch>" +
            "<Keypad><Key code='0x0010' state='Pressed' /><Key code='0x0010' state='Released' /></Keypad>" +
            "<Led channel='0x01' name='Keypad' /><Led channel='0x02' name='Flash' />" +
            "<MemoryCard number='1' status='1' /><AvPlug>Connected</AvPlug>" +
            "<SupportedSwitches>0x1800</SupportedSwitches><SwitchStates>0x0800</SwitchStates>" +
            "<Sim slot='1' state='Inserted' /><Sim slot='2' state='Removed' /><SimNfcTest>Pass</SimNfcTest>" +
            "<Modem id='0' band='0x101' mnc='1' mcc='244' signal='45' snr='12' call='Incoming' />" +
            "<Camera id='1' image='camera.jpg'><Result block='0x24' values='100 900 110 950' />" +
            "<Result block='0x28' values='0 3 10 200' /></Camera>";

        /// <summary>
        /// A fresh folder name per test instance, because xUnit constructs the class once per test;
        /// Discover creates the folder and Dispose removes it.
        /// </summary>
        private readonly string folder = Path.Combine(Path.GetTempPath(), "chi-" + Guid.NewGuid().ToString("N"));

        /// <summary>
        /// Plugs in a phone with the given profile body and gives its ISI connection.
        /// </summary>
        private IChiConnection Discover(string values)
        {
            Directory.CreateDirectory(this.folder);
            string profile = Path.Combine(this.folder, "phone.xml");
            // The body goes inside a Wezen phone element on port 1, so each test only supplies the
            // inner values.
            File.WriteAllText(profile, "<Phone family=\"Wezen\" port=\"1\">" + values + "</Phone>");
            // The variable is process-wide, so this profile stays in force until Dispose clears
            // it.
            Environment.SetEnvironmentVariable("SERVICETOOL_PHONE_PROFILE", profile);
            // A new startup object is created and initialized on every call, before waiting for
            // the device.
            IChiDeviceStartup startup = FuseStartup.CreateInstance();
            startup.Initialize();
            // Waits at most one second for the ISI link. Every area a test creates shares the one
            // connection returned here.
            return startup.WaitDeviceReady(1, ConnectionIdEnum.ISI, TimeSpan.FromSeconds(1)).ChiIsiConnection;
        }

        /// <summary>
        /// Unplugs the test's phone: the default profile applies again.
        /// </summary>
        public void Dispose()
        {
            // Setting the variable to null removes it, so the simulated phone falls back to its
            // default profile.
            Environment.SetEnvironmentVariable("SERVICETOOL_PHONE_PROFILE", null);
            if (Directory.Exists(this.folder))
            {
                // The recursive delete also removes files written by the tests, such as the camera
                // image and the snapped picture.
                Directory.Delete(this.folder, true);
            }
        }

        /// <summary>
        /// Common self-test setup in the order the other areas also use: create, Initialize, then a
        /// 300 timeout before the first request.
        /// </summary>
        private static IChiSelftest Selftest(IChiConnection connection)
        {
            IChiSelftest selftest = ChiSelftest.CreateInstance(connection);
            selftest.Initialize();
            selftest.ConfigureTimeout = 300;
            return selftest;
        }

        [Fact]
        public void UsbChargingIsSwitchedAndBatteryVoltageRead()
        {
            IChiCharging charging = ChiCharging.CreateInstance(Discover(Values));
            charging.Initialize();
            charging.ConfigureTimeout = 300;

            // 3850 is read straight from the profile's BatteryVoltage.
            Assert.Equal(3850, charging.GetBatteryVoltage());
            // The input current is set before switching USB charging on; afterwards the phone
            // holds both ChargingCurrent "500" and UsbCharging "On".
            Assert.True(charging.SetChargingInputCurrent(500));
            Assert.True(charging.UsbChargingControlOn());
            Assert.Equal("On", SimulatedPhone.Current.State.Get("UsbCharging"));
            Assert.Equal("500", SimulatedPhone.Current.State.Get("ChargingCurrent"));
            Assert.True(charging.UsbChargingControlOff());
            Assert.Equal("Off", SimulatedPhone.Current.State.Get("UsbCharging"));
        }

        [Fact]
        public void SelftestsAreListedRunAndDescribed()
        {
            IChiSelftest selftest = Selftest(Discover(Values));
            EnumSelfTestResultCode code;

            // Ids and names come in the order of the profile's Selftest elements: 1 then 5.
            Assert.Equal(new[] { 1, 5 }, (int[])selftest.ReadTestIDs(EnumSelfTestAction.eSelfTestActionAllPossibleTests, out code));
            Assert.Equal(new[] { "ST_LCD_TEST", "ST_BATTERY_TEST" }, (string[])selftest.ReadTestNames(EnumSelfTestAction.eSelfTestActionAllPossibleTests, out code));
            // Results are flat id/result pairs. Before StartTests both ids read 3, not the result
            // attributes from the profile.
            Assert.Equal(new[] { 1, 3, 5, 3 }, (int[])selftest.ReadTestResults(EnumSelfTestAction.eSelfTestActionAllPossibleTests, out code));
            Assert.Equal(EnumSelfTestResultCode.eSelfTestResultCodeOk, selftest.StartTests(EnumSelfTestAction.eSelfTestActionAllPossibleTests));
            // After the run, the pairs carry the profile's results: id 1 gives 0 and id 5 gives 1.
            Assert.Equal(new[] { 1, 0, 5, 1 }, (int[])selftest.WaitTestResults(out code));
            // Listing only id 5 yields the single pair {5, 1}.
            Assert.Equal(new[] { 5, 1 }, (int[])selftest.ReadListedTestResult(new[] { 5 }, out code));
            // The detailed data is the detailedData attribute '7 8 9' read as bytes.
            Assert.Equal(new byte[] { 7, 8, 9 }, (byte[])selftest.RunDetailedTest(1, out code));

            // Id 1 has extendedType bit16, so its data comes back as the shorts 4660 and 22136. Id
            // 5 has type string, so its data lands in extendedResultText instead.
            ExtendedResult extended = selftest.ReadExtDetailedTestResults(1, false);
            Assert.Equal(EnumSelfTestResultCode.eSelfTestResultCodeOk, extended.SelfTestResult);
            Assert.Equal(new short[] { 4660, 22136 }, (short[])extended.extendedResultData);
            Assert.Equal("sensor open", selftest.ReadExtDetailedTestResults(5, false).extendedResultText);

            // The description fields come one for one from the Selftest attributes name,
            // friendlyName, description, method and dataDescription.
            SelftestDescription description = selftest.ReadSelftestDescription(1);
            Assert.Equal("ST_LCD_TEST", description.Name);
            Assert.Equal("Display", description.FriendlyName);
            Assert.Equal("Checks the display", description.Description);
            Assert.Equal("Reads the controller", description.MethodDescription);
            Assert.Equal("Controller id", description.DetailedDataDescription);
        }

        [Fact]
        public void TouchDisplayKeypadAndLedsAreTested()
        {
            IChiUserInterface ui = ChiUserInterface.CreateInstance(Discover(Values));
            ui.Initialize();
            ui.ConfigureTimeout = 300;
            int status;

            // The user interface calls return 0 on success, for start, stop and control alike.
            Assert.Equal(0, ui.TouchTestStart());
            // Ymax comes from the Touch element's ymax attribute, 1920.
            Assert.Equal(1920, ui.TouchTestConfigurationRead().Ymax);
            TouchEvent[] touches = ui.TouchTestResultRead(out status);
            Assert.Equal(new[] { 100, 300 }, touches.Select(t => t.Xcordinate));
            Assert.Equal(new[] { 200, 400 }, touches.Select(t => t.Ycordinate));
            // The second event's state attribute is Released, so it maps to TouchReleased.
            Assert.Equal(TouchEvent.TouchStates.TouchReleased, touches[1].TouchState);
            Assert.Equal(0, ui.TouchTestStop());

            Assert.Equal(0, ui.DisplayTestPicture(0, DisplayPattern.ChessPattern));
            // The simulated phone records the chosen pattern as the text "11".
            Assert.Equal("11", SimulatedPhone.Current.State.Get("DisplayPattern"));

            Assert.Equal(0, ui.KeypadTestStart());
            KeypadResult keys = ui.KeypadResultRead();
            // Both key events carry code 0x0010 and are parsed to 0x10 in profile order, pressed
            // then released.
            Assert.Equal(new[] { 0x10, 0x10 }, keys.ScanCode);
            Assert.Equal(new[] { KeypadState.KeyPressed, KeypadState.KeyReleased }, keys.State);
            Assert.Equal(0, ui.KeypadTestStop());

            LedChannels leds = ui.LedConfRead();
            // Channels are parsed from the hex attributes 0x01 and 0x02, paired with their names
            // in profile order.
            Assert.Equal(new uint[] { 1, 2 }, leds.LedChannel);
            Assert.Equal(new[] { "Keypad", "Flash" }, leds.LedChannelName);
            Assert.Equal(0, ui.LedControlOn(2, 70));
            // After channel 2 is switched on, the phone's LedsOn mask reads 0x00000002; AllLedOff
            // brings it back to all zeros.
            Assert.Equal("0x00000002", SimulatedPhone.Current.State.Get("LedsOn"));
            Assert.Equal(0, ui.AllLedOff());
            Assert.Equal("0x00000000", SimulatedPhone.Current.State.Get("LedsOn"));
        }

        [Fact]
        public void MemoryCardAvPlugAndSwitchesAreRead()
        {
            IChiConnections connections = ChiConnections.CreateInstance(Discover(Values));
            connections.Initialize();
            connections.ConfigureTimeout = 300;

            // Card number 1 has status 1 in the profile, and AvPlug "Connected" also reads as 1.
            Assert.Equal(1, connections.MemoryCardStatus(1));
            Assert.Equal(1, connections.AvPlugStatus());
            // SupportedSwitches 0x1800 is split into single-bit switch ids, lowest first: 0x0800
            // and 0x1000.
            Assert.Equal(new[] { 0x0800, 0x1000 }, connections.SupportedSwitchRead().Select(s => s.SwitchId));
            // The 0x1800 mask is read against SwitchStates 0x0800. The 0x0800 bit is set, so it
            // reads true; the 0x1000 bit is clear, so it reads false.
            SwitchStateInfoStruct[] states = connections.SwitchStateRead(0x1800);
            Assert.Equal(new[] { true, false }, states.Select(s => s.Status));
        }

        [Fact]
        public void SimSlotsAndNfcTestAreRead()
        {
            IChiSim sim = ChiSim.CreateInstance(Discover(Values));
            sim.Initialize();
            sim.ConfigureTimeout = 300;

            // Slot 1 is Inserted and slot 2 is Removed; GetDualSimStatus for slot 2 still returns
            // 1.
            Assert.True(sim.IsSimInserted(1, 0));
            Assert.False(sim.IsSimInserted(2, 0));
            Assert.Equal(1, sim.GetDualSimStatus(2, 0));
            Assert.True(sim.SimNfcTest());
        }

        [Fact]
        public void DeviceStateIsChangedAndReadBack()
        {
            IChiDeviceControl control = ChiDeviceControl.CreateInstance(Discover(Values));
            control.Initialize();
            // This area takes its timeout as a TimeSpan, unlike the integer timeouts of the
            // others.
            control.ConfigureTimeout = TimeSpan.FromMilliseconds(300);

            // The change sets the target state, which both ReadDeviceState().TargetState and
            // GetDeviceEnoswState then report as Test.
            Assert.Equal(0, control.ChangeDeviceEnoswState(DeviceMode.Test));
            Assert.Equal(DeviceMode.Test, control.ReadDeviceState().TargetState);
            Assert.Equal(DeviceMode.Test, control.GetDeviceEnoswState());
            Assert.Equal(0, control.SleepTest(300, true));
            // The phone records the sleep time as given, "300".
            Assert.Equal("300", SimulatedPhone.Current.State.Get("SleepTime"));

            // Modem 0 of the profile: mcc 244 and snr 12 are read directly, and its band attribute
            // is expected to come back as Gsm900.
            NetworkInfo network = control.CallGetNetworkState(0);
            Assert.Equal(NetworkBandInfo.Gsm900, network.NetBandInfo);
            Assert.Equal(244, network.InfoMcc);
            Assert.Equal(12, network.SnrsStrenght);
            // The profile's call attribute is Incoming; after autoanswer is switched on, the same
            // call reads as active.
            Assert.Equal(CallStatus.TestCallIncoming, control.CallGetCallState(0));
            Assert.Equal(0, control.CallSetAutoanswerModeOn(0, NetworkRfMode.Gsm, Operator.ProductionTester));
            Assert.Equal(CallStatus.TestCallActive, control.CallGetCallState(0));

            // Power off changes CurrentState, not just the target state.
            Assert.True(control.PowerOff());
            Assert.Equal(DeviceMode.PowerOff, control.ReadDeviceState().CurrentState);
        }

        [Fact]
        public void PictureIsSnappedToAFileAndTestResultRead()
        {
            IChiConnection connection = Discover(Values);
            // Larger than two parts, so the phone sends it in three.
            byte[] image = Enumerable.Range(0, 600).Select(i => (byte)(i * 7)).ToArray();
            // The bytes are written under the name given by the Camera element's image attribute,
            // so the phone serves exactly these 600 bytes.
            File.WriteAllBytes(Path.Combine(this.folder, "camera.jpg"), image);
            IChiCamera camera = ChiCamera.CreateInstance(connection);
            camera.Initialize();
            camera.ConfigureTimeout = 300;

            // SnapPicture returns the byte count, 600, and writes the picture to the folder as the
            // given name plus ".jpg".
            Assert.Equal(600, camera.SnapPicture(1, false, this.folder, "snap"));
            Assert.Equal(image, File.ReadAllBytes(Path.Combine(this.folder, "snap.jpg")));
            // A second picture under the same name is refused, and the first file stays.
            Assert.Throws<Exception>(() => camera.SnapPicture(1, false, this.folder, "snap"));
            Assert.Equal(image, File.ReadAllBytes(Path.Combine(this.folder, "snap.jpg")));
            // After the shutter test, ShutterBrightnessHigh 950 is the last value of block 0x24
            // and TresholdHigh 200 is the last value of block 0x28.
            Assert.Equal(0, camera.RunTest(1, (int)SensorConfig.ShutterTest));
            CameraResult result = camera.ReadTestResult(1);
            Assert.Equal(1, result.CameraId);
            Assert.Equal(950, result.ShutterBrightnessHigh);
            Assert.Equal(200, result.TresholdHigh);
        }

        [Fact]
        public void FailedStatusesReachTheCaller()
        {
            // The replace flips only the NFC test to Fail. The other failures come from slot,
            // card, switch and camera ids that the profile lacks. No timeout is configured in this
            // test.
            IChiConnection connection = Discover(Values.Replace("Pass", "Fail"));
            IChiConnections connections = ChiConnections.CreateInstance(connection);
            connections.Initialize();
            IChiCamera camera = ChiCamera.CreateInstance(connection);
            camera.Initialize();
            IChiSim sim = ChiSim.CreateInstance(connection);
            sim.Initialize();

            Assert.False(sim.SimNfcTest());
            // Slot 3 and memory card 2 are absent from the profile, and both reads return 0xFF
            // (255) instead of throwing.
            Assert.Equal(0xFF, sim.GetDualSimStatus(3, 0));
            Assert.Equal(255, connections.MemoryCardStatus(2));
            // Mask 0x0001 matches no supported switch, so the read throws rather than returning
            // states.
            Assert.Throws<InvalidDataException>(() => connections.SwitchStateRead(0x0001));
            // Status 5 is expected from a result read with no RunTest before it, and RunTest on
            // camera 4, which is not in the profile, returns 2.
            Assert.Equal(5, camera.ReadTestResult(1).TestResultStatus);
            Assert.Equal(2, camera.RunTest(4, 0));
        }

        [Fact]
        public void UnexpectedReplyIdIsRefused()
        {
            IChiConnection connection = Discover(Values);
            IChiCharging charging = ChiCharging.CreateInstance(connection);
            charging.Initialize();
            IChiSelftest selftest = Selftest(connection);
            // The phone answers with the request's own id (a reflected message).
            SimulatedPhone.Current.Isi.Register(0x58, 0x88, data => new IsiReply(0x88, new byte[] { 0, 1, 0xA1, 8, 0, 0, 0, 0, 1, 0 }));
            // This handler echoes the request data back unchanged under id 0xA0. The extended read
            // then reports NotSupported as its code rather than throwing.
            SimulatedPhone.Current.Isi.Register(0x35, 0xA0, data => new IsiReply(0xA0, data));

            Assert.Throws<InvalidDataException>(() => charging.GetBatteryVoltage());
            Assert.Equal(EnumSelfTestResultCode.eSelfTestResultCodeNotSupported, selftest.ReadExtDetailedTestResults(1, true).SelfTestResult);
        }

        [Fact]
        public void UnknownSelftestIdIsReported()
        {
            IChiSelftest selftest = Selftest(Discover(Values));
            EnumSelfTestResultCode code;

            // Id 9 is not in the profile. Names give one empty string, the detailed test gives no
            // bytes, and each call sets WrongOrMissingID; the result pair comes back as {9, 8}.
            Assert.Equal(new[] { string.Empty }, (string[])selftest.ReadListedTestNames(new[] { 9 }, out code));
            Assert.Equal(EnumSelfTestResultCode.eSelfTestResultCodeWrongOrMissingID, code);
            Assert.Empty((byte[])selftest.RunDetailedTest(9, out code));
            Assert.Equal(EnumSelfTestResultCode.eSelfTestResultCodeWrongOrMissingID, code);
            Assert.Equal(EnumSelfTestResultCode.eSelfTestResultCodeWrongOrMissingID, selftest.ReadExtDetailedTestResults(9, true).SelfTestResult);
            Assert.Equal(new[] { 9, 8 }, (int[])selftest.ReadListedTestResult(new[] { 9 }, out code));
        }
    }
}
