using System;
using System.Text;
using Nokia.Connectivity.Messaging.Messages;

namespace Nokia.Chi
{
    /// <summary>
    /// Byte and message helpers shared by the Chi product classes. Numbers on the wire are
    /// big-endian (most significant byte first).
    /// </summary>
    public static class HelperFunctions
    {
        /// <summary>
        /// Message id of the ISI common messages (COMMON_MESSAGE).
        /// </summary>
        private const byte CommonMessageId = 0xF0;

        /// <summary>
        /// Common sub-message id COMM_SERVICE_NOT_AUTHENTICATED_RESP.
        /// </summary>
        private const byte CommonServiceNotAuthenticated = 23;

        /// <summary>
        /// Formats an ISI message as one line of hex bytes for the trace, marked as sent or
        /// received.
        /// </summary>
        public static string IsiMsgtoConsole(IsiMessage message, bool outgoing)
        {
            return (outgoing ? "ISI sent: " : "ISI received: ") + message.ToString();
        }

        /// <summary>
        /// Tells whether the message is an ISI common message (message id 0xF0), the kind the
        /// phone sends when it does not serve a request, and the kind of the server version reply.
        /// </summary>
        public static bool IsThisCommonMsg(IsiMessage message)
        {
            return message.MessageId == CommonMessageId;
        }

        /// <summary>
        /// Tells whether the message is the common reply that says the service needs
        /// authentication first.
        /// </summary>
        public static bool IsThisCommonAuthMsg(IsiMessage message)
        {
            return IsThisCommonMsg(message)
                && message.IsiDataLength > 0
                && message.IsiData[0] == CommonServiceNotAuthenticated;
        }

        /// <summary>
        /// Joins a most and a least significant byte into a signed 16-bit word.
        /// </summary>
        public static short MsLsToWord(byte ms, byte ls)
        {
            return (short)((ms << 8) | ls);
        }

        /// <summary>
        /// Joins a most and a least significant byte into an unsigned 16-bit word.
        /// </summary>
        public static ushort UMsLsToWord(byte ms, byte ls)
        {
            return (ushort)((ms << 8) | ls);
        }

        /// <summary>
        /// Gets the most significant byte of a 16-bit word (signed or unsigned).
        /// </summary>
        public static byte MsOfWord(int word)
        {
            return (byte)(word >> 8);
        }

        /// <summary>
        /// Gets the least significant byte of a 16-bit word (signed or unsigned).
        /// </summary>
        public static byte LsOfWord(int word)
        {
            return (byte)(word & 0xFF);
        }

        /// <summary>
        /// Gets the highest byte of a 32-bit word.
        /// </summary>
        public static byte HiByteOfDWord(uint dword)
        {
            return (byte)(dword >> 24);
        }

        /// <summary>
        /// Gets the second highest byte of a 32-bit word.
        /// </summary>
        public static byte HMidByteOfDWord(uint dword)
        {
            return (byte)(dword >> 16);
        }

        /// <summary>
        /// Gets the second lowest byte of a 32-bit word.
        /// </summary>
        public static byte LMidByteOfDWord(uint dword)
        {
            return (byte)(dword >> 8);
        }

        /// <summary>
        /// Gets the lowest byte of a 32-bit word.
        /// </summary>
        public static byte LoByteOfDWord(uint dword)
        {
            return (byte)dword;
        }

        /// <summary>
        /// Joins four bytes, most significant first, into a signed 32-bit number.
        /// </summary>
        public static int fourBytesToInt32(byte b1, byte b2, byte b3, byte b4)
        {
            return (b1 << 24) | (b2 << 16) | (b3 << 8) | b4;
        }

        /// <summary>
        /// Joins four bytes, most significant first, into an unsigned 32-bit number.
        /// </summary>
        public static uint fourBytesToUInt32(byte b1, byte b2, byte b3, byte b4)
        {
            return (uint)fourBytesToInt32(b1, b2, b3, b4);
        }

        /// <summary>
        /// Reverses the byte order of a 16-bit number.
        /// </summary>
        public static short SwapByteOrder(short value)
        {
            return (short)(((value & 0xFF) << 8) | ((value >> 8) & 0xFF));
        }

        /// <summary>
        /// Reverses the byte order of a 32-bit number.
        /// </summary>
        public static int SwapByteOrder(int value)
        {
            uint v = (uint)value;
            return (int)((v << 24) | ((v & 0xFF00) << 8) | ((v >> 8) & 0xFF00) | (v >> 24));
        }

        /// <summary>
        /// Turns bytes into text, one character per byte (ASCII).
        /// </summary>
        public static string ByteArrayToString(byte[] bytes)
        {
            return Encoding.ASCII.GetString(bytes);
        }
    }
}
