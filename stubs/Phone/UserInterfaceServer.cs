// Part of the simulated phone (stand-in for a real phone): the user interface tests of the test
// server (SOS test resource 0x58): touch, display pattern, keypad, LEDs.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Text;
using System.Xml;

namespace Stubs.Phone
{
    /// <summary>
    /// TS_TOUCHPAD_TEST_CTRL_REQ, TS_DISPLAY_TEST_REQ, TS_KEYPAD_TEST_REQ, TS_LIGHT_CONTROL_REQ
    /// and TS_LIGHT_CONF_READ_REQ. The profile gives &lt;Touch xmax ymax&gt; with &lt;Event x y
    /// pressure state&gt; entries (state Pressed, Moved or Released), &lt;Keypad&gt; with &lt;Key
    /// code state&gt; entries (state Pressed or Released) and &lt;Led channel name&gt; entries.
    /// Events are reported while their test runs, each once. The pattern shown is kept as
    /// DisplayPattern, the lit LED channels as LedsOn and their intensity as LedIntensity.
    /// </summary>
    internal static class UserInterfaceServer
    {
        internal const string DisplayPattern = "DisplayPattern";
        internal const string LedsOn = "LedsOn";
        internal const string LedIntensity = "LedIntensity";

        private const byte TouchReq = 0x09;
        private const byte DisplayReq = 0x02;
        private const byte KeypadReq = 0x00;
        private const byte LightControlReq = 0x64;
        private const byte LightConfReadReq = 0x66;

        private const byte TestOk = 0;
        private const byte TestIllegalParameter = 2;
        private const byte TouchNotStarted = 2;
        private const byte TouchAlreadyStarted = 3;
        private const byte TestInvalidPattern = 89;
        private const byte TestNotStarted = 98;
        private const byte TestAlreadyStarted = 99;
        private const byte LedSubBlock = 105;

        /// <summary>The display patterns the phone can show (TS display test picture ids).</summary>
        private static readonly byte[] Patterns = { 0x00, 0x02, 0x0B, 0x0E, 0x0F, 0x18, 0x19, 0x1A, 0x70 };

        private static readonly string[] TouchStates = { "Pressed", "Moved", "Released" };

