// Part of the simulated phone (stand-in for a real phone): the connection tests of the test
// server (SOS test resource 0x58): memory cards, AV plug, switches.
using System;
using System.Collections.Generic;
using System.Xml;

namespace Stubs.Phone
{
    /// <summary>
    /// TS_MEMORY_CARD_IF_TEST_REQ, TS_VALUE_READ_REQ (AV plug) and TS_SWITCH_STATE_GET_REQ,
    /// answered from the profile's &lt;MemoryCard number status&gt; entries and the values AvPlug
    /// (Connected or Disconnected), SupportedSwitches and SwitchStates (16-bit bitmaps).
    /// </summary>
    internal static class ConnectionsServer
    {
        internal const string AvPlug = "AvPlug";
        internal const string SupportedSwitches = "SupportedSwitches";
        internal const string SwitchStates = "SwitchStates";

        private const byte MemoryCardReq = 0x4A;
        private const byte ValueReadReq = 0x4E;
        private const byte SwitchStateGetReq = 0x44;
        private const byte AvPlugDevice = 113;

        private const byte TestOk = 0;
        private const byte TestIllegalParameter = 2;
        private const byte TestIllegalDevice = 22;
        private const byte TestInvalidSwitchId = 66;

        internal static void Register(SimulatedPhone phone)
        {
            PhoneState state = phone.State;
            List<XmlElement> cards = ProfileEntries.All(phone.Profile, "MemoryCard");

            // Request: [0] card number, [1] 0. Reply: [0] status, [1] card status.
            phone.Isi.Register(CommonServer.SosTestResource, MemoryCardReq, data =>
            {
                if (cards.Count == 0 || data.Length < 1)
                {
                    return null;
                }

                XmlElement card = ProfileEntries.Find(phone.Profile, "MemoryCard", "number", data[0]);
                return card == null
                    ? new IsiReply(0x4B, new byte[] { TestIllegalParameter, 0 })
                    : new IsiReply(0x4B, new byte[] { TestOk, (byte)ProfileEntries.Number(card.GetAttribute("status"), 0) });
            });

            // Request: [0] device id (113 AV plug), [1] 0. Reply: [0] status, [1] count,
            // [sb, 4, 0, value].
            phone.Isi.Register(CommonServer.SosTestResource, ValueReadReq, data =>
            {
                string plug = state.Get(AvPlug);
                if (plug == null || data.Length < 1)
                {
                    return null;
                }

                if (data[0] != AvPlugDevice)
                {
                    return new IsiReply(0x4F, new byte[] { TestIllegalDevice, 0 });
                }

                byte connected = (byte)(plug.Equals("Connected", StringComparison.OrdinalIgnoreCase) ? 1 : 0);
                return new IsiReply(0x4F, new byte[] { TestOk, 1, AvPlugDevice, 4, 0, connected });
            });

            // Request: [0..1] bitmap of the switches asked. Reply: [0] status (66 when a switch
            // asked is not supported), [1] 0, [2..3] the supported switches asked, [4..5] their
            // states.
            phone.Isi.Register(CommonServer.SosTestResource, SwitchStateGetReq, data =>
            {
                string supportedText = state.Get(SupportedSwitches);
                if (supportedText == null || data.Length < 2)
                {
                    return null;
                }

                int asked = (data[0] << 8) | data[1];
                int supported = ProfileEntries.Number(supportedText, 0) & asked;
                int states = ProfileEntries.Number(state.Get(SwitchStates), 0) & supported;
                List<byte> reply = new List<byte> { supported == asked ? TestOk : TestInvalidSwitchId, 0 };
                ProfileEntries.AddWord(reply, supported);
                ProfileEntries.AddWord(reply, states);
                return new IsiReply(0x45, reply);
            });
        }
    }
}
