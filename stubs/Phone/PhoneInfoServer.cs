// Part of the simulated phone (stand-in for a real phone): the ISI phone info server
// (resource 0x1B) answering product information reads and writes from the phone's state.
using System.Collections.Generic;

namespace Stubs.Phone
{
    /// <summary>
    /// INFO_* requests of the phone info server. Strings travel in a sub-block
    /// [id, length, 0, string length with its terminating zero, characters, 0, padding].
    /// </summary>
    internal static class PhoneInfoServer
    {
        internal const byte Resource = 0x1B;

        private const byte InfoOk = 0;
        private const byte InfoFail = 1;

        /// <summary>Sub-block ids (INFO_SB_*) by value name.</summary>
        private static readonly Dictionary<byte, string> SubBlocks = new Dictionary<byte, string>
        {
            { 4, PhoneValues.TypeDesignator },
            { 72, PhoneValues.SwVersion },
            { 73, PhoneValues.HwVersion },
            { 77, PhoneValues.Psn },
            { 78, PhoneValues.ProductCode },
            { 79, PhoneValues.BasicProductCode },
            { 80, PhoneValues.ModuleCode },
            { 85, PhoneValues.ModemSwVersion },
            { 107, PhoneValues.EnoswVersion },
        };

        internal static void Register(SimulatedPhone phone)
        {
            PhoneState state = phone.State;

            // INFO_PRODUCT_INFO_READ_REQ: [0] target; 4 is the device name (type designator).
            phone.Isi.Register(Resource, 21, data =>
                data.Length > 0 && data[0] == 4 ? Read(state, 22, 4) : null);

            // INFO_PROD_INFO_READ_REQ: [0..1] selector 1 PSN, 2 product code, 4 module code,
            // 8 basic product code.
            phone.Isi.Register(Resource, 11, data =>
            {
                switch (data.Length < 2 ? -1 : (data[0] << 8) | data[1])
                {
                    case 1: return Read(state, 12, 77);
                    case 2: return Read(state, 12, 78);
                    case 4: return Read(state, 12, 80);
                    case 8: return Read(state, 12, 79);
                    default: return null;
                }
            });

            // INFO_VERSION_READ_REQ: [0..1] target 1 SW, 2 HW, 64 modem SW; [2..5] second target
            // word, 8 is the ENO SW.
            phone.Isi.Register(Resource, 7, data =>
            {
                if (data.Length < 6)
                {
                    return null;
                }

                int target = (data[0] << 8) | data[1];
                long target2 = ((long)data[2] << 24) | ((long)data[3] << 16) | ((long)data[4] << 8) | data[5];
                if (target == 0 && target2 == 8)
                {
                    return Read(state, 8, 107);
                }

                switch (target)
                {
                    case 1: return Read(state, 8, 72);
                    case 2: return Read(state, 8, 73);
                    case 64: return Read(state, 8, 85);
                    default: return null;
                }
            });

            // INFO_PROD_INFO_WRITE_REQ and INFO_VERSION_WRITE_REQ: [0] filler, [1] sub-block
            // count, then one string sub-block.
            phone.Isi.Register(Resource, 13, data => Write(state, 14, data));
            phone.Isi.Register(Resource, 9, data => Write(state, 10, data));
        }

        private static IsiReply Read(PhoneState state, byte replyId, byte subBlock)
        {
            string value = state.Get(SubBlocks[subBlock]);
            if (value == null)
            {
                return null;
            }

            List<byte> reply = new List<byte> { InfoOk, 1, subBlock, 0, 0, (byte)(value.Length + 1) };
            foreach (char c in value)
            {
                reply.Add((byte)c);
            }

            reply.Add(0);
            while ((reply.Count - 2) % 4 != 0)
            {
                reply.Add(0);
            }

            reply[3] = (byte)(reply.Count - 2);
            return new IsiReply(replyId, reply);
        }

        private static IsiReply Write(PhoneState state, byte replyId, byte[] data)
        {
            string name;
            if (data.Length < 6 || data[1] < 1 || !SubBlocks.TryGetValue(data[2], out name)
                || data[5] < 1 || data.Length < 6 + data[5] - 1)
            {
                return new IsiReply(replyId, new byte[] { InfoFail, 0 });
            }

            char[] value = new char[data[5] - 1];
            for (int i = 0; i < value.Length; i++)
            {
                value[i] = (char)data[6 + i];
            }

            state.Set(name, new string(value));
            return new IsiReply(replyId, new byte[] { InfoOk, 0 });
        }
    }
}
