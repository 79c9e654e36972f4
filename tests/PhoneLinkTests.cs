/*
 * Exercises the Chi library against a simulated phone: discovery of ISI and JSON connections, ISI
 * device startup, and product information over ISI through ChiInformation and over JSON-RPC
 * through ChiEnoSWInformation. Each test calls Discover with the Values profile, sometimes with
 * one value removed or a phone attribute added. It then builds the service it needs through
 * Information or EnoSw. Both services act on one simulated phone state, so a value written on one
 * link reads back on the other.
 */
using System;
using System.IO;
using Nokia.Chi.Connectivity;
using Nokia.Chi.Connectivity.FuseAdaptation;
using Nokia.Chi.Product.DeviceStartup.Fuse;
using Nokia.Chi.Product.EnoSWInformation;
using Nokia.Chi.Product.Information;
using Xunit;
using FuseStartup = Nokia.Chi.Product.DeviceStartup.Fuse.ChiDeviceStartup;
using IsiStartup = Nokia.Chi.Product.DeviceStartup;

namespace ServiceTool.Tests
{
    /// <summary>
    /// The Chi library over the phone link: discovery, device startup, product information
    /// over ISI and over JSON-RPC, against a simulated phone
    /// whose profile each test writes.
    /// </summary>
    public class PhoneLinkTests : IDisposable
    {
        /// <summary>
        /// Set by Discover; Dispose unplugs it only when a test has set it.
        /// </summary>
        private PluggedPhone phone;

        /// <summary>
        /// The PSN JX2300417 has 9 characters, the same length as each PSN these tests write
        /// successfully.
        /// </summary>
        private const string Values =
            "<TypeDesignator>RM-1045</TypeDesignator><ProductCode>059V6B4</ProductCode>" +
            "<ModuleCode>0206A17</ModuleCode><BasicProductCode>059V6B0</BasicProductCode>" +
            "<Psn>JX2300417</Psn><Imei>356957061234567</Imei><HwVersion>1010</HwVersion>" +
            "<SwVersion>02540.00019</SwVersion><ModemSwVersion>MPSS.2.0</ModemSwVersion>" +
            "<EnoswVersion>8.10.14219</EnoswVersion><TestServerVersion>1.4.12</TestServerVersion>" +
            "<TestServerDate>2014-06-30</TestServerDate><TestServerComment>SOS</TestServerComment>" +
            "<DeviceState>Normal</DeviceState><TargetState>Normal</TargetState>";

        /// <summary>
        /// Plugs in a phone with the given profile body and discovers its connections on port 1.
        /// </summary>
        private DeviceConnections Discover(string values, string phoneAttributes = "")
        {
            // phoneAttributes passes extra phone attributes to PluggedPhone, such as
            // responding="false" for the silent phone.
            this.phone = new PluggedPhone("Wezen", values, phoneAttributes);
            IChiDeviceStartup startup = FuseStartup.CreateInstance();
            startup.Initialize();
            return startup.WaitDeviceReady(1, ConnectionIdEnum.ISI, TimeSpan.FromSeconds(1));
        }

        /// <summary>
        /// Unplugs the test's phone: the default profile applies again.
        /// </summary>
        public void Dispose()
        {
            if (this.phone != null)
            {
                this.phone.Dispose();
            }
        }

        private static IChiInformation Information(IChiConnection connection)
        {
            IChiInformation information = ChiInformation.CreateInstance(connection);
            information.Initialize();
            // Set right after Initialize on each new instance; EnoSw does the same with a
            // TimeSpan.
            information.ConfigureTimeout = 300;
            return information;
        }

        private static IChiEnoSWInformation EnoSw(IChiConnection connection)
        {
            IChiEnoSWInformation enoSw = ChiEnoSWInformation.CreateInstance(connection);
            enoSw.Initialize();
            enoSw.ConfigureTimeout = TimeSpan.FromMilliseconds(300);
            return enoSw;
        }

        [Fact]
        public void DiscoveryOpensIsiAndJsonConnections()
        {
            DeviceConnections connections = Discover(Values);

            Assert.NotNull(connections.ChiIsiConnection);
            Assert.NotNull(connections.ChiJsonConnection);
            // Discovery gives separate ISI and JSON connections, each with its own id.
            Assert.NotEqual(connections.ChiIsiConnection.GetConnectionId(), connections.ChiJsonConnection.GetConnectionId());
            IChiDeviceStartup anyPort = FuseStartup.CreateInstance();
            anyPort.Initialize();
            // Port 65535 still yields a JSON connection to the phone that Discover plugged on port
            // 1.
            Assert.NotNull(anyPort.WaitDeviceReady(65535, ConnectionIdEnum.JSON, TimeSpan.FromSeconds(1)).ChiJsonConnection);
            int port = 0;
            ConnectionIdEnum type = ConnectionIdEnum.UNKNOWN;
            IChiDeviceStartup parser = FuseStartup.CreateInstance();
            parser.Initialize();
            // Reads the port and link type back from the JSON connection's configuration string:
            // port 1, type JSON.
            parser.ParseConfigurationString(connections.dtlConnectionJson.GetConfiguration(), ref port, ref type);
            Assert.Equal(1, port);
            Assert.Equal(ConnectionIdEnum.JSON, type);
        }

