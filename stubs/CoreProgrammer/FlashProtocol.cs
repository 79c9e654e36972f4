// Stand-in flashing protocol, defined by this project (the native engine's real protocol is not
// available). The stand-in Programmer speaks it and the simulated phone answers it in FlashApp
// mode. Every frame starts with "NOKF" and a command letter:
//   'B' begin: [5] image kind ('F' file, 'S' signed FFU, 'D' SD card image),
//              [6..9] image length (big-endian), [10..] options text (ASCII)
//   'D' data:  [5..8] offset of the chunk in the image (big-endian), [9..] the chunk
//   'E' end:   no payload
// The phone answers "NOKF", the same letter and a status byte: 0 is OK.
using System;

namespace CoreProgrammer
{
    /// <summary>
    /// Builds and reads the frames of the stand-in flashing protocol.
    /// </summary>
    internal static class FlashProtocol
    {
        public const byte Begin = (byte)'B';
        public const byte Data = (byte)'D';
        public const byte End = (byte)'E';

        public const byte KindFile = (byte)'F';
        public const byte KindSignedFfu = (byte)'S';
        public const byte KindSdCard = (byte)'D';

        /// <summary>Status: OK.</summary>
        public const byte StatusOk = 0;
        /// <summary>Status: the frame is not understood or comes out of order.</summary>
        public const byte StatusProtocolError = 1;
        /// <summary>Status: a chunk does not fit the announced image length.</summary>
        public const byte StatusBadOffset = 2;
        /// <summary>Status: the image ended before all its bytes came.</summary>
        public const byte StatusIncomplete = 3;

        /// <summary>Size of a data chunk.</summary>
        public const int ChunkSize = 4096;

        /// <summary>
        /// Tells whether the bytes are a frame of this protocol.
        /// </summary>
        public static bool IsFrame(byte[] frame)
        {
            return frame != null && frame.Length >= 5 && frame[0] == 'N' && frame[1] == 'O' && frame[2] == 'K' && frame[3] == 'F';
        }

        /// <summary>
        /// Builds a frame: "NOKF", the command letter and the payload.
        /// </summary>
        public static byte[] Frame(byte command, byte[] payload)
        {
            byte[] frame = new byte[5 + payload.Length];
            frame[0] = (byte)'N';
            frame[1] = (byte)'O';
            frame[2] = (byte)'K';
            frame[3] = (byte)'F';
            frame[4] = command;
            Array.Copy(payload, 0, frame, 5, payload.Length);
            return frame;
        }

        /// <summary>
        /// Writes a big-endian 32-bit number.
        /// </summary>
        public static void PutInt32(byte[] buffer, int offset, int value)
        {
            buffer[offset] = (byte)(value >> 24);
            buffer[offset + 1] = (byte)(value >> 16);
            buffer[offset + 2] = (byte)(value >> 8);
            buffer[offset + 3] = (byte)value;
        }

        /// <summary>
        /// Reads a big-endian 32-bit number.
        /// </summary>
        public static int GetInt32(byte[] buffer, int offset)
        {
            return buffer[offset] << 24 | buffer[offset + 1] << 16 | buffer[offset + 2] << 8 | buffer[offset + 3];
        }
    }
}
