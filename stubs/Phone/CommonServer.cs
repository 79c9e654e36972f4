// Part of the simulated phone (stand-in for a real phone): the common messages of the test
// server (SOS test resource 0x58), i.e. its version.
using System;
using System.Collections.Generic;
using System.Globalization;

namespace Stubs.Phone
{
    /// <summary>
    /// COMM_SERVER_VERSION_GET_REQ on the test server.
    /// </summary>
    internal static class CommonServer
    {
        internal const byte SosTestResource = 0x58;

        private const byte ServerVersionGetReq = 2;
        private const byte ServerVersionGetResp = 3;

        internal static void Register(SimulatedPhone phone)
        {
            PhoneState state = phone.State;

            // Reply: [0] sub-id, [1..3] version a.b.c, [4] year - 2000, [5] month, [6] day,
            // [7] comment length, then the comment.
            phone.Isi.Register(SosTestResource, IsiDispatcher.CommonMessage, data =>
            {
                string version = state.Get(PhoneValues.TestServerVersion);
                if (data.Length < 1 || data[0] != ServerVersionGetReq || version == null)
                {
                    return null;
                }

                string[] parts = version.Split('.');
                DateTime date = DateTime.ParseExact(state.Get(PhoneValues.TestServerDate) ?? "2000-01-01", "yyyy-MM-dd", CultureInfo.InvariantCulture);
                string comment = state.Get(PhoneValues.TestServerComment) ?? string.Empty;
                List<byte> reply = new List<byte> { ServerVersionGetResp };
                for (int i = 0; i < 3; i++)
                {
                    reply.Add(i < parts.Length ? byte.Parse(parts[i], CultureInfo.InvariantCulture) : (byte)0);
                }

                reply.Add((byte)(date.Year - 2000));
                reply.Add((byte)date.Month);
                reply.Add((byte)date.Day);
                reply.Add((byte)comment.Length);
                foreach (char c in comment)
                {
                    reply.Add((byte)c);
                }

                return new IsiReply(IsiDispatcher.CommonMessage, reply);
            });
        }
    }
}