        internal static void Register(SimulatedPhone phone)
        {
            PhoneState state = phone.State;
            XmlElement touch = phone.Profile["Touch"];
            XmlElement keypad = phone.Profile["Keypad"];
            List<XmlElement> leds = ProfileEntries.All(phone.Profile, "Led");
            Queue<XmlElement> touchEvents = null;
            Queue<XmlElement> keyEvents = null;

            // Request: [0] action 0 start, 1 results, 2 stop, 5 configuration. Reply: [0] status,
            // [1] count; configuration [sb, 8, 0, 0, Xmax (2), Ymax (2)]; results per event
            // [sb, 8, X (2), Y (2), pressure, state].
            phone.Isi.Register(CommonServer.SosTestResource, TouchReq, data =>
            {
                if (touch == null || data.Length < 1)
                {
                    return null;
                }

                List<byte> reply = new List<byte> { TestOk, 0 };
                switch (data[0])
                {
                    case 0:
                        if (touchEvents != null)
                        {
                            reply[0] = TouchAlreadyStarted;
                        }
                        else
                        {
                            touchEvents = new Queue<XmlElement>(ProfileEntries.All(touch, "Event"));
                        }

                        break;
                    case 1:
                        if (touchEvents == null)
                        {
                            reply[0] = TouchNotStarted;
                            break;
                        }

                        reply[1] = (byte)touchEvents.Count;
                        while (touchEvents.Count > 0)
                        {
                            XmlElement touchEvent = touchEvents.Dequeue();
                            reply.AddRange(new byte[] { 1, 8 });
                            ProfileEntries.AddWord(reply, ProfileEntries.Number(touchEvent.GetAttribute("x"), 0));
                            ProfileEntries.AddWord(reply, ProfileEntries.Number(touchEvent.GetAttribute("y"), 0));
                            reply.Add((byte)ProfileEntries.Number(touchEvent.GetAttribute("pressure"), 0));
                            reply.Add((byte)Math.Max(0, Array.IndexOf(TouchStates, touchEvent.GetAttribute("state"))));
                        }

                        break;
                    case 2:
                        reply[0] = touchEvents == null ? TouchNotStarted : TestOk;
                        touchEvents = null;
                        break;
                    case 5:
                        reply[1] = 1;
                        reply.AddRange(new byte[] { 5, 8, 0, 0 });
                        ProfileEntries.AddWord(reply, ProfileEntries.Number(touch.GetAttribute("xmax"), 0));
                        ProfileEntries.AddWord(reply, ProfileEntries.Number(touch.GetAttribute("ymax"), 0));
                        break;
                    default:
                        reply[0] = TestIllegalParameter;
                        break;
                }

                return new IsiReply(0x0A, reply);
            });

            // Request: [0] display id, [1] pattern. Reply: [0] status.
            phone.Isi.Register(CommonServer.SosTestResource, DisplayReq, data =>
            {
                if (data.Length < 2)
                {
                    return null;
                }

                if (Array.IndexOf(Patterns, data[1]) < 0)
                {
                    return new IsiReply(0x03, new byte[] { TestInvalidPattern, 0 });
                }

                state.Set(DisplayPattern, data[1].ToString(CultureInfo.InvariantCulture));
                return new IsiReply(0x03, new byte[] { TestOk, 0 });
            });

            // Request: [0] 15 start, 16 stop, 14 read. Reply: [0] status, [1] count; read
            // [sb, length, 0, key count, per key: scan code (2), state (2)].
            phone.Isi.Register(CommonServer.SosTestResource, KeypadReq, data =>
            {
                if (keypad == null || data.Length < 1)
                {
                    return null;
                }

                List<byte> reply = new List<byte> { TestOk, 0 };
                switch (data[0])
                {
                    case 15:
                        reply[0] = keyEvents != null ? TestAlreadyStarted : TestOk;
                        keyEvents = keyEvents ?? new Queue<XmlElement>(ProfileEntries.All(keypad, "Key"));
                        break;
                    case 16:
                        reply[0] = keyEvents == null ? TestNotStarted : TestOk;
                        keyEvents = null;
                        break;
                    case 14:
                        if (keyEvents == null)
                        {
                            reply[0] = TestNotStarted;
                            break;
                        }

                        reply[1] = 1;
                        reply.AddRange(new byte[] { 0x14, 0, 0, (byte)keyEvents.Count });
                        while (keyEvents.Count > 0)
                        {
                            XmlElement key = keyEvents.Dequeue();
                            ProfileEntries.AddWord(reply, ProfileEntries.Number(key.GetAttribute("code"), 0));
                            ProfileEntries.AddWord(reply, key.GetAttribute("state") == "Released" ? 2 : 1);
                        }

                        reply[3] = (byte)(reply.Count - 2);
                        break;
                    default:
                        reply[0] = TestIllegalParameter;
                        break;
                }

                return new IsiReply(0x01, reply);
            });

            // Request: [0] 1 off or 2 on, [1] intensity, [2..5] channel bitmap. Reply: [0] status.
            phone.Isi.Register(CommonServer.SosTestResource, LightControlReq, data =>
            {
                if (leds.Count == 0 || data.Length < 6)
                {
                    return null;
                }

                int configured = 0;
                leds.ForEach(led => configured |= ProfileEntries.Number(led.GetAttribute("channel"), 0));
                int channels = ProfileEntries.DWord(data, 2);
                int lit = ProfileEntries.Number(state.Get(LedsOn), 0);
                if (data[0] == 1)
                {
                    lit &= ~channels;
                }
                else if (data[0] == 2 && (channels & ~configured) == 0)
                {
                    lit |= channels;
                    state.Set(LedIntensity, data[1].ToString(CultureInfo.InvariantCulture));
                }
                else
                {
                    return new IsiReply(0x65, new byte[] { TestIllegalParameter, 0 });
                }

                state.Set(LedsOn, "0x" + lit.ToString("X8", CultureInfo.InvariantCulture));
                return new IsiReply(0x65, new byte[] { TestOk, 0 });
            });

            // Reply: [0] status, [1] count, per LED [105, length, 0, 0, channel (4), name length
            // with its zero, name, 0, padding].
            phone.Isi.Register(CommonServer.SosTestResource, LightConfReadReq, data =>
            {
                if (leds.Count == 0)
                {
                    return null;
                }

                List<byte> reply = new List<byte> { TestOk, (byte)leds.Count };
                foreach (XmlElement led in leds)
                {
                    string name = led.GetAttribute("name");
                    int start = reply.Count;
                    reply.AddRange(new byte[] { LedSubBlock, 0, 0, 0 });
                    ProfileEntries.AddDWord(reply, ProfileEntries.Number(led.GetAttribute("channel"), 0));
                    reply.Add((byte)(name.Length + 1));
                    reply.AddRange(Encoding.ASCII.GetBytes(name));
                    reply.Add(0);
                    ProfileEntries.Pad(reply, start);
                    reply[start + 1] = (byte)(reply.Count - start);
                }

                return new IsiReply(0x67, reply);
            });
        }
    }
}
