// Part of the simulated phone (stand-in for a real phone): device control: mode changes, power
// off and sleep on the ISI MTC server (resource 0x15), call and network states on the test
// server (SOS test resource 0x58).
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Xml;

namespace Stubs.Phone
{
    /// <summary>
    /// MTC_STATE_REQ, MTC_POWER_OFF_REQ and MTC_SLEEP_REQ change DeviceState and TargetState
    /// (read back by <see cref="MtcServer"/>) and keep SleepTime; TS_CALL_TEST_REQ answers from
    /// the profile's &lt;Modem id band mnc mcc signal snr call&gt; entries (call Unknown,
    /// Inactive, Incoming, Connecting or Active). An incoming call reads as active while the
    /// modem's auto-answer is on.
    /// </summary>
    internal static class DeviceControlServer
    {
        internal const string SleepTime = "SleepTime";

        private const byte StateReq = 0x01;
        private const byte StateResp = 100;
        private const byte PowerOffReq = 0x03;
        private const byte PowerOffResp = 102;
        private const byte SleepReq = 0x05;
        private const byte SleepResp = 104;
        private const byte MtcOk = 0;
        private const byte MtcNotAllowed = 2;

        private const byte CallTestReq = 0x04;
        private const byte CallTestResp = 0x05;
        private const byte TestOk = 0;
        private const byte TestIllegalParameter = 2;
        private const byte NetworkSubBlock = 178;

        private static readonly string[] CallStates = { "Unknown", "Inactive", "Incoming", "Connecting", "Active" };

        internal static void Register(SimulatedPhone phone)
        {
            PhoneState state = phone.State;
            List<XmlElement> modems = ProfileEntries.All(phone.Profile, "Modem");
            HashSet<int> autoAnswer = new HashSet<int>();

            // Request: [0] state, [1] 0. Reply: [0] status.
            phone.Isi.Register(MtcServer.Resource, StateReq, data =>
            {
                if (state.Get(PhoneValues.DeviceState) == null || data.Length < 1)
                {
                    return null;
                }

                foreach (KeyValuePair<string, byte> mode in MtcServer.Modes)
                {
                    if (mode.Value == data[0])
                    {
                        state.Set(PhoneValues.DeviceState, mode.Key);
                        state.Set(PhoneValues.TargetState, mode.Key);
                        return new IsiReply(StateResp, new byte[] { MtcOk, 0 });
                    }
                }

                return new IsiReply(StateResp, new byte[] { MtcNotAllowed, 0 });
            });

            // Reply: [0] status.
            phone.Isi.Register(MtcServer.Resource, PowerOffReq, data =>
            {
                if (state.Get(PhoneValues.DeviceState) == null)
                {
                    return null;
                }

                state.Set(PhoneValues.DeviceState, "PowerOff");
                state.Set(PhoneValues.TargetState, "PowerOff");
                return new IsiReply(PowerOffResp, new byte[] { MtcOk, 0 });
            });

            // Request: [0..1] bit 15 reset, bits 0..14 sleep time. Reply: [0] status.
            phone.Isi.Register(MtcServer.Resource, SleepReq, data =>
            {
                if (state.Get(PhoneValues.DeviceState) == null || data.Length < 2)
                {
                    return null;
                }

                state.Set(SleepTime, (((data[0] << 8) | data[1]) & 0x7FFF).ToString(CultureInfo.InvariantCulture));
                return new IsiReply(SleepResp, new byte[] { MtcOk, 0 });
            });

            // Request: [0] modem, [1] command (0x10 auto-answer on, 0x11 off, 0x13 network state,
            // 0x14 call state), [2..] 0 and parameters. Auto-answer reply: [0] status, [1] modem.
            // State replies: [0] modem, [1] status, [2] 0, [3] object, [4] length, [5] count,
            // network [178, 12, band (2), MNC (2), MCC (2), signal (2), SNR (2)] or call
            // [sb, 4, call state, 0].
            phone.Isi.Register(CommonServer.SosTestResource, CallTestReq, data =>
            {
                if (modems.Count == 0 || data.Length < 2)
                {
                    return null;
                }

                XmlElement modem = ProfileEntries.Find(phone.Profile, "Modem", "id", data[0]);
                byte status = modem == null ? TestIllegalParameter : TestOk;
                List<byte> reply;
                switch (data[1])
                {
                    case 0x10:
                    case 0x11:
                        if (modem != null && data[1] == 0x10)
                        {
                            autoAnswer.Add(data[0]);
                        }
                        else
                        {
                            autoAnswer.Remove(data[0]);
                        }

                        return new IsiReply(CallTestResp, new byte[] { status, data[0] });
                    case 0x13:
                        reply = new List<byte> { data[0], status, 0, 0, 0, 0 };
                        if (modem != null)
                        {
                            reply[5] = 1;
                            reply.AddRange(new byte[] { NetworkSubBlock, 12 });
                            foreach (string name in new[] { "band", "mnc", "mcc", "signal", "snr" })
                            {
                                ProfileEntries.AddWord(reply, ProfileEntries.Number(modem.GetAttribute(name), 0));
                            }
                        }

                        break;
                    case 0x14:
                        reply = new List<byte> { data[0], status, 0, 0, 0, 0 };
                        if (modem != null)
                        {
                            int call = Math.Max(0, Array.IndexOf(CallStates, modem.GetAttribute("call")));
                            if (call == 2 && autoAnswer.Contains(data[0]))
                            {
                                call = 4;
                            }

                            reply[5] = 1;
                            reply.AddRange(new byte[] { 0x14, 4, (byte)call, 0 });
                        }

                        break;
                    default:
                        return new IsiReply(CallTestResp, new byte[] { TestIllegalParameter, data[0] });
                }

                reply[4] = (byte)reply.Count;
                return new IsiReply(CallTestResp, reply);
            });
        }
    }
}
