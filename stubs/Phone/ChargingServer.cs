// Part of the simulated phone (stand-in for a real phone): the energy management requests of the
// test server (SOS test resource 0x58): USB charging on and off, battery voltage.
using System;
using System.Collections.Generic;
using System.Globalization;

namespace Stubs.Phone
{
    /// <summary>
    /// TS_EM_CONTROL_WRITE_REQ and TS_EM_CONTROL_READ_REQ, answered from the profile values
    /// BatteryVoltage (mV) and UsbCharging (On or Off); a write also keeps ChargingCurrent and
    /// ChargingVoltage.
    /// </summary>
    internal static class ChargingServer
    {
        internal const string BatteryVoltage = "BatteryVoltage";
        internal const string UsbCharging = "UsbCharging";
        internal const string ChargingCurrent = "ChargingCurrent";
        internal const string ChargingVoltage = "ChargingVoltage";

        private const byte ControlWriteReq = 0x80;
        private const byte ControlWriteResp = 0x81;
        private const byte ControlReadReq = 0x88;
        private const byte ControlReadResp = 0x89;
        private const byte ControlSubBlock = 0x98;
        private const byte VoltageSubBlock = 0xA1;
        private const byte TestOk = 0;
        private const byte TestIllegalSbId = 4;

        internal static void Register(SimulatedPhone phone)
        {
            PhoneState state = phone.State;

            // Request: [0] transaction, [1] sub-block count, 8-byte sub-blocks
            // [0x98, 8, 0, selector, value (4 bytes)]; selector 0 input current, 2 supply switch,
            // 3 charging voltage. Reply: [0] transaction, [1] status.
            phone.Isi.Register(CommonServer.SosTestResource, ControlWriteReq, data =>
            {
                if (state.Get(UsbCharging) == null || data.Length < 2)
                {
                    return null;
                }

                Dictionary<string, string> written = new Dictionary<string, string>();
                byte status = TestOk;
                for (int i = 0, offset = 2; i < data[1]; i++, offset += 8)
                {
                    if (offset + 8 > data.Length || data[offset] != ControlSubBlock || data[offset + 1] != 8)
                    {
                        status = TestIllegalSbId;
                        break;
                    }

                    string value = ProfileEntries.DWord(data, offset + 4).ToString(CultureInfo.InvariantCulture);
                    switch (data[offset + 3])
                    {
                        case 0:
                            written[ChargingCurrent] = value;
                            break;
                        case 2:
                            written[UsbCharging] = value == "0" ? "Off" : "On";
                            break;
                        case 3:
                            written[ChargingVoltage] = value;
                            break;
                        default:
                            status = TestIllegalSbId;
                            break;
                    }
                }

                if (status == TestOk)
                {
                    foreach (KeyValuePair<string, string> value in written)
                    {
                        state.Set(value.Key, value.Value);
                    }
                }

                return new IsiReply(ControlWriteResp, new byte[] { data[0], status });
            });

            // Reply: [0] status, [1] sub-block count 1, [0xA1, 8, 0, 0, voltage (4 bytes)].
            phone.Isi.Register(CommonServer.SosTestResource, ControlReadReq, data =>
            {
                string voltage = state.Get(BatteryVoltage);
                if (voltage == null)
                {
                    return null;
                }

                List<byte> reply = new List<byte> { TestOk, 1, VoltageSubBlock, 8, 0, 0 };
                ProfileEntries.AddDWord(reply, ProfileEntries.Number(voltage, 0));
                return new IsiReply(ControlReadResp, reply);
            });
        }
    }
}
