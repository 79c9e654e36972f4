// Part of the simulated phone (stand-in for a real phone): the SIM tests of the test server
// (SOS test resource 0x58): SIM slots and the SIM NFC test.
using System;
using System.Collections.Generic;
using System.Xml;

namespace Stubs.Phone
{
    /// <summary>
    /// TS_SIM_TEST_RUN_REQ and TS_NFC_TEST_REQ, answered from the profile's &lt;Sim slot
    /// state&gt; entries (state Inserted or Removed) and the value SimNfcTest (Pass or Fail).
    /// </summary>
    internal static class SimServer
    {
        internal const string SimNfcTest = "SimNfcTest";

        private const byte SimTestRunReq = 0x86;
        private const byte NfcTestReq = 0x70;

        private const byte TestOk = 0;
        private const byte TestIllegalParameter = 2;
        private const byte TestFail = 0x40;

        internal static void Register(SimulatedPhone phone)
        {
            PhoneState state = phone.State;
            List<XmlElement> slots = ProfileEntries.All(phone.Profile, "Sim");

            // Request: [0] slot, [1] interface type, [2] test (1 insert status, 2 dual SIM
            // status), [3..5] 0. Reply: [0] status, [1] 0, [2] slot, [3] test, [4] 0 inserted or
            // 1 removed.
            phone.Isi.Register(CommonServer.SosTestResource, SimTestRunReq, data =>
            {
                if (slots.Count == 0 || data.Length < 3)
                {
                    return null;
                }

                XmlElement slot = ProfileEntries.Find(phone.Profile, "Sim", "slot", data[0]);
                if (slot == null || (data[2] != 1 && data[2] != 2))
                {
                    return new IsiReply(0x87, new byte[] { TestIllegalParameter, 0, data[0], data[2], 0xFF });
                }

                byte removed = (byte)(slot.GetAttribute("state").Equals("Inserted", StringComparison.OrdinalIgnoreCase) ? 0 : 1);
                return new IsiReply(0x87, new byte[] { TestOk, 0, data[0], data[2], removed });
            });

            // Reply: [0] status.
            phone.Isi.Register(CommonServer.SosTestResource, NfcTestReq, data =>
            {
                string result = state.Get(SimNfcTest);
                if (result == null)
                {
                    return null;
                }

                byte status = result.Equals("Pass", StringComparison.OrdinalIgnoreCase) ? TestOk : TestFail;
                return new IsiReply(0x71, new byte[] { status, 0 });
            });
        }
    }
}