        [Fact]
        public void DeviceStartupReportsTheDeviceReady()
        {
            DeviceConnections connections = Discover(Values);
            IsiStartup.IChiDeviceStartup startup = IsiStartup.ChiDeviceStartup.CreateInstance(connections.ChiIsiConnection);
            startup.Initialize();

            // The status is built from the profile's DeviceState, Psn and TestServer values, with
            // TestServerDate parsed to a DateTime.
            IsiStartup.DeviceStatus status = startup.DeviceReady(TimeSpan.FromSeconds(2));

            Assert.Equal(IsiStartup.DeviceMode.Normal, status.DeviceMode);
            Assert.Equal("JX2300417", status.Psn);
            Assert.Equal("1.4.12", status.TestServerVersion);
            Assert.Equal(new DateTime(2014, 6, 30), status.ReleaseDate);
            Assert.Equal("SOS", status.TestServerVersionComment);
        }

        [Fact]
        public void ProductInformationIsReadAndWrittenOverIsi()
        {
            IChiInformation information = Information(Discover(Values).ChiIsiConnection);

            Assert.Equal("RM-1045", information.GetTypeDesignator());
            Assert.Equal("059V6B4", information.GetProductCode());
            Assert.Equal("0206A17", information.GetModuleCode());
            Assert.Equal("059V6B0", information.GetBasicProductCode());
            Assert.Equal("1010", information.GetHwVersion());
            Assert.Equal("02540.00019", information.GetSwVersion());
            Assert.Equal("MPSS.2.0", information.GetModemSwVersion());
            Assert.Equal("8.10.14219", information.GetEnoswVersion());
            // Each write returns true, and the reads after it return the new values instead of the
            // profile's.
            Assert.True(information.WritePsn("AB1234567"));
            Assert.True(information.WriteHwid("2020"));
            Assert.True(information.WriteProductCode("059X1Z2"));
            Assert.Equal("AB1234567", information.GetPsn());
            Assert.Equal("2020", information.GetHwVersion());
            Assert.Equal("059X1Z2", information.GetProductCode());
        }

        [Fact]
        public void EnoSwInformationIsReadAndWrittenOverJson()
        {
            DeviceConnections connections = Discover(Values);
            IChiEnoSWInformation enoSw = EnoSw(connections.ChiJsonConnection);

            Assert.Equal("RM-1045", enoSw.GetTypeDesignator());
            Assert.Equal("356957061234567", enoSw.GetImei());
            Assert.Equal("02540.00019", enoSw.GetSwVersion());
            Assert.True(enoSw.WritePsn("CD7654321"));
            Assert.True(enoSw.WriteHwid("3030"));
            Assert.True(enoSw.WriteBasicProductCode("059Z9Z9"));
            Assert.Equal("3030", enoSw.GetHwVersion());
            // The phone keeps one state: what JSON wrote, ISI reads.
            Assert.Equal("CD7654321", Information(connections.ChiIsiConnection).GetPsn());
        }

        [Fact]
        public void PsnOfWrongLengthIsRefused()
        {
            DeviceConnections connections = Discover(Values);
            IChiEnoSWInformation enoSw = EnoSw(connections.ChiJsonConnection);

            // A 10-character PSN over ISI and a 6-character one over JSON are both refused, and
            // the profile's 9-character PSN is still there.
            Assert.Throws<InvalidDataException>(() => Information(connections.ChiIsiConnection).WritePsn("AB12345678"));
            Assert.Throws<InvalidDataException>(() => enoSw.WritePsn("AB1234"));
            Assert.Equal("JX2300417", enoSw.GetPsn());
        }

        [Fact]
        public void NotSupportedReplyGivesInvalidDataException()
        {
            // Without ModemSwVersion in the profile, the phone answers that read as not supported.
            IChiInformation information = Information(Discover(Values.Replace("<ModemSwVersion>MPSS.2.0</ModemSwVersion>", string.Empty)).ChiIsiConnection);

            InvalidDataException e = Assert.Throws<InvalidDataException>(() => information.GetModemSwVersion());
            Assert.Contains("not supported", e.Message);
        }

        [Fact]
        public void SilentPhoneGivesTimeoutException()
        {
            // responding="false" makes the phone silent on both links, so the ISI read and the
            // JSON read each end in TimeoutException.
            DeviceConnections connections = Discover(Values, "responding=\"false\"");

            Assert.Throws<TimeoutException>(() => Information(connections.ChiIsiConnection).GetPsn());
            IChiEnoSWInformation enoSw = EnoSw(connections.ChiJsonConnection);
            Assert.Throws<TimeoutException>(() => enoSw.GetImei());
        }

        [Fact]
        public void JsonErrorReplyReachesTheCaller()
        {
            // Without an Imei the JSON-RPC reply is an error with code -32000, which EnoSw raises
            // as InvalidOperationException, while over ISI an absent value gives
            // InvalidDataException.
            DeviceConnections connections = Discover(Values.Replace("<Imei>356957061234567</Imei>", string.Empty));
            IChiEnoSWInformation enoSw = EnoSw(connections.ChiJsonConnection);

            InvalidOperationException e = Assert.Throws<InvalidOperationException>(() => enoSw.GetImei());
            Assert.Contains("Error code: -32000", e.Message);
        }
    }
}
