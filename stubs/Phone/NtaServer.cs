// Part of the simulated phone (stand-in for a real phone): the test server's NTA block
// sequences (TS_NTA_SEQ_CONTROL_REQ) with the FM radio receiver blocks.
using System;
using System.Collections.Generic;
using System.Globalization;

namespace Stubs.Phone
{
    /// <summary>
    /// Runs NTA block sequences on the phone's FM radio receiver, which measures from the
    /// profile: FmRadioRssi (the signed RSSI it receives), FmRadioAudioLoopStatus (the status of
    /// an audio loop, 0 when it works, the default) and FmRadioAudioLevels (the received audio
    /// level per audio frequency, "frequency:level" pairs separated by spaces). A phone without
    /// FmRadioRssi has no FM radio: its FM blocks fail as unknown ones do.
    /// </summary>
    internal static class NtaServer
    {
        /// <summary>Profile value: the signed RSSI the FM receiver measures.</summary>
        public const string FmRadioRssi = "FmRadioRssi";

        /// <summary>Profile value: the status an FM audio loop block ends with.</summary>
        public const string FmRadioAudioLoopStatus = "FmRadioAudioLoopStatus";

        /// <summary>Profile value: "frequency:level" pairs of the received audio.</summary>
        public const string FmRadioAudioLevels = "FmRadioAudioLevels";

        /// <summary>State value: the audio channel of the last audio loop, where audio is measured.</summary>
        public const string FmRadioAudioChannel = "FmRadioAudioChannel";

        private const byte SeqControlReq = 0x82;
        private const byte SeqControlResp = 0x83;
        private const int Failed = 1;

        /// <summary>
        /// Adds the TS_NTA_SEQ_CONTROL_REQ answer to the phone.
        /// </summary>
        internal static void Register(SimulatedPhone phone)
        {
            phone.Isi.Register(CommonServer.SosTestResource, SeqControlReq, data => RunSequence(phone.State, data));
        }

        /// <summary>
        /// Request data: action, filler, sequence id, block count, blocks (id, length, fields).
        /// Reply data: action, sequence status, sequence id, result count, result blocks. Every
        /// block runs; the sequence fails when one block fails or is unknown (which ends it).
        /// </summary>
        private static IsiReply RunSequence(PhoneState state, byte[] data)
        {
            if (data.Length < 6)
            {
                return null;
            }

            List<byte> results = new List<byte>();
            int count = 0;
            int status = 0;
            int offset = 6;
            for (int i = 0; i < Word(data, 4); i++)
            {
                List<byte> result = RunBlock(state, data, offset);
                if (result == null)
                {
                    status = Failed;
                    break;
                }

                status |= Word(result.ToArray(), 4) == 0 ? 0 : Failed;
                results.AddRange(result);
                count++;
                offset += Word(data, offset + 2);
            }

            List<byte> reply = new List<byte> { data[0], (byte)status, data[2], data[3] };
            AddWord(reply, count);
            reply.AddRange(results);
            return new IsiReply(SeqControlResp, reply);
        }

        /// <summary>
        /// Runs the block at the offset and gives its result block, null for a block the phone
        /// can't run.
        /// </summary>
        private static List<byte> RunBlock(PhoneState state, byte[] data, int offset)
        {
            if (state.Get(FmRadioRssi) == null || offset + 4 > data.Length || offset + Word(data, offset + 2) > data.Length)
            {
                return null;
            }

            short rssi = short.Parse(state.Get(FmRadioRssi), CultureInfo.InvariantCulture);
            List<byte> result = new List<byte>();
            switch (Word(data, offset))
            {
                case 0x1801:
                    // Trigger level at +10: the trigger fires when the RSSI reaches it.
                    return Block(0x1802, rssi >= (short)Word(data, offset + 10) ? 0 : Failed, result);
                case 0x1803:
                    AddWord(result, rssi);
                    AddWord(result, 0);
                    return Block(0x1804, 0, result);
                case 0x1805:
                    // Output channel at +10: later audio measurements are on this channel.
                    state.Set(FmRadioAudioChannel, Word(data, offset + 10).ToString(CultureInfo.InvariantCulture));
                    return Block(0x1806, int.Parse(state.Get(FmRadioAudioLoopStatus) ?? "0", CultureInfo.InvariantCulture), result);
                case 0x1807:
                    return MeasureAudio(state, data, offset);
                default:
                    return null;
            }
        }

        /// <summary>
        /// Audio measure: frequency count at +14, frequencies from +16. A frequency without a
        /// level in the profile is measured as 0 and fails the block.
        /// </summary>
        private static List<byte> MeasureAudio(PhoneState state, byte[] data, int offset)
        {
            Dictionary<int, int> levels = new Dictionary<int, int>();
            foreach (string pair in (state.Get(FmRadioAudioLevels) ?? string.Empty).Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries))
            {
                string[] parts = pair.Split(':');
                levels[int.Parse(parts[0], CultureInfo.InvariantCulture)] = int.Parse(parts[1], CultureInfo.InvariantCulture);
            }

            int channel = int.Parse(state.Get(FmRadioAudioChannel) ?? "0", CultureInfo.InvariantCulture);
            int count = Word(data, offset + 14);
            int status = 0;
            List<byte> result = new List<byte> { 0, 0 };
            AddWord(result, count);
            for (int i = 0; i < count; i++)
            {
                int frequency = Word(data, offset + 16 + 2 * i);
                int level;
                if (!levels.TryGetValue(frequency, out level))
                {
                    status = Failed;
                }

                AddWord(result, frequency);
                AddWord(result, level);
                AddWord(result, channel);
                AddWord(result, 0);
            }

            return Block(0x1808, status, result);
        }

        /// <summary>
        /// Puts the result block header (id, length), status and info before the fields.
        /// </summary>
        private static List<byte> Block(int id, int status, List<byte> fields)
        {
            List<byte> block = new List<byte>();
            AddWord(block, id);
            AddWord(block, 8 + fields.Count);
            AddWord(block, status);
            AddWord(block, 0);
            block.AddRange(fields);
            return block;
        }

        private static int Word(byte[] data, int offset)
        {
            return (data[offset] << 8) | data[offset + 1];
        }

        private static void AddWord(List<byte> bytes, int value)
        {
            bytes.Add((byte)(value >> 8));
            bytes.Add((byte)value);
        }
    }
}
