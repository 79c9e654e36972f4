/*
 * Exercises the Murzim library's raw messaging, JSON messaging, NV, Phone Info App, Boot Manager
 * and flash programming against a simulated phone. Each test builds a profile from Values and a
 * Mode tag and plugs the phone in through MurzimPhoneTest.Plug. It then opens parts on the
 * connection's JSON link and checks their replies, or the simulated phone's state through Phone.
 * Parts opened through Open or OpenJsonLink register their Release in Releases, and Dispose runs
 * those before it unplugs the phone.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading;
using Newtonsoft.Json.Linq;
using Nokia.Chi.Product.DeviceStartup.Fuse;
using Nokia.Murzim.Connectivity;
using Nokia.Murzim.Connectivity.FuseAdaptation;
using Nokia.Murzim.Connectivity.JsonMessaging;
using Nokia.Murzim.Connectivity.ProtocolParsers.JsonRpc_20;
using Nokia.Murzim.Connectivity.RawMessaging;
using Nokia.Murzim.Ncsd.Nv;
using Nokia.Murzim.Uefi.BootManager;
using Nokia.Murzim.Uefi.FlashApp.CoreProgrammerAdaptation;
using Nokia.Murzim.Uefi.PhoneInfoApp;
using Nokia.WindowsPhone8.Definitions.Uefi;
using Stubs.Phone;
using Xunit;

namespace ServiceTool.Tests
{
    /// <summary>
    /// A test on a plugged-in Murzim phone: after it, what it opened is released and the phone
    /// unplugged.
    /// </summary>
    public abstract class MurzimPhoneTest : IDisposable
    {
        /// <summary>
        /// Set by Plug and disposed last in Dispose, after every registered release has run while
        /// the phone is still plugged.
        /// </summary>
        private PluggedPhone phone;

        /// <summary>
        /// Callbacks that Dispose runs in list order before unplugging; where each one lands in the
        /// list decides its release order.
        /// </summary>
        protected List<Action> Releases { get; } = new List<Action>();

        /// <summary>
        /// Reads the state of the phone the simulator currently has plugged, so assertions see what
        /// the tested calls wrote to it.
        /// </summary>
        protected static PhoneState Phone
        {
            get { return SimulatedPhone.Current.State; }
        }

        /// <summary>
        /// Releases what the test opened and unplugs its phone.
        /// </summary>
        public void Dispose()
        {
            foreach (Action release in this.Releases)
            {
                release();
            }

            this.phone.Dispose();
        }

        /// <summary>
        /// Plugs in a Murzim phone running the given software with the given profile values and
        /// waits for its links.
        /// </summary>
        protected DeviceConnections Plug(string mode, string values, ConnectionIdEnum link)
        {
            // The Mode element goes ahead of the other values, e.g. Plug("Os", values, ...) writes
            // a profile body starting <Mode>Os</Mode> with values after it unchanged.
            this.phone = new PluggedPhone("Murzim", "<Mode>" + mode + "</Mode>" + values);
            IChiDeviceStartup startup = ChiDeviceStartup.CreateInstance();
            startup.Initialize();
            // Waits on port 1, the port PhoneLinkTests reads back from a discovered configuration
            // string, with a one-second limit.
            return startup.WaitDeviceReady(1, link, TimeSpan.FromSeconds(1));
        }

        /// <summary>
        /// Opens a Murzim connection on the phone's JSON link.
        /// </summary>
        protected IMurzimFuseConnection OpenJsonLink(DeviceConnections connections)
        {
            // Always uses the JSON connection from discovery, whatever link Plug waited for;
            // Connect waits for the JSON link, so the two match.
            IMurzimFuseConnection connection = MurzimFuseConnection.CreateInstance(connections.dtlConnectionJson);
            connection.Initialize();
            this.Releases.Add(connection.Release);
            return connection;
        }
    }

    /// <summary>
    /// The Murzim library over a FUSE connection to a simulated Murzim phone whose
    /// profile each test writes; the profile's Mode says whether it starts in the OS or in UEFI.
    /// </summary>
    public class MurzimTests : MurzimPhoneTest
    {
        /// <summary>
        /// Profile values every test shares: the reads below expect these strings and numbers back,
        /// and Nv.550 seeds NV item 550 with bytes 0A 0B 0C.
        /// </summary>
        private const string Values =
            "<TypeDesignator>RM-940</TypeDesignator><ProductCode>059T1X2</ProductCode>" +
            "<ModuleCode>0206B33</ModuleCode><BasicProductCode>059T1X0</BasicProductCode>" +
            "<Psn>MZ1234567</Psn><Imei>004402123456789</Imei><HwVersion>1001</HwVersion>" +
            "<SwVersion>3051.40000.1349</SwVersion>" +
            "<BootManagerProtocolVersion>2.1</BootManagerProtocolVersion><BootManagerAppVersion>1.7</BootManagerAppVersion>" +
            "<PiaProtocolVersion>1.2</PiaProtocolVersion><PiaAppVersion>3.4</PiaAppVersion>" +
            "<FlashAppProtocolVersion>1.9</FlashAppProtocolVersion><FlashAppAppVersion>2.5</FlashAppAppVersion>" +
            "<BlockTransferSize>131072</BlockTransferSize><BatteryPercent>87</BatteryPercent><BatteryCurrent>-450</BatteryCurrent>" +
            "<Nv.550>0A0B0C</Nv.550>";

        /// <summary>
        /// Plugs in a Murzim phone in the given mode, discovers it and opens a Murzim
        /// connection on its JSON link.
        /// </summary>
        private IMurzimFuseConnection Connect(string mode)
        {
            return this.OpenJsonLink(this.Plug(mode, Values, ConnectionIdEnum.JSON));
        }

        /// <summary>
        /// Initializes a part and puts its Release at the front of Releases, so the latest part
        /// opened is released first and all of them before the connection that OpenJsonLink
        /// appended.
        /// </summary>
        private T Open<T>(T part) where T : Nokia.Murzim.IInitializable, Nokia.Murzim.IReleasable
        {
            part.Initialize();
            this.Releases.Insert(0, part.Release);
            return part;
        }

        [Fact]
        public void RawMessagingSendsAndReceivesUefiCommands()
        {
            // The first command is sent without reading a reply; only the reply to the second one
            // is checked.
            IMurzimRawMessaging raw = this.Open(MurzimRawMessaging.CreateInstance(this.Connect("BootManager")));

            raw.Send(new[] { (byte)'N', (byte)'O', (byte)'K', (byte)'P' }, TimeSpan.FromMilliseconds(500));
            byte[] reply = raw.SendAndReceive(new[] { (byte)'N', (byte)'O', (byte)'K', (byte)'V' }, TimeSpan.FromMilliseconds(500));

            // The reply begins with the same four bytes as the command it answers, followed by the
            // simulator's payload.
            Assert.Equal(new byte[] { (byte)'N', (byte)'O', (byte)'K', (byte)'V', 0, 3, 1, 2, 3, 4 }, reply);
        }

        [Fact]
        public void PhoneInfoAppReadsThePhonesValues()
        {
            IMurzimPhoneInfoApp pia = this.Open(MurzimPhoneInfoApp.CreateInstance(this.Connect("PhoneInfoApp")));

            Assert.Equal("004402123456789", pia.ReadImei());
            Assert.Equal("MZ1234567", pia.ReadPsn());
            Assert.Equal("3051.40000.1349", pia.ReadVersion());
            PiaInfoQuery info = pia.InfoQuery();
            Assert.Equal(WindowsPhone8UefiApp.PhoneInfoApp, info.UefiApp);
            // PiaProtocolVersion 1.2 gives Major 1 and PiaAppVersion 3.4 gives Minor 4.
            Assert.Equal(1, info.PiaProtocolVersion.Major);
            Assert.Equal(4, info.PiaApplicationVersion.Minor);
            // Both effects are checked on the simulated phone: DisableTimeouts sets its
            // TimeoutsDisabled value to true and ContinueBoot moves its UEFI mode to Os.
            pia.DisableTimeouts();
            pia.ContinueBoot();
            Assert.Equal("true", Phone.Get(MurzimValues.TimeoutsDisabled));
            Assert.Equal(PhoneMode.Os, SimulatedPhone.Current.Uefi.Mode);
        }

        [Fact]
        public void JsonMessagingSendsRequestsAndAJsonFile()
        {
            IMurzimFuseConnection connection = this.Connect("Os");
            // A GUID in N format (32 hex digits, no dashes) keeps the temp file name unique across
            // runs.
            string file = Path.Combine(Path.GetTempPath(), "murzim-" + Guid.NewGuid().ToString("N") + ".json");
            // One JSON-RPC request on a line, followed by blank lines: WriteNVData stores bytes 1,
            // 2, 3 in item 7, which the ReadNVData request below reads back.
            File.WriteAllText(file, "{\"jsonrpc\":\"2.0\",\"method\":\"WriteNVData\",\"params\":{\"MessageVersion\":0,\"ID\":7,\"NVData\":[1,2,3]},\"id\":99}\n\n");
            try
            {
                // The writer and the messaging part below share one connection, so the write and
                // the read reach the same phone state.
                this.Open(MurzimJsonFileToDeviceWriter.CreateInstance(connection)).SendJsonMessagesFromFileToDevice(file);
            }
            finally
            {
                // Deleted in finally, so a failing send still leaves no temp file behind.
                File.Delete(file);
            }

            IMurzimMessaging messaging = this.Open(MurzimMessaging.CreateInstance(connection));
            JsonRpcRequest request = new JsonRpcRequest("ReadNVData") { Parameters = new { MessageVersion = 0, ID = 7 } };
            JsonRpcResponse response = messaging.SendAndReceive(request, TimeSpan.FromMilliseconds(500));

            // The response must carry the id of the request it answers; both ids are compared as
            // strings.
            Assert.Equal(request.Id.ToString(), response.Id.ToString());
            // Result arrives as a JObject; its NVData array converts back to the bytes the file
            // wrote.
            Assert.Equal(new byte[] { 1, 2, 3 }, ((JObject)response.Result)["NVData"].ToObject<byte[]>());
        }

        [Fact]
        public void NvItemsAndEfsFilesAreWrittenReadAndDeleted()
        {
            IMurzimNv nv = this.Open(MurzimNv.CreateInstance(this.Connect("Os")));

            // Item 550 comes from the profile's Nv.550 value.
            Assert.Equal(new byte[] { 0x0A, 0x0B, 0x0C }, nv.ReadNvItem(550));
            // WriteNvItemVerify reports success as a bool, while WriteNvItem has no result to
            // check, so item 552 is read back instead.
            Assert.True(nv.WriteNvItemVerify(551, new byte[] { 9, 8, 7 }));
            nv.WriteNvItem(552, new byte[] { 5 });
            Assert.Equal(new byte[] { 5 }, nv.ReadNvItem(552));
            // 200 bytes counting 0 to 199, so the read back proves that both order and length
            // survive.
            byte[] efs = Enumerable.Range(0, 200).Select(i => (byte)i).ToArray();
            nv.WriteEfsNvItem("info/com_test/efsData.bin", efs);
            Assert.Equal(efs, nv.ReadEfsData("info/com_test/efsData.bin"));
            // Data shorter than 106 bytes is an Item, and 106 bytes or more is Data.
            nv.WriteEfsNvItem("info/com_test/item.bin", new byte[105]);
            nv.WriteEfsNvItem("info/com_test/data.bin", new byte[106]);
            // The simulator records each EFS file's kind under EfsTypePrefix plus its path.
            Assert.Equal("Item", Phone.Get(MurzimValues.EfsTypePrefix + "info/com_test/item.bin"));
            Assert.Equal("Data", Phone.Get(MurzimValues.EfsTypePrefix + "info/com_test/data.bin"));
            nv.DeleteEfsData("info/com_test/efsData.bin");
            // After deletion, the file's key under EfsFilePrefix reads as null.
            Assert.Null(Phone.Get(MurzimValues.EfsFilePrefix + "info/com_test/efsData.bin"));
            nv.FlushNvData();
            // FlushNvData shows on the phone as NvFlushed set to true.
            Assert.Equal("true", Phone.Get(MurzimValues.NvFlushed));
        }

        [Fact]
        public void BootManagerReadsBatteryAndInfoAndChangesMode()
        {
            IMurzimBootManager bootManager = this.Open(MurzimBootManager.CreateInstance(this.Connect("BootManager")));

            // 87 and -450 come straight from BatteryPercent and BatteryCurrent; the negative
            // current keeps its sign.
            BatteryStatus battery = bootManager.BatteryStatus();
            Assert.Equal(87, battery.ChargingPercent);
            Assert.Equal(-450, battery.ChargingCurrent);
            BootManagerInfoQuery info = bootManager.InfoQuery();
            Assert.Equal(WindowsPhone8UefiApp.BootManager, info.UefiApp);
            // Boot Manager 2.1 gives Major 2 and its app 1.7 gives Minor 7; Flash App 1.9 and 2.5
            // give Major 1 and Minor 5, so one Boot Manager query also reports the Flash App's
            // versions.
            Assert.Equal(2, info.BootManagerProtocolVersion.Major);
            Assert.Equal(7, info.BootManagerApplicationVersion.Minor);
            Assert.Equal(131072, info.BlockTransferSize);
            Assert.Equal(1, info.FlashAppProtocolVersion.Major);
            Assert.Equal(5, info.FlashAppApplicationVersion.Minor);
            bootManager.DisableTimeouts();
            // The simulated UEFI mode becomes FlashApp, and Shutdown then sets the phone's
            // ShutDown value, both checked on the phone.
            bootManager.RebootToFlashApp();
            Assert.Equal(PhoneMode.FlashApp, SimulatedPhone.Current.Uefi.Mode);
            bootManager.Shutdown();
            Assert.Equal("true", Phone.Get(MurzimValues.ShutDown));
        }

        [Fact]
        public void FlashAppProgramsAFileWithProgress()
        {
            // Not passed through Open, so its lifecycle runs by hand: Initialize, StartThreads and
            // SubscribeEvents before programming, and the reverse steps after.
            ProgrammerAdaptation programmer = new ProgrammerAdaptation(this.Connect("FlashApp"));
            string file = Path.Combine(Path.GetTempPath(), "murzim-" + Guid.NewGuid().ToString("N") + ".ffu");
            // 9000 bytes of i * 7 kept in the low byte, e.g. i = 37 gives 259, stored as 3.
            byte[] image = Enumerable.Range(0, 9000).Select(i => (byte)(i * 7)).ToArray();
            File.WriteAllBytes(file, image);
            List<ProgressEventArgs> progress = new List<ProgressEventArgs>();
            ManualResetEvent lastReported = new ManualResetEvent(false);
            // The handler can run on the programmer's threads, so the list is locked here and when
            // read; lastReported is set on the report where Current reaches Total.
            programmer.ProgressChange += (sender, e) => { lock (progress) { progress.Add(e); } if (e.Current == e.Total) { lastReported.Set(); } };
            try
            {
                programmer.Initialize();
                programmer.StartThreads();
                programmer.SubscribeEvents();
                programmer.ProgramSignedFfu(file, "secure");
                // Waiting before UnsubscribeEvents keeps the last report from arriving after the
                // handler is removed.
                Assert.True(lastReported.WaitOne(5000), "The last progress report, 9000 of 9000, never came.");
                programmer.UnsubscribeEvents();
                programmer.StopThreads();
                programmer.Release();
            }
            finally
            {
                File.Delete(file);
            }

            // The phone records the image as two uppercase hex digits per byte, so the first bytes
            // 0, 7, 14 read as 00070E.
            Assert.Equal(string.Concat(image.Select(b => b.ToString("X2"))), Phone.Get(MurzimValues.ProgrammedImage));
            Assert.Equal("SignedFfu", Phone.Get(MurzimValues.ProgrammedImageKind));
            Assert.Equal("secure", Phone.Get(MurzimValues.ProgrammedImageOptions));
            lock (progress)
            {
                Assert.NotEmpty(progress);
                // Every report uses the image length, 9000, as Total, and a Current from 1 to
                // 9000.
                Assert.All(progress, e => Assert.Equal(image.Length, e.Total));
                Assert.All(progress, e => Assert.InRange(e.Current, 1, image.Length));
            }
        }

        [Fact]
        public void ReplyWithAnotherLetterGivesInvalidResponseException()
        {
            // A phone in the OS answers a Boot Manager command with a JSON-RPC parse error.
            IMurzimBootManager bootManager = this.Open(MurzimBootManager.CreateInstance(this.Connect("Os")));

            // The mismatched reply fails the call instead of yielding a BatteryStatus.
            Assert.Throws<InvalidResponseException>(() => bootManager.BatteryStatus());
        }

        [Fact]
        public void JsonErrorReplyGivesInvalidResponseParametersException()
        {
            IMurzimNv nv = this.Open(MurzimNv.CreateInstance(this.Connect("Os")));

            // Item 4711 is not in this profile, which seeds only item 550; the phone's JSON-RPC
            // error code -32000 and its text both end up in the exception message.
            InvalidResponseParametersException e = Assert.Throws<InvalidResponseParametersException>(() => nv.ReadNvItem(4711));
            Assert.Contains("NV item not found", e.Message);
            Assert.Contains("-32000", e.Message);
        }

        [Fact]
        public void BusyConnectionGivesTransactionOngoingException()
        {
            IMurzimFuseConnection connection = this.Connect("Os");
            IMurzimNv nv = this.Open(MurzimNv.CreateInstance(connection));
            // held tells the test that the mutex is taken; done tells the holder that it may let
            // go.
            using (ManualResetEvent held = new ManualResetEvent(false))
            using (ManualResetEvent done = new ManualResetEvent(false))
            {
                // Another transaction holds the connection's messaging mutex.
                Thread holder = new Thread(() =>
                {
                    // A second mutex object on the same connection id stands for another
                    // transaction on that connection.
                    MurzimMessagingMutex mutex = new MurzimMessagingMutex(connection.GetConnectionId());
                    mutex.WaitOne(1000);
                    held.Set();
                    done.WaitOne();
                    mutex.ReleaseMutex();
                });
                holder.Start();
                // Blocks until the holder owns the mutex, so the read below cannot take it first.
                held.WaitOne();
                try
                {
                    // ReadNvItem must fail with TransactionOngoingException while the other thread
                    // still holds the mutex.
                    Assert.Throws<TransactionOngoingException>(() => nv.ReadNvItem(550));
                }
                finally
                {
                    // done must be set before Join, since the holder waits on it and joining first
                    // would never return; the holder then releases the mutex on the thread that
                    // took it.
                    done.Set();
                    holder.Join();
                }
            }
        }
    }
}
